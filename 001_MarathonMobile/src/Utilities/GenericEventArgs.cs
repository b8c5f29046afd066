using System;

namespace Marathon.Mobile.Utilities
{
    /// <summary>
    /// Represents an EventArgs class that carries a generic content.
    /// 
    /// The content can be anything, but the general aim of the class was to have a
    /// generic "set/get" class of arguments that can be parsed along a wide variety of events.
    /// </summary>
    /// <typeparam name="T">Any type.</typeparam>
    public class GenericEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of <see cref="GenericEventArgs&lt;T&gt;"/> with
        /// a instance of <typeparamref name="T"/>
        /// </summary>
        /// <param name="content">Any object of any type.</param>
        public GenericEventArgs(T content)
        {
            // Content is settable, so a handler can replace it; the code raising the event sees
            // the change because every handler gets this same instance.
            Content = content;
        }

        /// <summary>
        /// Gets or sets the content of the <see cref="EventArgs"/>.
        /// </summary>
        public T Content { get; set; }
    }
}

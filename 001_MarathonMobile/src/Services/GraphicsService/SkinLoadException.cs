using System;

namespace Marathon.Mobile.Services.GraphicsService
{
    /// <summary>
    /// Exception thrown by the SkinLoader when there are any major errors loading the skin
    /// </summary>
    [Serializable] // as suggested by CA2237
    public class SkinLoadException : Exception
    {
        /// <summary>
        /// Initialies a new SkinLoadException with the given error message
        /// </summary>
        /// <param name="message">string with the message to be returned</param>
        public SkinLoadException(string message) : base(message) { }
    }
}

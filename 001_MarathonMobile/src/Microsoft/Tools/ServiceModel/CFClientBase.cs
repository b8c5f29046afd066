/*
 * Sends one request and reads one reply per Invoke call, building and closing a new channel
 * factory each time, so no channel outlives a call. A derived client passes the action and a
 * request object; the nested body writer serializes that object into the message body, and the
 * reply body is deserialized into the response type. The two static helpers check a binding for a
 * security element and add protected message parts for an action.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Xml;
using System.Xml.Serialization;

namespace Microsoft.Tools.ServiceModel
{
    /// <summary>
    /// The base of the generated service clients: each call is sent as a message of the binding's
    /// version (SOAP 1.1 here) through a request channel, with XmlSerializer writing the wrapped
    /// request and reading the wrapped response. A fault answer is raised as CFFaultException.
    /// </summary>
    public class CFClientBase<TChannel> where TChannel : class
    {
        /// <summary>
        /// Per-operation data handed to Invoke; of its fields, Invoke reads only Action.
        /// </summary>
        public class CFInvokeInfo
        {
            public string Action;
            public bool RequestIsWrapped;
            public string ReplyAction;
            public bool ResponseIsWrapped;
        }

        private readonly Binding _binding;
        private readonly EndpointAddress _remoteAddress;
        /// <summary>
        /// Passed to every channel factory that Invoke builds; a derived client adds to it through
        /// Parameters before calling.
        /// </summary>
        private readonly BindingParameterCollection _parameters = new BindingParameterCollection();

        protected CFClientBase(Binding binding, EndpointAddress remoteAddress)
        {
            _binding = binding;
            _remoteAddress = remoteAddress;
        }

        protected BindingParameterCollection Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Builds and opens a factory, opens a channel to the remote address, sends the message and
        /// blocks for the reply. The finally closes the factory whether the call returns, faults or
        /// throws.
        /// </summary>
        protected TResponse Invoke<TRequest, TResponse>(CFInvokeInfo info, TRequest request)
        {
            var factory = _binding.BuildChannelFactory<IRequestChannel>(_parameters);
            factory.Open();
            try
            {
                var channel = factory.CreateChannel(_remoteAddress);
                channel.Open();
                var message = Message.CreateMessage(_binding.MessageVersion, info.Action, new SerializerBodyWriter(request));
                using (var reply = channel.Request(message))
                {
                    // A fault reply is read with an int.MaxValue buffer limit, and only its reason
                    // text reaches the caller.
                    if (reply.IsFault)
                        throw new CFFaultException(MessageFault.CreateFault(reply, int.MaxValue).Reason.ToString());
                    // The reader starts at the body's first element, which must match what
                    // XmlSerializer expects for TResponse; the reader and reply are disposed
                    // before the finally closes the factory.
                    using (var reader = reply.GetReaderAtBodyContents())
                        return (TResponse)new XmlSerializer(typeof(TResponse)).Deserialize(reader);
                }
            }
            finally
            {
                factory.Close();
            }
        }

        public static bool IsSecureMessageBinding(Binding binding)
        {
            // True when any of the binding's elements is a SecurityBindingElement; a null binding
            // gives false.
            return binding != null && binding.CreateBindingElements().Find<SecurityBindingElement>() != null;
        }

        public static void ApplyProtection(string action, ScopedMessagePartSpecification parts, bool protection)
        {
            var specification = new MessagePartSpecification(true);
            // An action of * adds the parts for every action; any other value scopes them to that
            // one action. The specification includes the message body.
            if (action == "*")
                parts.AddParts(specification);
            else
                parts.AddParts(specification, action);
        }

        private class SerializerBodyWriter : BodyWriter
        {
            private readonly object _body;

            /// <summary>
            /// base(true) marks the writer as buffered, so the body can be written more than once,
            /// for example when the message is copied.
            /// </summary>
            public SerializerBodyWriter(object body)
                : base(true)
            {
                _body = body;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                // Uses the runtime type of the body, so a derived request type is written with its
                // own members.
                new XmlSerializer(_body.GetType()).Serialize(writer, _body);
            }
        }
    }
}

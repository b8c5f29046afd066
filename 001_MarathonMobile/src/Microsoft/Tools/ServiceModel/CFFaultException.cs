namespace Microsoft.Tools.ServiceModel
{
    #region CFFaultException Class
    /// <summary>
    /// This class wraps a server fault message in a communication exception.
    /// </summary>
    public class CFFaultException : System.ServiceModel.CommunicationException
    {
        /// <summary>
        /// Set only by the constructor; null stays null.
        /// </summary>
        private string _faultMessage;

        /// <summary>
        /// This constructor creates a CFFaultException.
        /// </summary>
        /// <param name="faultMessage">The fault reason.</param>
        public CFFaultException(string faultMessage)
        {
            // The base constructor receives no message, so Message keeps the default text; read
            // FaultMessage for the server's reason.
            _faultMessage = faultMessage;
        }

        /// <summary>
        /// The fault message.
        /// </summary>
        public string FaultMessage
        {
            get
            {
                return _faultMessage;
            }
        }
    }
    #endregion
}

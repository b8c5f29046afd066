/*
 * Exception type that carries a message along with the underlying exception that caused it.
 */
using System;

namespace Marathon.Mobile.Repository {
    internal class RepositoryException : Exception {
        public RepositoryException(string message, Exception innerException) : base(message, innerException) { }
    }
}

/*
 * Exception type holding a message, optionally wrapping the underlying exception as its cause.
 */
using System;

namespace Marathon.Mobile.Services.UploadService {
	class ServiceException : Exception {
		public ServiceException(string message, Exception e) : base(message, e) { }
		public ServiceException(string message) : base(message) { }
	}
}

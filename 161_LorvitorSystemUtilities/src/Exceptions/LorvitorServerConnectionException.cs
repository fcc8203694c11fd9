using System;


namespace Lorvitor.SystemUtilities.Exceptions {
    /// <summary>
    /// An exception class used for situations where a lorvitor server(probably a SQL server) call failed due to a network/communication issue
    /// </summary>
    public class LorvitorServerConnectionException : InvalidOperationException {
        /// <summary>
        /// Initializes a new instance of the <see cref="LorvitorServerConnectionException"/> class.
        /// </summary>
        public LorvitorServerConnectionException() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LorvitorServerConnectionException"/> class.
        /// </summary>
        /// <param name="message">The message to include in the exception.</param>
        public LorvitorServerConnectionException(string message)
            : base(message) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LorvitorServerConnectionException"/> class.
        /// </summary>
        /// <param name="message">The message to include in the exception.</param>
        /// <param name="innerException">The original exception.</param>
        public LorvitorServerConnectionException(string message, Exception innerException)
            : base(message, innerException) {
        }
    }
}

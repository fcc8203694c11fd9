using System;

namespace Lorvitor.SystemUtilities.Exceptions {
    /// <summary>
    /// Exception when something (usually a file) is not found.
    /// Use this instead of a try... catch or "If Exists" blocks for simplicity and more elegant code.
    /// </summary>
    public class NotFoundException : ArgumentException {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotFoundException"/> class.
        /// </summary>
        public NotFoundException() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotFoundException"/> class.
        /// </summary>
        /// <param name="message">The message to include in the exception.</param>
        public NotFoundException(string message)
            : base(message) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotFoundException"/> class.
        /// </summary>
        /// <param name="message">The message to include in the exception.</param>
        /// <param name="innerException">The original exception.</param>
        public NotFoundException(string message, Exception innerException)
            : base(message, innerException) {
        }
    }
}

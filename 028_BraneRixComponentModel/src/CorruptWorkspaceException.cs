using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents an error that occurs when reading a corrupt workspace or workspace parts
    /// </summary>
    /// <remarks>
    /// The exception that is thrown when a corrupt workspace is opened, or when corrupted 
    /// data is part of an otherwise valid workspace.
    /// </remarks>
    public class CorruptWorkspaceException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CorruptWorkspaceException"/> object.
        /// </summary>
        public CorruptWorkspaceException()
        {
        }
    }
}

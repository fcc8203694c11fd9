using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents data that was originally created from some original signal data inside a session.
    /// </summary>
    public interface IDerivedSession : ISession
    {
        /// <summary>
        /// Does this derived session contain signals that were derived from the source session
        /// that is identified by given id?
        /// </summary>
        bool HasSourceSession(Guid sourceSessionGuid);
    }
}

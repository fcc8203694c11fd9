using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Reports clear success or failure through events, not a return value.
    /// </summary>
    public interface IClearable
    {
        /// <summary>
        /// Occurs when the clear operation was successfull.
        /// </summary>
        event EventHandler Cleared;

        /// <summary>
        /// Occurs when the clear operation failed.
        /// </summary>
        event EventHandler FailedToClear;
    }
}

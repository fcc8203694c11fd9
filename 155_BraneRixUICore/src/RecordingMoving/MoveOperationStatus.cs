#region Using

using BraneRix.UI.Core;

#endregion

namespace BraneRix.UI.Core.RecordingMoving
{
    /// <summary>
    /// Stores the status of a move operation
    /// </summary>
    public enum MoveOperationStatus
    {
        /// <summary>
        /// Success
        /// </summary>
        Success,

        /// <summary>
        /// Unable to remove all files
        /// </summary>
        UnableToRemoveAllFiles,

        /// <summary>
        /// Failure
        /// </summary>
        Failure
    }
}

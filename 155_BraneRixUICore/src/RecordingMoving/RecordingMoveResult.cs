/*
 * Carries the outcome of one recording move: success flag, messages, subject, leftover path and
 * final status.
 */
namespace BraneRix.UI.Core.RecordingMoving
{
    public class RecordingMoveResult
    {
        public bool Success { get; set; }
        public string ErrorDetailed { get; set; }
        public string SubjectName { get; set; }
        public string ErrorLog { get; set; }
        public string LeftOverFilePath { get; set; }
        public MoveOperationStatus Status { get; set; }
    }
}

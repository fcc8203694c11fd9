/*
 * Recording workflow states; Unknown shares RecordingIsNew's value 0, while Open and Normal take 6
 * and 7.
 */
namespace Lorvitor.ComponentModel.Status
{
    public enum RecordingStatus
    {
        RecordingIsNew,
        RecordingIsInvalid,
        RecordingIsScored,
        RecordingIsReviewed,
        RecordingIsInterpreted,
        RecordingIsDone,
        Unknown = RecordingIsNew
        , Open = RecordingIsDone + 1, Normal
    }
}

namespace Lorvitor.ComponentModel.Status
{
    /// <summary>
    /// RecordingIsNew is the default value of this enum.
    /// </summary>
    public enum RecordingStatus
    {
        RecordingIsNew,
        RecordingIsInvalid,
        RecordingIsScored,
        RecordingIsReviewed,
        RecordingIsInterpreted,
        RecordingIsDone,
        Unknown = RecordingIsNew // 020's RecordingInfo starts and falls back to this (TryParse's default, 0); 145's status list has the six statuses only
        , Open = RecordingIsDone + 1, Normal // 140's online recording: being recorded / recorded and stopped (new numbers)
    }
}

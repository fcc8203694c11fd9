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
        Unknown // 020's RecordingInfo starts and falls back to this
        , Open, Normal // 140's online recording: being recorded / recorded and stopped (new numbers)
    }
}

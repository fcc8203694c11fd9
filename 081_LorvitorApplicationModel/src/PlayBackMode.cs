namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Stopped is 0, the default value of this type.
    /// </summary>
    public enum PlayBackMode
    {
        Stopped,
        PlayRealTime,
        PlayHalfPage,
        PlayFast,
        PlayWithSwipe,
        Disconnected // name 130's CloseRecordingCommand uses: the device behind the sheet stopped recording
    }
}

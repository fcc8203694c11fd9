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
        Disconnected, // name 130's CloseRecordingCommand uses: the device behind the sheet stopped recording
        None, Off, OffPlayback, Live, Locked, Stop, RealTime, RealTimeFollow, SynchedOnline, Swipe, SweepForward, SweepReverse, PlayFromStart, PlayFromTimeMarker, PlayBackToEnd, // names 151's signal sheet uses
        Real = RealTime, Playback = PlayBackToEnd + 1, // names 140's OnlineRecordingConnector uses (live following / playback after the recording stopped; a new number)
        Manual = Stopped // name 145's day plot uses: no playback runs, the sync time is moved by hand
    }
}

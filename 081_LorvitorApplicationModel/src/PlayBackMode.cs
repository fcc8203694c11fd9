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
        Disconnected,
        None, Off, OffPlayback, Live, Locked, Stop, RealTime, RealTimeFollow, SynchedOnline, Swipe, SweepForward, SweepReverse, PlayFromStart, PlayFromTimeMarker, PlayBackToEnd,
        Real = RealTime, Playback = PlayBackToEnd + 1,
        Manual = Stopped
    }
}

/*
 * Playback states are numbered 0 to 12 in order, and Playback is set to 13, just past
 * PlayBackToEnd. The aliases reuse those numbers, so a switch may not list an alias beside its
 * target.
 */
namespace Lorvitor.ApplicationModel
{
    public enum PlayBackMode
    {
        Stopped,
        PlayRealTime,
        PlayHalfPage,
        PlayFast,
        PlayWithSwipe,
        Disconnected,
        Live, Locked, SweepForward, SweepReverse, PlayFromStart, PlayFromTimeMarker, PlayBackToEnd,
        None = Stopped, Off = Stopped, OffPlayback = Stopped, Stop = Stopped, Manual = Stopped,
        RealTime = PlayRealTime, Real = PlayRealTime, RealTimeFollow = PlayHalfPage, SynchedOnline = PlayFast, Swipe = PlayWithSwipe,
        Playback = PlayBackToEnd + 1
    }
}

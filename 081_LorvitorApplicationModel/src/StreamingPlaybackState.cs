/*
 * Four streaming playback states, from Stopped at 0 to Paused at 3.
 */
namespace Lorvitor.ApplicationModel
{
    public enum StreamingPlaybackState
    {
        Stopped,
        Playing,
        Buffering,
        Paused
    }
}

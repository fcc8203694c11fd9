/*
 * Starts a playback timer for a sheet and stops it without arguments.
 */
namespace BraneRix.ComponentModel
{
    public interface IPlaybackTimerService
    {
        int PlaybackInterval { get; set; }

        void StartPlaybackTimer(IPlaybackSheet sheet);
        void StopPlaybackTimer();
    }
}

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Interface for timers to use when playing recordings
    /// </summary>
    public interface IPlaybackTimerService
    {
        /// <summary>
        /// Gets or sets the playback interval.
        /// </summary>
        /// <value>The playback interval.</value>
        int PlaybackInterval { get; set; }
        /// <summary>
        /// Starts the playback timer.
        /// </summary>
        void StartPlaybackTimer();
        /// <summary>
        /// Stops the playback timer.
        /// </summary>
        void StopPlaybackTimer();
    }
}

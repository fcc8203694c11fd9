/*
 * Starts a playback timer for one given IPlaybackSheet, stops it, and exposes the timer's
 * interval.
 */
namespace Lorvitor.ApplicationModel {
	public interface IPlaybackTimerService {
		// Sampling period
		int PlaybackInterval { get; set; }

		void StartPlaybackTimer(IPlaybackSheet sheet);
		void StopPlaybackTimer();
	}
}

/*
 * Extends ISheet and ITimeSyncSheet with playback. It has a mode and a separate resume mode, a
 * mode-change event, swipe mode and a new-data timer interval. It also has calls to scroll to a
 * time, refresh with new data and toggle pause.
 */
using System;

namespace Lorvitor.ApplicationModel {

	using Lorvitor.ComponentModel.UI;

	public interface IPlaybackSheet : ISheet, ITimeSyncSheet {
		event EventHandler PlayBackModeChanged;

		bool PlaybackEnabled { get; }

		void UpdatePlaybackScrolling(DateTime time);
		void UpdateWithNewData();

		// Swipe sheet mode
		bool SwipeMode { get; set; }
		int NewDataTimerInterval { get; }

		PlayBackMode PlayBackMode { get; set; }
		PlayBackMode ResumePlayBackMode { get; set; }

		void TogglePlaybackPause();
	}
}

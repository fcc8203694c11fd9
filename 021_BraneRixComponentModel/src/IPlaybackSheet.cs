/*
 * A sheet with playback on top of ISheet and ITimeSyncSheet: scrolling by a time difference,
 * refreshing with new data, and swipe and playback modes with change events.
 */
#region Namespaces

using System;


#endregion

namespace BraneRix.ComponentModel
{
	#region Namespaces

	#endregion

	public interface IPlaybackSheet : ISheet, ITimeSyncSheet
	{
        event EventHandler SwipeModeChanged;
        event EventHandler PlayBackModeChanged;
        bool PlaybackEnabled { get; }
		void UpdatePlaybackScrolling(TimeSpan diff);
	    void UpdateWithNewData();
        bool SwipeMode { get; set; }

        int NewDataTimerInterval { get; }

        PlayBackMode PlayBackMode { get; set; }
        void TogglePlaybackPause();
    }
}

using System;
using System.Drawing;
using BraneRix.Statistics;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A sheet view that draws one signal trace with its own value axis, filters and scaling
    /// settings.
    /// </summary>
    public interface ISignalView : ISheetView
    {
        /// <summary>
        /// Automatically center the signal
        /// </summary>
        void AutoCenter();

        /// <summary>
        /// Center the value axis with the mouse position.
        /// </summary>
        void AutoCenterValueAxis();

        /// <summary>
        /// Automatically version scale the signal to fill out the available visible area
        /// </summary>
        void AutoScale();

        /// <summary>
        /// ClipTrace keeps the trace inside the view bounds. FillPlot fills the area under the
        /// trace.
        /// </summary>
        bool ClipTrace { get; set; }
        bool FillPlot { get; set; }
        /// <summary>
        /// True if auto version scaling on y axis should be performaned. false
        /// otherwise.
        /// </summary>
        bool AutoScaleSignal { get; set; }

        /// <summary>
        /// True if auto centering of the signal should be performaned. false
        /// otherwise.
        /// </summary>
        bool AutoCenterSignal { get; set; }

        /// <summary>
        /// True should to make the trace drawn as a plot. false otherwise.
        /// </summary>
        bool DrawAsStepPlot { get; set; }

        /// <summary>
        /// Write only, because there is no getter. Callers cannot read the current setting back.
        /// </summary>
        bool DrawSampleSymbols { set; }

        /// <summary>
        /// The trace color
        /// </summary>
        Color SignalColor { get; set; }

        /// <summary>
        /// Label settings. This will override the signal settings and display.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// True to draw the value lines. false otherwise.
        /// </summary>
        bool ShowValues { get; set; }

        /// <summary>
        /// True to let the value axis be locked from autoscaling, autocentering etc... false otherwise
        /// </summary>
        bool LockAxis { get; set; }

        /// <summary>
        /// Filter settings for the shown trace. LFF and HFF are filter frequencies. Changing them
        /// should be followed by CreateFilter.
        /// </summary>
        bool PowerlineFilter { get; set; }
        /// <summary>
        /// When true, the trace is drawn flipped about the value axis.
        /// </summary>
        bool Inverted { get; set; }
        double LFF { get; set; }
        double HFF { get; set; }


        /// <summary>
        /// Value axis object for the signal view
        /// </summary>
        IValueAxis ValueAxis { get; }

        /// <summary>
        /// Set the lowest and highest value for the value axis
        /// </summary>
        /// <param name="low">Lowest value</param>
        /// <param name="high">Highest value</param>
        void SetAxisLowHigh(double low, double high);

        /// <summary>
        /// Markertype to add when shift clicked
        /// </summary>
        MarkerType DefaultMarkerType { get; set; }

        /// <summary>
        /// Markerlength to add when shift clicked - if null not set.
        /// </summary>
        TimeSpan? DefaultMarkerTypeLength { get; set; }

        /// <summary>
        /// Move the sheet up y axis.
        /// </summary>
        void IncresePenDeflation();

        /// <summary>
        /// Move the sheet down the y axis.
        /// </summary>
        void DecreasePenDeflation();


        /// <summary>
        /// Move the signal shown up the value axis to be centered on a zero crossing.
        /// First zero crossing is where last sample is negative and current sample is 
        /// positive.
        /// </summary>
        void ShiftSignalUp();

        /// <summary>
        /// Move the signal shown down the value axis to be centered on a zero crossing.
        /// First zero crossing is where last sample is negative and current sample is positive.
        /// </summary>
        void ShiftSignalDown();

        /// <summary>
        /// Copy settings from source signal to this signal view
        /// </summary>
        /// <param name="source">Source signal</param>
        void CopySettingsFrom(ISignalView source);

        /// <summary>
        /// Show the settings window.
        /// </summary>
        void EditProperties();

        /// <summary>
        /// Jump to next session (Mark 0 in the recording data).
        /// </summary>
        void JumpToNextSession();

        /// <summary>
        /// Jump to the previous session (mark 0 in the recording data)
        /// </summary>
        void JumpToPreviousSession();

        /// <summary>
        /// Copy the signal view to the clipboard.
        /// </summary>
        void Copy();

        /// <summary>
        /// Call this method, if the axis interval has changed.
        /// </summary>
        void OnTimeAxisSpanChanged();

        /// <summary>
        /// Called if a signal has been updated.
        /// </summary>
        void UpdateWithNewData();

        /// <summary>
        /// Invalidate the scaled polygon.
        /// </summary>
        void InvalidatePolygonIsScaled();

        /// <summary>
        /// Called if a signal has been added.
        /// </summary>
        void NotifyNewSignalAdded();

        /// <summary>
        /// Get/Set the analysis axis lines drawn in the signal view.
        /// </summary>
        double[] AxisLines { get; set; }

        /// <summary>
        /// Swipe playback hooks. OnStartSwiping and OnStopSwiping bracket a swipe, and
        /// OnNewSwipePageBegin is called for each new page.
        /// </summary>
        void OnNewSwipePageBegin();
        void OnStartSwiping();
        void OnStopSwiping();
        /// <summary>
        /// Rebuilds the signal filter from the current settings.
        /// </summary>
        void CreateFilter();
    }
}

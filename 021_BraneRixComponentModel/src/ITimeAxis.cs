using System;
using BraneRix.ComponentModel.Properties;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The shared time axis of a sheet. It maps between DateTime and pixels and sets the visible
    /// window Low to High inside Min to Max.
    /// </summary>
    public interface ITimeAxis : IDisposable
    {
        /// <summary>
        /// When the axis span is changed, this event is raised. E.g the window is resized.
        /// The navigation complete page scrollbar is an example when it listens to this event.
        /// </summary>
        event EventHandler<AxisSpanArgs> AxisSpanChanged;

        /// <summary>
        /// When the axis time low or time high value is changed this event is raised.
        /// </summary>
        event EventHandler<AxisTimeArgs> AxisTimeChanged;

        /// <summary>
        /// A deferred form of AxisTimeChanged. Use it for costly handlers so that they do not run
        /// on every step of a drag or scroll.
        /// </summary>
        event EventHandler<AxisTimeArgs> DelayedAxisTimeChanged;

        /// <summary>
        /// When the TimeMarker is updated, this event is raised.
        /// </summary>
        event EventHandler TimeMarkerChanged;

        /// <summary>
        /// This event is called when min and max got changed. This will update the navigation sliding bar's size and position.
        /// </summary>
        event EventHandler<AxisMinMaxTimeArgs> AxisMinMaxChanged;

        /// <summary>
        /// This event is called when min and max got changed. This will update the navigation sliding bar's size and position.
        /// </summary>
        event EventHandler<AxisMinMaxTimeArgs> DelayedAxisMinMaxChanged;

        /// <summary>
        /// Raised once Initialize has set up the axis.
        /// </summary>
        event EventHandler AxisInitialized;


        /// <summary>
        /// Set the new min and max time of TimeAxis recording
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        void SetMinMax(DateTime min, DateTime max);

        /// <summary>
        /// Set the visible range of the time axis.
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="low"></param>
        /// <param name="span"></param>
        void Initialize(DateTime min, DateTime max, DateTime low, TimeSpan span);

        /// <summary>
        /// Grows the axis end to maxTime and moves the current time, as happens during an online
        /// recording.
        /// </summary>
        void SetCurrentAndMaxTime(DateTime maxTime, DateTime currentTime);

        /// <summary>
        /// High is Low plus the shown span. Setting Low or Center moves the window and keeps its
        /// width.
        /// </summary>
        DateTime High { get; }
        DateTime Low { get; set; }
        DateTime Center { get; set; }
        DateTime Max { get; }
        DateTime Min { get; }
        TimeSpan Span { get; }
        TimeSpan WindowSpan { get; set; }
        TimeSpan TimeMarker { get; set; }
        /// <summary>
        /// Ratio of pixels to time. For example, 1000 pixels over 30 seconds gives about 33.3
        /// pixels per second.
        /// </summary>
        double PixelsPerSeconds { get; }
        int AxisWidth { get; }

        /// <summary>
        /// DateToPixel returns long, so positions far outside the visible window stay
        /// representable.
        /// </summary>
        DateTime PixelToDate(long pixels);
        long DateToPixel(DateTime date);

        /// <summary>
        /// Converts a pixel width to a duration at the current zoom. TimeSpanToPixels does the
        /// reverse.
        /// </summary>
        TimeSpan PixelToTimeSpan(int pixels);
        int TimeSpanToPixels(TimeSpan time);

        /// <summary>
        /// The major grid line at or before the given time, used to align drawing to the grid.
        /// </summary>
        DateTime GetPreviousMajor(DateTime time);

        Period AxisPeriod { get; }
        double MajorSkipInMinutes { get; }
        double MinorMinuteSkip { get; }

        /// <summary>
        /// When false, the change events are held back. Set it back to true after a batch of
        /// changes.
        /// </summary>
        bool NotifyChanges { get; set; }

        /// <summary>
        /// resize says whether the axis is resized along with the new width.
        /// </summary>
        void SetAxisWidth(int width, bool resize);

        /// <summary>
        /// Stretches the axis by dragging from dragStartTime to currentDragTime at the given edge.
        /// </summary>
        void StretchAxis(DateTime dragStartTime, DateTime currentDragTime, EAxisPosition startPosition);

        /// <summary>
        /// When true, the time marker stays at the end of the axis while new data arrives.
        /// </summary>
        bool LockTimeMarkerToEnd { get; set; }

        /// <summary>
        /// Get or set the desired minimum amount of pixels between major grid lines.
        /// </summary>
        int DesiredMinPixelsBetweenMajors { get; set; }

        /// <summary>
        /// These two methods raise the change events by hand, for example after NotifyChanges has
        /// held them back.
        /// </summary>
        void RaiseTimeMarkerUpdate();

        void RaiseTimeAxisChanged();
    }
}

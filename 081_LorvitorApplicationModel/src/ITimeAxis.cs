/*
 * Describes a time axis. Min and Max bound the full range, and Low, High, Center and the span
 * properties describe the visible window. It converts between dates or spans and pixel positions
 * across AxisWidth. Callers set the range with SetMinMax or Initialize, move the window through
 * Low, Center or WindowSpan, and draw with DrawGrid and DrawTicks onto a Graphics they supply.
 * Span, time, marker and range changes each have an event, and time and range also have Delayed
 * variants.
 */
using System;
using System.Drawing;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public interface ITimeAxis : IDisposable
    {
        event EventHandler<AxisSpanArgs> AxisSpanChanged;
        event EventHandler<AxisTimeArgs> AxisTimeChanged;
        event EventHandler<AxisTimeArgs> DelayedAxisTimeChanged;
        event EventHandler TimeMarkerChanged;
        event EventHandler<AxisMinMaxTimeArgs> AxisMinMaxChanged;
        event EventHandler<AxisMinMaxTimeArgs> DelayedAxisMinMaxChanged;
        event EventHandler AxisInitialized;

        void SetMinMax(DateTime min, DateTime max);
        /// <summary>
        /// Initialize sets the range and the starting window in one call, with the window given as
        /// a low edge plus a span.
        /// </summary>
        void Initialize(DateTime min, DateTime max, DateTime low, TimeSpan span);
        void SetCurrentAndMaxTime(DateTime maxTime, DateTime currentTime);
        void DrawGrid(Graphics canvas, Rectangle bounds, Color gridColor);
        void DrawTicks(Graphics canvas, Rectangle bounds, Font font, Color backColor, bool slant, bool isPrinting);

        DateTime High { get; }
        DateTime Low { get; set; }
        DateTime Center { get; set; }
        DateTime Max { get; }
        DateTime Min { get; }
        TimeSpan Span { get; }
        TimeSpan WindowSpan { get; set; }
        TimeSpan TimeMarker { get; set; }
        double PixelsPerSeconds { get; }
        int AxisWidth { get; }

        /// <summary>
        /// Date conversions use long pixels but span conversions use int, so absolute positions and
        /// pixel distances are typed differently.
        /// </summary>
        DateTime PixelToDate(long pixels);
        long DateToPixel(DateTime date);
        TimeSpan PixelToTimeSpan(int pixels);
        int TimeSpanToPixels(TimeSpan time);
        DateTime GetPreviousMajor(DateTime time);

        Period AxisPeriod { get; }
        double MajorSkipInMinutes { get; }
        double MinorMinuteSkip { get; }
        bool NotifyChanges { get; set; }

        void SetAxisWidth(int width, bool resize);
        void StretchAxis(DateTime dragStartTime, DateTime currentDragTime, EAxisPosition startPosition);

        bool LockTimeMarkerToEnd { get; set; }
        int DesiredMinPixelsBetweenMajors { get; set; }

        void RaiseTimeMarkerUpdate();
        void RaiseTimeAxisChanged();

        double MinimumSpanSeconds { get; }
    }
}

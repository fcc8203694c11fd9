/*
 * Contract for a numeric value axis. It maps values to pixels and back, formats values with a unit
 * and a magnitude, and draws itself into a Graphics. It raises events when its range or formatting
 * changes. Clone returns another IValueAxis.
 */
using System;
using System.Drawing;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Members are ordered around None = 0, with smaller prefixes negative and larger ones
    /// positive, so comparing two values compares them by size.
    /// </summary>
    public enum Magnitude
    {
        Femto = -4,
        Nano = -3,
        Micro = -2,
        Milli = -1,
        None = 0,
        Kilo = 1,
        Mega = 2,
        Giga = 3,
        Tera = 4,
    }

    public interface IValueAxis : IDisposable
    {
        event EventHandler AxisFormatingChanged;
        event EventHandler<AxisLowHighArgs> AxisLowHighChanged;

        event EventHandler AxisChanged;

        /// <summary>
        /// Get a copy of this object
        /// </summary>
        IValueAxis Clone();

        /// <summary>
        /// Gets or sets the AutoMagnitude setting
        /// </summary>
        Boolean AutoMagnitude { get; set; }

        Boolean IsEmpty { get; }
        Boolean IsValid { get; }
        Boolean LockAxis { get; set; }
        Font MajorFont { get; set; }
        Double High { get; }
        Double Low { get; }
        int DecimalPlaces { get; set; }
        Double Range { get; }
        Double Scale { get; }

        /// <summary>
        /// Height for the axis (canvas size)
        /// </summary>
        Double Height { get; set; }

        /// <summary>
        /// True if number of digits should be decided automatically. False otherwise.
        /// </summary>
        Boolean AutoDecimals { get; set; }

        double Center { get; }

        Magnitude Magnitude { get; set; }

        double MajorStep { get; }
        double MinorStep { get; }
        double Min { get; set; }
        double Max { get; set; }

        void ResetMin();
        void ResetMax();

        double CalculateFirstMajor(double value);


        String GetValueAsString(Double value, int digits, bool includeUnit);
        String GetValueAsString(Double value, bool includeUnit);
        String GetUnitLabel();

        Double PixelToValues(float pixel);
        Double PixelToNumValues(float pixel);

        void SetLowHigh(Double min, Double max);

        float ValueToPixel(Double value);
        float ValueToNumPixels(Double value);

        /// <summary>
        /// One GetUnitGain overload takes an explicit GainType and the other takes only dpy;
        /// GainType is also exposed as a settable property.
        /// </summary>
        double GetUnitGain(float dpy);
        double GetUnitGain(float dpy, GainType gainType);

        void SetUnitGain(float dpy, double unitGain);
        GainType GainType { get; set; }
        /// <summary>
        /// Both DrawAxis overloads return an Int32; they differ only in the explicit background
        /// Color.
        /// </summary>
        Int32 DrawAxis(Graphics canvas, Rectangle bounds, double opacity, bool uiRendering, string numberSuffix);
        Int32 DrawAxis(Graphics canvas, Rectangle bounds, double opacity, Color backColor, bool uiRendering, string numberSuffix);

        void StretchAxis(double dragStart, double dragTo, EAxisPosition startPosition);


        /// <summary>
        /// This is a plain bool, not a counter, so the property cannot track nested suspend and
        /// resume calls.
        /// </summary>
        bool SuspendNotifications { get; set; }
    }
}

/*
 * Describes a value axis with a Low-to-High window inside settable Min and Max limits. It has a
 * display Magnitude and decimal places that can each be chosen automatically, and it converts
 * between values and pixels. Each conversion has a plain and a Num form, with values as double and
 * pixels as float. DrawAxis renders onto a caller's Graphics and returns an int, and StretchAxis
 * rescales from a drag. Three events report formatting, low/high and general changes, next to the
 * settable SuspendNotifications.
 */
using System;
using System.Drawing;

namespace Lorvitor.ApplicationModel
{
    public interface IValueAxis : IDisposable
    {
        event EventHandler AxisFormatingChanged;
        event EventHandler AxisLowHighChanged;
        event EventHandler AxisChanged;

        /// <summary>
        /// Clone returns the interface type, so callers need no cast.
        /// </summary>
        IValueAxis Clone();

        bool AutoMagnitude { get; set; }
        bool IsEmpty { get; }
        bool IsValid { get; }
        bool LockAxis { get; set; }
        Font MajorFont { get; set; }
        double High { get; }
        double Low { get; }
        int DecimalPlaces { get; set; }
        double Range { get; }
        double Scale { get; }
        double Height { get; set; }
        bool AutoDecimals { get; set; }
        double Center { get; }
        Magnitude Magnitude { get; set; }
        double MajorStep { get; }
        double MinorStep { get; }
        double Min { get; set; }
        double Max { get; set; }

        void ResetMin();
        void ResetMax();
        double CalculateFirstMajor(double value);
        string GetValueAsString(double value, int digits, bool includeUnit);
        string GetValueAsString(double value, bool includeUnit);
        string GetUnitLabel();
        double PixelToValues(float pixel);
        double PixelToNumValues(float pixel);
        void SetLowHigh(double min, double max);
        float ValueToPixel(double value);
        float ValueToNumPixels(double value);
        double GetUnitGain(float dpy);
        double GetUnitGain(float dpy, GainType gainType);
        void SetUnitGain(float dpy, double unitGain);

        GainType GainType { get; set; }

        int DrawAxis(Graphics canvas, Rectangle bounds, double opacity, bool uiRendering, string numberSuffix);
        int DrawAxis(Graphics canvas, Rectangle bounds, double opacity, Color backColor, bool uiRendering, string numberSuffix);
        void StretchAxis(double dragStart, double dragTo, EAxisPosition startPosition);

        bool SuspendNotifications { get; set; }
    }
}

/*
 * Paints a hypnodensity plot as stacked coloured areas built from per-marker confidence
 * properties, and a legend of swatches with localized captions. DrawDensity walks the markers in
 * order and reads one confidence per marker type through KeyExists. It stacks the values from the
 * last type down and paints trapezoids from the previous segment's tops to the current ones.
 * Between markers it carries the last x, the last bar tops and the last start time. DrawPlotKey
 * only sizes and places the legend, and the two string arrays give the confidence keys for the
 * three-class and five-stage layouts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Core
{
public static class HypnodensityHelper
{
    /// <summary>
    /// A marker that starts this long or longer after the previous accepted start is not joined to
    /// it.
    /// </summary>
    private static readonly TimeSpan _maxTimeGapAllowed = TimeSpan.FromSeconds(31.0);

    /// <summary>
    /// Each call returns a new array. Index i must match markerTypes[i], because key i+1 is read
    /// into values[i].
    /// </summary>
    public static string[] SleepTypeConfidenceStrings
    {
        get { return new string[] { "Confidence-WAKE", "Confidence-REM", "Confidence-NREM" }; }
    }

    public static string[] SleepStageConfidenceStrings
    {
        get { return new string[] { "Confidence-WAKE", "Confidence-REM", "Confidence-N1", "Confidence-N2", "Confidence-N3" }; }
    }

    public static void DrawDensity(Graphics canvas, Rectangle plotBounds, ITimeAxis timeAxis, IEnumerable<Marker> markers, MarkerType[] markerTypes, string[] confidenceStrings, IEventTypes eventTypes)
    {
        float left = timeAxis.DateToPixel(timeAxis.Low);
        // The screen x of a date is plotBounds.Left - left + its pixel, so previousX starts where
        // axis pixel zero falls.
        float previousX = plotBounds.Left - left;
        // There is one stacked top for every type except the first, whose colour fills the column
        // behind the others. markerTypes needs at least two entries for the Last() calls below.
        var newBarYs = new float[markerTypes.Length - 1];
        var oldBarYs = new float[markerTypes.Length - 1];
        var bottom = plotBounds.Bottom;
        for (var i = 0; i < markerTypes.Length - 1; i++)
        {
            newBarYs[i] = plotBounds.Bottom;
            oldBarYs[i] = plotBounds.Bottom;
        }

        // Holds the start of the previous accepted marker. Because it begins at the current time,
        // the first marker passes the gap test whenever it starts less than 31 seconds after now.
        var nextStart = DateTime.Now;
        foreach (Marker marker in markers)
        {
            // confidenceStrings[0] only gates the marker and its value is discarded. The first
            // type's share is whatever the stack leaves uncovered at the top.
            if (!marker.Properties.IsEmpty && KeyExists(marker.Properties, confidenceStrings[0], out _))
            {
                var values = new float[markerTypes.Length - 1];
                var hasValues = false;
                for (var i = 0; i < markerTypes.Length - 1; i++)
                {
                    // hasValues turns true as soon as one key is missing or fails to parse, and
                    // the whole marker is then skipped.
                    if (!KeyExists(marker.Properties, confidenceStrings[i + 1], out values[i]))
                    {
                        hasValues = true;
                        break;
                    }
                }

                if (!hasValues)
                {
                    float start = timeAxis.DateToPixel(marker.Period.From);
                    float stop = timeAxis.DateToPixel(marker.Period.To);
                    var currentX = plotBounds.Left - left + start + (stop - start) / 2;
                    var dx = currentX - previousX;
                    // A marker whose midpoint is less than one pixel past the last accepted one is
                    // dropped, so accepted segments are at least a pixel wide.
                    if (dx >= 1.0)
                    {
                        // The segment is painted only if the start is within 31 s of the previous
                        // accepted start, or the step is about one pixel. Otherwise nothing is
                        // painted, but x, tops and start still advance, which leaves a blank gap.
                        if (marker.Period.From - nextStart < _maxTimeGapAllowed || dx < 1.01)
                        {
                            var hypnodensity = 0f;
                            // Running sums from the last type down. For example, with values REM
                            // 0.2 and NREM 0.5 and a height of 100, newBarYs[1] = Bottom-50 and
                            // newBarYs[0] = Bottom-70, leaving 30 for the first type.
                            for (var i = 0; i < markerTypes.Length - 1; i++)
                            {
                                hypnodensity += values[markerTypes.Length - 2 - i];
                                newBarYs[markerTypes.Length - 2 - i] = plotBounds.Bottom - plotBounds.Height * hypnodensity;
                            }

                            // The full-height background in the first type's colour is what stays
                            // visible above the stack.
                            using (var brush = new SolidBrush(eventTypes[markerTypes.First()].Properties.CaptionColor))
                            {
                                canvas.FillPolygon(brush, new[]
                                {
                                        new PointF(previousX, bottom),
                                        new PointF(previousX, plotBounds.Y),
                                        new PointF(currentX, plotBounds.Y),
                                        new PointF(currentX, bottom)
                                    });
                            }

                            // Each later layer is painted over the earlier, taller one, so type
                            // i's visible band is the height of confidence i.
                            for (var i = 1; i < markerTypes.Length - 1; i++)
                            {
                                using (var brush = new SolidBrush(eventTypes[markerTypes[i]].Properties.CaptionColor))
                                {
                                    canvas.FillPolygon(brush, new[]
                                    {
                                                new PointF(previousX, bottom),
                                                new PointF(previousX, oldBarYs[i-1]),
                                                new PointF(currentX, newBarYs[i-1]),
                                                new PointF(currentX, bottom)
                                            });
                                }
                            }

                            using (var brush = new SolidBrush(eventTypes[markerTypes.Last()].Properties.CaptionColor))
                            {
                                canvas.FillPolygon(brush, new[]
                                {
                                        new PointF(previousX, bottom),
                                        new PointF(previousX, oldBarYs.Last()),
                                        new PointF(currentX, newBarYs.Last()),
                                        new PointF(currentX, bottom)
                                    });
                            }
                        }

                        // The tops are copied even when nothing was painted, so the next segment
                        // starts from this marker's level.
                        for (var i = 0; i < markerTypes.Length - 1; i++)
                        {
                            oldBarYs[i] = newBarYs[i];
                        }

                        previousX = currentX;
                        nextStart = marker.Period.From;
                    }
                }
            }
        }

    }

    private static bool KeyExists(MarkerProperties markerProperties, string key, out float value)
    {
        // value stays NaN whenever no key is found.
        value = float.NaN;

        var found = markerProperties.ContainsKey(key);

        if (found)
        {
            // If the exact key exists but does not parse, the method returns false without trying
            // the lowercase form.
            found &= Utilities.CanParseFloatToUnitInterval(markerProperties[key].Value, out value);
            return found;
        }

        //This here changes "Confidence-REM" to "Confidence-rem" and try again
        var split = key.Split('-');
        // Only keys with exactly one hyphen get the lowercase retry.
        if (split.Length != 2) return false;

        key = split.First() + "-" + split.Last().ToLowerInvariant();

        found = markerProperties.ContainsKey(key);
        if (!found) return false;

        found &= Utilities.CanParseFloatToUnitInterval(markerProperties[key].Value, out value);

        return found;
    }

    public static void DrawPlotKey(Graphics canvas, Rectangle plotBounds, MarkerType[] markerTypes, IEventTypes eventTypes, float keyWidth, float maxKeyHeight)
    {
        //Don't draw Key if area is too small.
        if (!(plotBounds.Width >= 2.2 * keyWidth))
            return;

        //Calculate available space for the plot Key
        var numberOfKeys = markerTypes.Length + 1 + markerTypes.Length * 3;
        // The key is measured in units of 3 per bar plus 1 per gap, so n bars and n+1 gaps make
        // 4n+1. With 3 types that is 13, so a maxKeyHeight of 130 gives 10-pixel gaps.
        var borderWidth = maxKeyHeight / numberOfKeys;
        float keyHeight;
        // The key is shrunk when the plot can't hold it plus a gap above and below. For example, a
        // 13-unit key in a 100-pixel plot gives gaps of 100/15, about 6.67, and a key height of
        // about 86.7.
        if (plotBounds.Height < maxKeyHeight + 2 * borderWidth)
        {
            borderWidth = plotBounds.Height / (2f + numberOfKeys);
            keyHeight = numberOfKeys * borderWidth;
        }
        else
        {
            keyHeight = maxKeyHeight;
        }

        //Calculate position
        var x = plotBounds.Right - borderWidth - keyWidth;
        // Inset one gap from the plot's top-right corner.
        var y = plotBounds.Top + borderWidth;
        //Draw Key's background:
        var keyBounds = new RectangleF(x, y, keyWidth, keyHeight);
        // The background is partly transparent white, so the plot shows faintly through it.
        using (var brush = new SolidBrush(Color.FromArgb(210, Color.White)))
        {
            canvas.FillRectangle(brush, keyBounds);
        }
        canvas.DrawRectangle(Pens.LightGray, keyBounds.Int32Bound());

        // This always comes out as three gaps, the same unit split used above.
        var barHeight = keyHeight * 3 / numberOfKeys;

        // Swatches take the left half of the key, minus a gap.
        var halfKeyWidth = keyWidth / 2 - borderWidth;
        var bounds = new RectangleF(keyBounds.X + borderWidth, keyBounds.Y + borderWidth, halfKeyWidth, barHeight);
        foreach (var markerType in markerTypes)
        {
            using (var brush = new SolidBrush(eventTypes[markerType].Properties.CaptionColor))
            {
                canvas.FillRectangle(brush, bounds);
            }

            canvas.DrawRectangle(Pens.LightGray, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            bounds.Y += barHeight + borderWidth;
        }

        //Draw associated text for each bar in key
        using (var captionFont = new Font("Tahoma", barHeight, GraphicsUnit.Pixel))
        {
            // bounds.X is never changed above, so bounds.Right is the swatches' right edge. The
            // text starts one gap to its right, one pixel above the first swatch.
            var textPos = new PointF(bounds.Right + borderWidth, keyBounds.Y + borderWidth - 1);
            foreach (var markerType in markerTypes)
            {
                var capitalizedType = markerType.Classification.ToString().ToUpper();
                // Looks up a localized caption keyed by the upper-cased classification, and falls
                // back to that upper-cased text when the resource is missing.
                var capitalizedWithWhiteSpaces = Lorvitor.CommonStrings.Strings.ResourceManager.GetString("MarkerTypeClassification" + capitalizedType) ?? capitalizedType;

                canvas.DrawString(capitalizedWithWhiteSpaces, captionFont, Brushes.Black, textPos); 
                textPos.Y += barHeight + borderWidth;
            }
        }
    }
}
}

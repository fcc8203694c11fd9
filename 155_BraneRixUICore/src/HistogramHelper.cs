/*
 * Draws an event-type strip chart, its y-axis labels and a night-time band below a plot.
 * DrawHistogram turns each found marker into a horizontal step whose height comes from its type's
 * position among the selected types, and joins it to the previous step with a vertical line.
 * DrawYAxis places type i at y_scale*(i+1) from the top, which lines up with the histogram level
 * for that type. DrawDayNightIndicators shades night periods taken from the time axis in a thin
 * strip just under the bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.UI.Core
{
public class HistogramHelper
{
    /// <summary>
    /// Default pixel size of the DrawYAxis label font.
    /// </summary>
    private const int _axisLabelFontSize = 7;

    public static void DrawHistogram(Graphics canvas, RectangleF bounds, ITimeAxis timeAxis, IEventType[] selectedEventTypes, IFindResult results)
    {
        if (selectedEventTypes == null || selectedEventTypes.None())
            return;
        // Height above the bottom of the last drawn step. It is carried across markers so each new
        // step can be joined to the one before, and it starts at the bottom edge.
        var previous = 0.0;
        using (var blackLinePen = new Pen(Color.Black, 0.2f))
        {
            var typesCount = Math.Max(1, selectedEventTypes.Length);
            // One row per type plus one spare. For example, Height 100 with 3 types gives yScale
            // 25, so the levels sit at 25, 50 and 75 above the bottom.
            var yScale = bounds.Height / (typesCount + 1);
            // The pixel of the axis start is subtracted so marker x values are relative to the
            // visible range, then shifted to bounds.X.
            var pixStart = timeAxis.DateToPixel(timeAxis.Low);

            // Caches each classification's row index and matching selected type, so the linear
            // searches run once per type rather than once per marker.
            var indexLookup = new Dictionary<string, Pair<int, IEventType>>();

            foreach (var m in results.ToMarkers())
            {
                var from = m.Period.From;
                var to = m.Period.To;
                var type = m.Key.Type;

                var x1 = timeAxis.DateToPixel(from) + bounds.X - pixStart;
                var x2 = timeAxis.DateToPixel(to) + bounds.X - pixStart;

                int indexInSelectedTypes; 
                IEventType eventType;
                Pair<int, IEventType> indexAndType;
                if (indexLookup.TryGetValue((string)(StringExpression)type.Classification, out indexAndType))
                {
                    indexInSelectedTypes = indexAndType.First;
                    eventType = indexAndType.Second;
                }
                else
                {
                    // A type that is not in selectedEventTypes gets index -1, which is level 0 at
                    // the bottom, and a null eventType. It draws no step but still moves previous.
                    indexInSelectedTypes = GetMarkerTypeIndex(type, selectedEventTypes);
                    eventType = selectedEventTypes.FirstOrDefault(t => t.Type.Equals(type));
                    indexAndType = new Pair<int, IEventType>(indexInSelectedTypes, eventType);
                    indexLookup.Add((string)(StringExpression)type.Classification, indexAndType);
                }

                // Markers wholly outside the bounds are skipped and leave previous unchanged.
                // Partly visible markers are clamped to the edges below.
                if (x2 < bounds.Left || x1 > bounds.Right)
                {
                    continue;
                }

                if (x1 < bounds.Left)
                    x1 = bounds.Left;

                if (x2 > bounds.Right)
                    x2 = bounds.Right;

                var y = previous;
                // Index p maps to level (p+1)*yScale. GetMarkerTypeIndex reverses the order, so
                // the first selected type is highest.
                previous = (indexInSelectedTypes + 1) * yScale;

                // A connector is drawn at x1 only when the level changes by at least one row, so
                // consecutive markers on the same level get none.
                if (Math.Abs(previous - y) >= yScale && previous >= 0 && y >= 0)
                {
                    canvas.DrawLine(blackLinePen, x1, bounds.Bottom - (float)previous, x1, bounds.Bottom - (float)y);
                }
                if (eventType != null && eventType.Properties.DrawAccented)
                {
                    using (var pen = new Pen(eventType.Properties.AccentedColor, 2f) { })
                    {
                        // Antialiasing is on only for the 2-pixel accent line and is then set to
                        // Default, whatever mode the canvas had before.
                        canvas.SmoothingMode = SmoothingMode.AntiAlias;
                        canvas.DrawLine(pen, x1, bounds.Bottom - (float)previous, x2, bounds.Bottom - (float)previous);
                        canvas.SmoothingMode = SmoothingMode.Default;
                    }
                }
                else if (eventType != null)
                {
                    canvas.DrawLine(blackLinePen, x1, bounds.Bottom - (float)previous, x2, bounds.Bottom - (float)previous);
                }
            }
        }
    }

    public static void DrawYAxis(Graphics canvas, Rectangle bounds, IEventType[] types, int fontSize = _axisLabelFontSize)
    {
        if (types == null)
            return;

        using (var font = new Font("Tahoma", fontSize, GraphicsUnit.Pixel))
        {
            var typesCount = types.Length;
            // This is integer division, because Rectangle sizes are ints. Height 80 with 3 types
            // gives 20, so the labels are centred at 20, 40 and 60 from the top.
            var y_scale = bounds.Height / (typesCount + 1);
            // Labels are drawn only when a row is at least fontSize - 2 pixels tall. A 7-pixel
            // font needs y_scale 5 or more, otherwise the axis stays blank.
            if (y_scale + 2 >= fontSize)
            {
                using (var barFormat = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Near })
                {
                    var barBounds = bounds;

                    var labels = new List<string>();
                    // Each type adds exactly one label: its ShortLabel, else the first one or two
                    // characters of Label, else an empty string.
                    foreach (var t in types)
                    {
                        if (!string.IsNullOrEmpty(t.Properties.ShortLabel))
                        {
                            labels.Add(t.Properties.ShortLabel);
                        }
                        else if (t.Properties.Label.Length > 0)
                        {
                            labels.Add(t.Properties.Label.Substring(0, t.Properties.Label.Length == 1 ? 1 : 2));
                        }
                        else
                        {
                            labels.Add(string.Empty);
                        }
                    }

                    for (var i = 0; i < typesCount; i++)
                    {
                        barBounds.X = bounds.X;
                        // Leaves a 5-pixel gap between the right-aligned text and the right edge.
                        barBounds.Width = bounds.Width - 5;
                        // Centres a box one font high on row i+1.
                        barBounds.Y = bounds.Top + y_scale * (i + 1) - (font.Height / 2);
                        barBounds.Height = font.Height;
                        // A type with no short label and an empty label adds an empty string, so
                        // labels line up with the types by index.
                        var label = labels[i];

                        canvas.DrawString(label, font, Brushes.Black, barBounds, barFormat);
                    }
                }
            }
        }
    }

    public static void DrawDayNightIndicators(Graphics canvas, Rectangle bounds, TimeAxis timeAxis, DateTime? nightStart, DateTime? nightStop, string fromString, string toString)
    {
        // Explicit night times win. The compact ISO strings are parsed only when neither time was
        // given.
        if (!nightStart.HasValue && !nightStop.HasValue)
        {
            nightStart = fromString.CompactISOAsDateTime();
            nightStop = toString.CompactISOAsDateTime();
        }

        if (!nightStart.HasValue || !nightStop.HasValue)
            return;

        // Periods cover the axis's whole Min to Max range; the clip below hides the parts that
        // fall off-screen.
        var nightPeriods = DateUtils.SplitIntoPeriods(timeAxis.Min, timeAxis.Max, nightStart.Value, nightStop.Value, Strings.Dark, false);
        if (nightPeriods.Length == 0)
        {
            return;
        }

        // The strip is 6 pixels tall and starts at bounds.Bottom, so it lies below the given
        // bounds, not inside them.
        var darkBounds = bounds;
        darkBounds.Y = bounds.Bottom;
        darkBounds.Height = 6;

        canvas.SetClip(darkBounds);
        canvas.FillRectangle(Brushes.White, darkBounds);

        foreach (var period in nightPeriods)
        {
            // Offsets are relative to Low, as in DrawHistogram; bounds.X is added at the next
            // step.
            float start = timeAxis.DateToPixel(((Lorvitor.ComponentModel.Period)period).From) - timeAxis.DateToPixel(timeAxis.Low);
            float stop = timeAxis.DateToPixel(((Lorvitor.ComponentModel.Period)period).To) - timeAxis.DateToPixel(timeAxis.Low);

            RectangleF darkRect = bounds;
            darkRect.X = start + bounds.X;
            darkRect.Width = stop - start;
            // darkRect still has the Y and Height of bounds here, so this is bounds.Bottom + 2.
            // The 3-pixel bar then fills rows 2 to 4 of the strip.
            darkRect.Y = darkRect.Bottom + 2;
            darkRect.Height = 3;

            using (Brush b = new SolidBrush(Color.LightGray))
            {
                canvas.FillRectangle(b, darkRect);
            }
        }

        // The clip is reset before the outline is drawn so the outline is not clipped. ResetClip
        // leaves the canvas with no clip at all.
        canvas.ResetClip();
        canvas.DrawRectangle(Pens.LightGray, darkBounds);
    }

    // Computes new index starting with largest values so that smallest marker type has index 0.
    private static int GetMarkerTypeIndex(MarkerType type, IReadOnlyCollection<IEventType> types)
    {
        // Starting the count at 2 makes the result Count - 1 - p for a type at position p. With 3
        // types, positions 0, 1 and 2 give 2, 1 and 0, and a type that is not found gives -1.
        var index = 2;
        foreach (var et in types)
        {
            if (et.Type.IsTheSameTypeAs(type))
                break;
            index++;
        }

        return types.Count - index + 1;
    }
}
}

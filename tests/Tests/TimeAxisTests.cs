/*
 * Exercises TimeAxis both directly and through the histogram, marker-value and marker-view
 * controls. The tests set Min/Max, the pixel width and the window span, then map times to pixels
 * and back. They also check that the window is kept inside the range, that stretching works, that
 * major tick steps are chosen, and that change events depend on NotifyChanges. The rendering tests
 * draw onto bitmaps and sample pixels at positions worked out from the axis geometry.
 */
using System;
using System.Drawing;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Xunit;

namespace Tests
{
    public class TimeAxisTests
    {
        [Fact]
        public void MapsTimesToPixelsAndBackAndKeepsWindowInsideRange()
        {
            var from = new DateTime(2024, 3, 1, 22, 0, 0);
            using (var axis = new TimeAxis())
            {
                // The window span, not the whole range, sets the scale: 800 px over 2 h.
                axis.SetMinMax(from, from.AddHours(8));
                axis.SetAxisWidth(800, false);
                axis.WindowSpan = TimeSpan.FromHours(2);
                Assert.Equal(TimeSpan.FromHours(8), axis.Span);
                // 800 / 7200 s is about 0.111 px per second; using Span would give 800 / 28800
                // instead.
                Assert.Equal(800 / 7200.0, axis.PixelsPerSeconds, 6);

                // Pixel 0 is Min; one hour on a 2 h window of 800 px is 400 px.
                Assert.Equal(400, axis.DateToPixel(from.AddHours(1)));
                // Low is still Min, so 600 px at 9 s per px is 5400 s, which is 90 minutes after
                // Min.
                Assert.Equal(from.AddMinutes(90), axis.PixelToDate(600));
                // A pixel count maps to a duration on the same scale: 100 px at 9 s per px is 900
                // s.
                Assert.Equal(TimeSpan.FromMinutes(15), axis.PixelToTimeSpan(100));

                // The window is moved back inside Min..Max.
                axis.Low = from.AddHours(7);
                // A 2 h window starting at 7 h would end at 9 h, past Max at 8 h, so it is shifted
                // back to 6..8 h and keeps its span.
                Assert.Equal(from.AddHours(6), axis.Low);
                Assert.Equal(from.AddHours(8), axis.High);

                // Stretching the end from 7 h to 8 h (from Low 6 h) halves the window.
                axis.StretchAxis(from.AddHours(7), from.AddHours(8), EAxisPosition.HighValue);
                Assert.Equal(TimeSpan.FromHours(1), axis.WindowSpan);

                // 800 px over 1 h with majors at least 80 px apart: 10 minute majors.
                Assert.Equal(10, axis.MajorSkipInMinutes);
                // The window now starts at 6 h, so 6 h 17 min falls back to the 10-minute boundary
                // at 6 h 10 min.
                Assert.Equal(from.AddHours(6).AddMinutes(10), axis.GetPreviousMajor(from.AddHours(6).AddMinutes(17)));
                // CalcStepSize is static and is checked apart from the axis state.
                Assert.Equal(5.0, TimeAxis.CalcStepSize(13, 5));
            }
        }

        [Fact]
        public void RaisesChangeEventsOnlyWhenNotifying()
        {
            var from = new DateTime(2024, 3, 1, 22, 0, 0);
            using (var axis = new TimeAxis())
            {
                axis.SetMinMax(from, from.AddHours(8));
                axis.WindowSpan = TimeSpan.FromHours(1);
                int spans = 0, times = 0;
                axis.AxisSpanChanged += (s, e) => spans++;
                axis.AxisTimeChanged += (s, e) => times++;
                // With NotifyChanges off, the move of Low raises nothing, and switching
                // notification back on does not replay it.
                axis.NotifyChanges = false;
                axis.Low = from.AddHours(1);
                axis.NotifyChanges = true;
                Assert.Equal(0, times);
                // Moving Center raises AxisTimeChanged once; the span change that follows raises
                // AxisSpanChanged only, so times stays at 1.
                axis.Center = from.AddHours(4);
                axis.WindowSpan = TimeSpan.FromHours(2);
                Assert.Equal(1, times);
                Assert.Equal(1, spans);
                // Center 4 h with a 1 h window puts Low at 3 h 30 min; widening the window to 2 h
                // keeps Low there and moves only High.
                Assert.Equal(from.AddMinutes(210), axis.Low);
            }
        }

        [Fact]
        public void DrawsGridAndTicksOnABitmap()
        {
            var from = new DateTime(2024, 3, 1, 22, 0, 0);
            using (var axis = new TimeAxis())
            using (var bmp = new Bitmap(420, 60))
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font("Tahoma", 7.5f))
            {
                axis.SetMinMax(from, from.AddHours(8));
                axis.SetAxisWidth(400, false);
                // The whole 8 h is shown at 400 px, so one minute is 0.833 px and 80 px is 96 min,
                // which gives a 120 minute step.
                axis.WindowSpan = TimeSpan.FromHours(8);
                g.Clear(Color.White);
                // The rectangle starts at x 10, so axis pixel 0 is drawn at x 10; midnight is 120
                // min after the start, 100 px in, at x 110.
                axis.DrawGrid(g, new Rectangle(10, 0, 400, 40), Color.Red);
                axis.DrawTicks(g, new Rectangle(10, 0, 400, 40), font, Color.White, false, false);
                // 8 h on 400 px, majors >= 80 px apart: 2 h steps, a red line at 22:00 (x 10) and 00:00 (x 110).
                Assert.Equal(120.0, axis.MajorSkipInMinutes);
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(110, 20).ToArgb());
                // x 60 is 50 px (one hour) after the start, between two 2 h majors, so no grid
                // line is drawn there.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(60, 20).ToArgb());
            }
        }
    

        [Fact]
        public void HistogramViewRendersItsTimeGridOverThePeriod()
        {
            var from = new DateTime(2024, 3, 1, 22, 0, 0);
            using (var control = new HistogramViewControl(new Period(from, from.AddHours(8))) { Size = new Size(427, 100) })
            using (var bmp = new Bitmap(427, 100))
            using (var g = Graphics.FromImage(bmp))
            {
                // RenderTo lays out the x axis before the asserts read it.
                control.RenderTo(g);
                // The plot starts after the 25 px y axis strip and is 427 - 25 - 2 = 400 px wide;
                // 8 h at majors >= 50 px apart gives 60 minute majors, 50 px apart.
                Assert.Equal(400, control.XAxis.AxisWidth);
                Assert.Equal(60.0, control.XAxis.MajorSkipInMinutes);
                // 400 px over 8 h is 50 px per hour, so 2 h is 100 px.
                Assert.Equal(100, control.XAxis.DateToPixel(from.AddHours(2)));
                // 250 px at 50 px per hour is 5 h after the start.
                Assert.Equal(from.AddHours(5), control.XAxis.PixelToDate(250));
                // Bitmap x 125 is plot pixel 100, the midnight major, drawn in WhiteSmoke; x 145
                // is 20 px (24 min) later, on the white background.
                Assert.Equal(Color.WhiteSmoke.ToArgb(), bmp.GetPixel(25 + 100, 40).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(25 + 120, 40).ToArgb());
            }
        }
    
        [Fact]
        public void MarkerValueControlDrawsAMarkerOnlyWhenItsValuesAreGiven()
        {
            var from = new DateTime(2024, 3, 1, 22, 0, 0);
            var given = new Marker(new Period(from.AddHours(2), TimeSpan.FromSeconds(30)), FullTypes.Sleep.Wake);
            // Both markers last 30 s; only the one at 2 h gets values from the handler below.
            var notGiven = new Marker(new Period(from.AddHours(6), TimeSpan.FromSeconds(30)), FullTypes.Sleep.Wake);
            using (var control = new MarkerValueControl(new Period(from, from.AddHours(8)), 100.0, 0.0) { Size = new Size(427, 100) })
            using (var bmp = new Bitmap(427, 100))
            using (var g = Graphics.FromImage(bmp))
            {
                control.AddMarker(null, new MarkerEntry("SpO2", new[] { given, notGiven }, Color.Red));
                // Values are set only for the marker at 2 h; the one at 6 h gets none and is
                // expected to stay undrawn.
                control.GetMarkerValues += (s, e) => { if (e.Marker == given) { e.LowValue = 0; e.HighValue = 50; } };
                control.RenderTo(g);
                // Plot at x 25, 400 px for 8 h: 00:00 is x 125, 04:00 is x 325; y 2..83 for 0..100,
                // so the line from 0 to 50 covers y 62, and the marker without values is not drawn.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(125, 62).ToArgb());
                // 04:00 is 6 h after the start, 300 px into the plot, at bitmap x 325.
                Assert.NotEqual(Color.Red.ToArgb(), bmp.GetPixel(325, 62).ToArgb());
            }
        }

        [Fact]
        public void MarkerValueControlMadeWithoutAPeriodDrawsValuesUpwardFromZero()
        {
            // A noon time of day on an early date, for a control that gets no period.
            var noon = DateTime.MinValue.AddYears(100).AddHours(12);
            var marker = new Marker(new Period(noon, TimeSpan.FromSeconds(30)), FullTypes.Sleep.Wake);
            using (var control = new MarkerValueControl { Size = new Size(427, 100) })
            using (var bmp = new Bitmap(427, 100))
            using (var g = Graphics.FromImage(bmp))
            {
                control.AddMarker(null, new MarkerEntry("SpO2", new[] { marker }, Color.Red));
                control.GetMarkerValues += (s, e) => { e.LowValue = 0; e.HighValue = 50; };
                control.RenderTo(g);
                // The axis runs 0..100 bottom to top, so the line from 0 to 50 covers y 62 at 12:00 (x 225).
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(225, 62).ToArgb());
            }
        }

        [Fact]
        public void MarkerViewControlPaintsMarkersAddedOneEntryAtATime()
        {
            var noon = DateTime.MinValue.AddYears(100).AddHours(12);
            var marker = new Marker(new Period(noon, TimeSpan.FromSeconds(60)), FullTypes.Sleep.Wake);
            using (var control = new MarkerViewControl { Size = new Size(427, 100) })
            using (var bmp = new Bitmap(427, 100))
            using (var g = Graphics.FromImage(bmp))
            {
                control.AddMarkers(new MarkerEntry("Wake", new[] { marker }, Color.Red));
                control.RenderTo(g);
                int red = 0;
                // A 20 px strip around x 225 is scanned over the full height; strongly red pixels
                // (R above 200, G below 120) still count when the drawing's edges are blended.
                for (var x = 215; x < 235; x++)
                    for (var y = 0; y < 100; y++)
                        if (bmp.GetPixel(x, y).R > 200 && bmp.GetPixel(x, y).G < 120) red++;
                Assert.True(red > 0);
            }
        }
}
}

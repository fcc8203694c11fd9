// Written from its caller: the periods row's trace, the sleep periods of
// the report period's analysis as bars, as SleepPeriodView draws them.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel
{
    internal class PeriodsResultView : ResultView
    {
        public PeriodsResultView(SleepPlotInfo info, int height) : base(info, height)
        {
        }

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            // Nothing is drawn unless there is a report period with in-analysis statistics.
            var stats = Info.ReportPeriod?.InAnalysis;
            if (stats == null) return;
            // The bars run along the vertical middle of the view's bounds.
            int y = Bounds.Y + Bounds.Height / 2;
            canvas.SmoothingMode = SmoothingMode.AntiAlias;
            // Printing uses an opaque light blue and the screen a translucent cornflower blue with
            // alpha 100; both pens are 3 pixels wide.
            using (var pen = new Pen(isPrinting ? Color.FromArgb(184, 205, 246) : Color.FromArgb(100, Color.CornflowerBlue), 3))
            {
                foreach (Period period in stats[Lorvitor.ParameterLibrary.Periods.NamedPeriods.Sleep].Periods.Content)
                {
                    // Periods that are empty, or whose start or end is unset, are skipped.
                    if (period.IsEmpty || period.From == DateTime.MinValue || period.To == DateTime.MinValue) continue;
                    int xStart = (int)Info.TimeAxis.DateToPixel(period.From);
                    // A period shorter than a pixel still gets a bar one pixel long.
                    int xEnd = Math.Max(xStart + 1, (int)Info.TimeAxis.DateToPixel(period.To));
                    canvas.DrawLine(pen, xStart, y, xEnd, y);
                    // Vertical ticks 10 pixels high, set 2 pixels inside each end, mark where each
                    // period starts and ends.
                    canvas.DrawLine(pen, xStart + 2, y - 5, xStart + 2, y + 5);
                    canvas.DrawLine(pen, xEnd - 2, y - 5, xEnd - 2, y + 5);
                }
            }
            // Smoothing is set back to None, so anti-aliasing does not carry over to later drawing
            // on the same canvas.
            canvas.SmoothingMode = SmoothingMode.None;
        }

        /// <summary>
        /// This view holds no cache or other resources, so Clear and Dispose have nothing to do.
        /// </summary>
        public override void Clear()
        {
        }

        public override void Dispose()
        {
        }
    }
}

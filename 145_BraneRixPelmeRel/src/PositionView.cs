/*
 * Draws the body-position row of a sleep plot as colored bars with short labels, and builds hover
 * tooltips for that row. Draw calls DrawPeriods, which walks the overlapping-reference Position
 * markers from the workspace statistics. It merges consecutive markers that share an event
 * template into one run and passes each run to DrawEntry for painting. MouseMove asks the active
 * scoring for Position markers under the cursor and formats them through
 * CreateBasicInformationString into Info.ToolTip. The view owns the label font and releases it in
 * Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SystemUtilities;

namespace BraneRix.PelmeRel
{
    class PositionView : ResultView
    {
        #region PHYSICAL MEMBERS
        /// <summary>
        /// Pixel-sized font, so the label size does not change with screen DPI; it is used both to
        /// measure and to draw each label.
        /// </summary>
        private Font _txtFont = new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Pixel);
        #endregion PHYSICAL MEMBERS


        #region CONSTRUCTOR
        public PositionView(SleepPlotInfo info, int height) : base(info, height) { }
        #endregion CONSTRUCTOR


        #region OVERRIDE METHODS
        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            Rectangle rect = Bounds;
            // The bar is placed one pixel below the top of the view's bounds.
            DrawPeriods(canvas, rect.Top + 1, Types.Position, isPrinting);
        }

        public override void Clear() { }

        /// <summary>
        /// The field is nulled after disposal, so a second call does nothing.
        /// </summary>
        public override void Dispose()
        {
            if (_txtFont != null)
            {
                _txtFont.Dispose();
                _txtFont = null;
            }
        }
        #endregion OVERRIDE METHODS

        private void DrawPeriods(Graphics graphics, int yLocation, Expression expression, bool isPrinting)
        {
            // With no report period, the row is left blank.
            if (Info.ReportPeriod != null)
            {
                IMarkerStatistics statistics = Info.Workspace.Statistics.RecordingStats[Info.Enclosure].Markers[expression].OverlappingReference;

                // Antialiasing is switched off for the bars and restored after the loop, so other
                // views see their own setting.
                SmoothingMode oldSmoothingMode = graphics.SmoothingMode;
                graphics.SmoothingMode = SmoothingMode.None;
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

                // start and stop are pixel x-positions; -1 means no marker has been seen yet, and
                // only the first non-empty marker sets start from its own From.
                int iterLine = -1;
                int start = -1;
                int stop = -1;
                IEventTemplate oldTemplate = null;
                Marker marker = null;
                foreach (Marker foo in statistics.Items.ToMarkers())
                {
                    marker = foo;
                    if (!marker.Period.IsEmpty)
                    {
                        IEventTemplate template = Info.Workspace.Application.Events.Types[marker.Key.Type].Properties;
                        // Each segment begins where the previous one ended rather than at the
                        // marker's own From, so gaps between markers are covered by the
                        // neighbouring bar.
                        if (start == -1)
                        {
                            start = (int)Info.TimeAxis.DateToPixel(marker.Period.From);
                        }
                        int prevStop = stop;
                        stop = (int)Info.TimeAxis.DateToPixel(marker.Period.To);

                        // Consecutive markers with the same template are merged: only stop
                        // advances. For example, T1 0–10 then T1 10–20 gives one run whose stop
                        // reaches 20.
                        if ((oldTemplate != null) && (oldTemplate == template))
                        {
                            oldTemplate = template;
                            continue;
                        }
                        // The template changed while a merged run was still pending (prevStop is
                        // past start), so that run is flushed first. For example, T1 0–10, T1
                        // 10–20, T2 20–30 draws T1 10–20 here and then T2 20–30 below.
                        if ((oldTemplate != null) && (prevStop != start))
                        {
                            iterLine = DrawEntry(graphics, yLocation, iterLine, start, prevStop, marker, oldTemplate, isPrinting);
                            start = prevStop;
                        }
                        oldTemplate = template;

                        iterLine = DrawEntry(graphics, yLocation, iterLine, start, stop, marker, oldTemplate, isPrinting);
                        // The next segment starts at this stop. A trailing same-template run is
                        // drawn by the call after the loop; if nothing is pending there, start
                        // equals stop and a zero-width entry is drawn with no label.
                        start = stop;
                    }
                }
                // Remember, we also need to draw the remainder of the epochs.
                DrawEntry(graphics, yLocation, iterLine, start, stop, marker, oldTemplate, isPrinting);
                graphics.SmoothingMode = oldSmoothingMode;
            }
        }

        private int DrawEntry(Graphics graphics, int yLocation, int iterLine, int start, int stop, Marker marker, IEventTemplate markerProperties, bool isPrinting)
        {
            if (markerProperties != null)
            {
                string label = markerProperties.Label;
                label = markerProperties.ShortLabel;
                SizeF size = graphics.MeasureString(label, _txtFont);
                // The label is centered on the segment. For start=100, stop=160 and a text width
                // of 20, x = 100 + 30 - 10 = 120. The width is the segment width, which is used
                // below to decide whether the label fits.
                RectangleF placement = new RectangleF((start + ((stop - start) / 2)) - (size.Width / 2f), yLocation + 5, stop - start, size.Height);
                using (Pen pen = new Pen(markerProperties.BackgroundColor, 4f))
                {
                    graphics.DrawLine(pen, start, yLocation + 4, stop, yLocation + 4);
                }
                // The label is drawn only when the segment is wider than the text, so short runs
                // show just the colored bar.
                if (placement.Width > size.Width)
                {
                    // Printed output uses solid black; on screen a 40% black is used.
                    if (isPrinting)
                    {
                        graphics.DrawString(label, _txtFont, Brushes.Black, placement.Location);
                    }
                    else
                    {
                        using (Brush brush = new SolidBrush(Colors.Black.FortyPercent))
                        {
                            graphics.DrawString(label, _txtFont, brush, placement.Location);
                            TextRenderer.DrawText(graphics, label, _txtFont, Point.Truncate(placement.Location), Colors.Black.FortyPercent, Color.Transparent);
                        }
                    }
                }
            }
            return iterLine;
        }


        #region MOUSE MOVE METHODS
        public override void MouseMove(Point pt)
        {
            // The cursor pixel is widened by one pixel each side into a time window for the
            // lookup.
            DateTime start = Info.TimeAxis.PixelToDate(pt.X - 1);
            DateTime stop = Info.TimeAxis.PixelToDate(pt.X + 1);
            IFindResult result = Info.Workspace.Recording.Scorings.Active.Find(new Period(start, stop), Types.Position);

            StringBuilder builder = new StringBuilder();
            if (result.Count == 0)
            {
                Info.ToolTip = String.Empty;
            }
            else
            {
                Marker lastMarker = null;
                foreach (Marker marker in result.ToMarkers())
                {
                    IEventType typeInfo = Info.Workspace.Application.Events.Types[marker.Key.Type];
                    // Markers whose type is not found are skipped and do not become lastMarker.
                    if (typeInfo != null)
                    {
                        CreateBasicInformationString(marker, lastMarker, ref builder, typeInfo);
                        lastMarker = marker;
                    }
                }

                // Trim strips the leading line break added before the first entry.
                Info.ToolTip = builder.ToString().Trim();
            }
            base.MouseMove(pt);
        }

        private void CreateBasicInformationString(Marker marker, Marker lastMarker, ref StringBuilder builder, IEventType typeInfo)
        {
            TimeSpan duration = marker.Period.Duration;
            // A Type header is written only when the type differs from the previous marker, so
            // consecutive markers of one type are listed under a single header.
            if ((lastMarker == null) || (lastMarker.Key.Type != marker.Key.Type))
            {
                builder.AppendLine();
                builder.Append(String.Format("{0}: ", Strings.Type));
                string type = typeInfo.Properties.Label;
                // If the type has no label, its classification is shown instead.
                if (string.IsNullOrEmpty(type))
                {
                    type = (string)(StringExpression)marker.Key.Type.Classification;
                }
                builder.Append(type);
            }
            builder.AppendLine();
            builder.Append(string.Format(Strings.AtTimeForDuration, marker.Period.From.ToLongTimeString(), TimeSpanUtils.TimespanToFormatText(duration, true)));
        }
        #endregion MOUSE MOVE METHODS
    }
}

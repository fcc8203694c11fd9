/*
 * Draws a marker radar: one row per marker key, with a thin bar for each marker's span over the
 * workspace's active period. The constructor builds a TimeAxis covering that period and fills the
 * map with from/to pairs stored as OLE Automation dates. DrawEventRadar gets its plot area from
 * GetViewBounds and sizes the axis to that width. It then paints the grid, the captions in the
 * strip to the left, the ticks, and finally the clipped marker bars. Captions and bars use the
 * same row-height rule, so each label lines up with its bars.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BraneRix.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Controls the drawing of a Marker Radar; used bye the timeline and the AHI analysis..
    /// </summary>
    public class MarkerRadarRenderer
    {
        #region declarations
        // The map of event types to and there events.
        private SortedDictionary<MarkerKey, List<double>> map;
        // The time axis used to draw the radar on.
        private TimeAxis axis;
        // The active workspace.
        private IWorkspace workspace;

        // The pixel height of any event marker.
        private readonly int PIXEL_HEIGHT=4;
        // Rough estimate of the font size of the captions used
        private readonly int FONT_HEIGHT = 14;
        // The right edge of the labels for the markers.
        private int markerCategoryWidth = 70;

        #endregion declarations

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerRadarRenderer"/> class.
        /// </summary>
        /// <param name="workspcae">The active workspcae.</param>
        public MarkerRadarRenderer(IWorkspace workspcae)
        {
            // ExtractEvents must run last, because it reads the workspace and fills the map
            // created just above it.
            this.workspace = workspcae;
            this.axis = new TimeAxis();
            this.axis.DesiredMajorSteps = 6;
            this.axis.SetMinMax(this.workspace.ActivePeriod.From, 
                workspcae.ActivePeriod.To);
            // Setting the window span to the whole period makes the full active period fit across
            // the axis width.
            this.axis.WindowSpan = this.workspace.ActivePeriod.Duration;
            map = new SortedDictionary<MarkerKey, List<double>>();
            ExtractEvents();
        }

        #region Public drawing methods
        /// <summary>
        /// Draws the event radar.
        /// </summary>
        /// <param name="canvas">The canvas to draw on.</param>
        /// <param name="bounds">The given bounds to use.</param>
        public void DrawEventRadar(Graphics canvas, Rectangle bounds)
        {
            // The plot area starts at markerCategoryWidth; the strip from x = 0 to area.X is left
            // free for the captions.
            Rectangle area = GetViewBounds(bounds);
            // The width has to be set before the grid, the ticks and the markers are drawn, since
            // DateToPixel maps dates using it.
            this.axis.SetAxisWidth(area.Width, false);
            // Draw the grid lines.
            canvas.FillRectangle(Brushes.White, area);
            TimeAxisRenderer.DrawGrid(this.axis, canvas, area);
            // Draw the descriptors to the left.
            Rectangle rc = new Rectangle(0, area.Y, area.X, area.Height);
            DrawMarkerCaptions(canvas, rc);
            canvas.DrawRectangle(Pens.LightGray, area);
            // Draw the ticks
            using (Font f = new Font("Tahoma", 7.5f))
                TimeAxisRenderer.DrawTicks(
                    this.axis, canvas, area, f, Color.White, false, false);
            // Draw the markers next to the descriptors
            canvas.SetClip(area);
            // The clip set just above keeps bars that fall partly outside the period from spilling
            // into the caption strip.
            DrawMarkers(canvas, area);

        }

        #endregion Public drawing methods

        #region Private implementation
        // Draws the descriptors the left of the area
        private void DrawMarkerCaptions(Graphics canvas, Rectangle rc)
        {
            if (this.map.Keys.Count > 0)
            {
                // Rows share the height evenly but are never shorter than FONT_HEIGHT. For
                // example, a height of 100 with 3 keys gives 33, while 10 keys give 10, which is
                // raised to 14, so later rows can run past the bottom.
                int rowHeight = (int)(rc.Height / this.map.Keys.Count);
                rowHeight = Math.Max(FONT_HEIGHT, rowHeight);
                int nr;
                List<string> markers = new List<string>();
                RectangleF rcf = rc;
                StringFormat fmt = new StringFormat(StringFormat.GenericTypographic);
                fmt.LineAlignment = StringAlignment.Center;
                fmt.Alignment = StringAlignment.Far;
                fmt.Trimming = StringTrimming.Character;
                fmt.FormatFlags |= StringFormatFlags.NoWrap;
                using (Font fnt = new Font("Tahoma", 7.5f))
                {
                    rcf.Y = rc.Y;
                    rcf.Height = rowHeight;
                    foreach (MarkerKey key in this.map.Keys)
                    {
                        // When several keys resolve to the same label, nr counts the earlier ones.
                        // The second key is shown as "Label (1)", the third as "Label (2)".
                        IMarkerTypeInfo markerType = this.workspace.Application.MarkerTypes.FindType(key.Type);
                        string name = markerType.Properties.Label;
                        nr = 0;
                        foreach (string str in markers)
                            if (str == name)
                                nr++;
                        markers.Add(name);
                        if (nr > 0)
                            name += " (" + nr.ToString() + ")";
                        Rectangle rct = Rectangle.Truncate(rcf);
                        // The 3 pixel trim keeps right-aligned text off the plot area's border.
                        rct.Width -= 3;
                        canvas.DrawString(name, fnt,
                            Brushes.Black, rct, fmt);
                        rcf.Y += rowHeight;
                        // The same stop test is used in DrawMarkers: a row is only drawn while it
                        // still fits. Because both areas share Y and Height, captions and bars
                        // stop after the same row.
                        if (rcf.Bottom > rc.Bottom) break;
                    }
                }
                fmt.Dispose();
            }
        }
        // Draw the radar ticks next to the descriptors
        private void DrawMarkers(Graphics canvas, Rectangle rc)
        {
            int rowHeight;
            float yk = rc.Y;
            if (this.map.Keys.Count > 0)
            {
                rowHeight = (int)(rc.Height / this.map.Keys.Count);
                rowHeight = Math.Max(FONT_HEIGHT, rowHeight);
                foreach (MarkerKey key in this.map.Keys)
                {
                    IMarkerTypeInfo markerType = this.workspace.Application.MarkerTypes.FindType(key.Type);
                    Pen pen = new Pen(markerType.Properties.CaptionColor);
                    try
                    {
                        DateTime from, to;
                        from = DateTime.MaxValue;
                        to = DateTime.MaxValue;
                        if (this.map.ContainsKey(key))
                        {
                            // The list holds from/to pairs in order. The first value of a pair is
                            // held in from, and the second draws the bar and resets from for the
                            // next pair.
                            foreach (double d in this.map[key])
                            {
                                double value = (double)d;
                                if (from == DateTime.MaxValue)
                                    from = DateTime.FromOADate(value);
                                else
                                {
                                    to = DateTime.FromOADate(value);
                                    float fromX, toX;
                                    fromX = this.axis.DateToPixel(from);
                                    toX = this.axis.DateToPixel(to);
                                    // A span narrower than one pixel, such as a marker with equal
                                    // from and to, is widened to one pixel so it stays visible.
                                    if ((toX - fromX) < 1)
                                        toX = fromX + 1;
                                    RectangleF rct = new RectangleF(fromX + rc.X, yk,
                                        toX - fromX, rowHeight);
                                    // The bar is centred in its row. With yk = 4 and rowHeight =
                                    // 20, the top is 4 + 10 - 2 = 12 and the height is 4.
                                    rct.Y = rct.Y + (rct.Height / 2) - this.PIXEL_HEIGHT / 2;
                                    rct.Height = (float)this.PIXEL_HEIGHT;
                                    canvas.DrawRectangle(pen, Rectangle.Truncate(rct));
                                    from = DateTime.MaxValue;
                                    to = DateTime.MaxValue;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The pen is disposed even if drawing throws, because each key creates its
                        // own pen from the type's caption colour.
                        pen.Dispose();
                    }
                    yk += rowHeight;
                    if ((yk + rowHeight) > rc.Bottom) break;
                }
            }
        }

        /// <summary>
        /// Gets the bounds.
        /// </summary>
        /// <param name="bounds">The bounds.</param>
        /// <returns></returns>
        public Rectangle GetViewBounds(Rectangle bounds)
        {
            // GetViewBounds ignores bounds.X and bounds.Y. For example, bounds of 400x200 give X =
            // 70, Y = 4, Height = 179 and Width = 400 - 70 - 11 = 319.
            Rectangle rc = bounds;
            rc.Y = 4;
            rc.X = this.markerCategoryWidth;
            rc.Height -= 21;
            rc.Width = bounds.Width - rc.X - 11; // Leave space for the vertical scroll bar
            return rc;
        }

        // Extracts all events in the current measure
        private void ExtractEvents()
        {
            IMarkers markers = this.workspace.Recording.Scorings.Active;
            List<MarkerKey> keys = new List<MarkerKey>();
            foreach (MarkerKey key in markers.Keys)
            {
                IMarkerTypeInfo type = this.workspace.Application.MarkerTypes.FindType(key.Type);
                // Only keys whose type is listed in the overview and is not of a scoring class get
                // a row.
                if (type.Properties.ShowInOverviewList && !type.Class.IsScoring)
                    keys.Add(key);
            }
            IMarkerResults results;
            foreach (MarkerKey key in keys)
            {
                // The search runs by type name over the active period, and the results are stored
                // under each marker's own key.
                results = markers.Find(new Period(this.workspace.ActivePeriod.From, this.workspace.ActivePeriod.To), key.Type.Name);
                foreach (Marker marker in results)
                {
                    if (!this.map.ContainsKey(marker.Key))
                        this.map.Add(marker.Key, new List<double>());
                    List<double> values = this.map[marker.Key];
                    // Both ends are stored as OADate doubles, one pair per marker, which
                    // DrawMarkers reads back two at a time.
                    values.AddRange(new double[] { marker.Period.From.ToOADate(), marker.Period.To.ToOADate() });
                }

            }
        }
        #endregion Private implementation
    }
}

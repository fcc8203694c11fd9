/*
 * Draws a hypnogram over a fixed period, giving each registered event type its own horizontal
 * band, with index 0 at the top. AddScoringGroup registers the types and sets the band order.
 * SetMarkers supplies the markers to draw, and the drawing overrides render them as short
 * horizontal segments at the centre of each type's band. Segments that follow one another in time
 * are joined into a step line. The fields _lastIndex and _lastEndDate carry the previous marker's
 * band and end time from one marker to the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using IValueAxis = Lorvitor.ApplicationModel.IValueAxis;
using ITimeAxis = Lorvitor.ApplicationModel.ITimeAxis;

namespace BraneRix.UI.Forms.Controls
{
    public partial class HypnogramViewControl : TimeGraphBase
    {
        IFindResult _markerResults;
        /// <summary>
        /// The position in this list is the band index, and the band count divides the drawing
        /// height.
        /// </summary>
        private readonly List<IEventType> _infos = new List<IEventType>();
        /// <summary>
        /// This maps a marker type to its band, and markers whose type has no entry are not drawn.
        /// Adding a type that is already present makes SortedList.Add throw, after the info has
        /// already been appended to _infos.
        /// </summary>
        private readonly SortedList<MarkerType, int> _markerTypeToindex = new SortedList<MarkerType, int>();

        public HypnogramViewControl()
        {
            // The default period is one day, starting one hundred years after DateTime.MinValue.
            _period = new Period(DateTime.MinValue.AddYears(100), DateTime.MinValue.AddYears(100).AddDays(1));

            Initialize();
        }

        public HypnogramViewControl(Period period)
        {
            _period = period;

            Initialize();
        }

        public override void Initialize()
        {
            base.Initialize();
            InitializeTimeAxis();
        }

        private void InitializeTimeAxis()
        {
            // The axis limits and the visible window both match the period, so the whole period
            // fills the view with no scrolling range outside it.
            XAxis.SetMinMax(_period.From, _period.To);
            XAxis.Low = _period.From;
            XAxis.WindowSpan = _period.Duration;
            XAxis.DesiredMinPixelsBetweenMajors = 50;
        }

        public void AddScoringGroup(IEventType info)
        {
            _infos.Add(info);
            _markerTypeToindex.Add(info.Type, _infos.Count - 1);
        }

        public override void OnDrawYAxis(Graphics canvas, Rectangle bounds)
        {
            // Band positions are computed from zero, so the origin moves to the bounds corner and
            // is moved back at the end, leaving the caller's transform unchanged.
            canvas.TranslateTransform(bounds.X, bounds.Y);

            // Labels are drawn only when there are at least two groups.
            if (_infos.Count > 1)
            {
                // The font shrinks as bands get thinner. For example, a height of 129 px gives
                // 129/20 = 6.45 for 20 groups, which selects 6 px; 129/25 = 5.16 selects 5 px; and
                // 129/10 = 12.9 keeps 7 px.
                var height = ((float) bounds.Height)/_infos.Count;
                int fontSize = 7;
                if (height >= 6 && height <= 7)
                {
                    fontSize = 6;
                }
                if (height < 6)
                {
                    fontSize = 5;
                }
                using (var font = new Font("Tahoma", fontSize, GraphicsUnit.Pixel))
                {
                    canvas.TextRenderingHint = TextRenderingHint.AntiAlias;

                    var stringFormat = new StringFormat(StringFormat.GenericTypographic);
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.FormatFlags |= StringFormatFlags.NoClip;

                    for (var i = 0; i < _infos.Count; i++)
                    {
                        var info = _infos[i];
                        var strBounds = new RectangleF();
                        strBounds.X = 0;
                        strBounds.Width = bounds.Width;
                        strBounds.Y = height*i;
                        // The label box is at least 8 px tall, plus 1, so on thin bands it extends
                        // below its band. Its text is vertically centred in that box.
                        strBounds.Height = Math.Max(8, height);

                        var title = info.Properties.Label;

                        // If ShortLabel is null, the test still passes and title becomes null, so
                        // the next line falls back to the type name.
                        if (info.Properties.ShortLabel != string.Empty) title = info.Properties.ShortLabel;
                        if (string.IsNullOrEmpty(title)) title = info.Type.ToString();

                        // The box is narrowed by Padding plus 3 px, so the right-aligned text
                        // stops short of the axis edge.
                        strBounds.Width -= Padding + 3;
                        strBounds.Height += 1;

                        canvas.DrawString(title, font, Brushes.Black, strBounds, stringFormat);
                    }
                    stringFormat.Dispose();
                }
            }

            canvas.TranslateTransform(-bounds.X, -bounds.Y);
        }

        protected override void DrawValueAxisGrid(Graphics canvas, Rectangle bounds, IValueAxis yAxis, Color majorGridColor)
        {
            // A pen width of 0 draws a line one device pixel wide at any transform.
            var gridPen = new Pen(majorGridColor, 0);

            canvas.TranslateTransform(bounds.X, bounds.Y);

            if (_infos.Count > 1)
            {
                var height = ((float)bounds.Height)/_infos.Count;

                // Lines are drawn at the top of each band, and only when bands are at least 8 px
                // tall.
                if (height >= 8)
                {
                    for (var i = 0; i < _infos.Count; i++)
                    {
                        canvas.DrawLine(gridPen, 0, height*i, bounds.Width, height*i);
                    }
                }
            }

            canvas.TranslateTransform(-bounds.X, -bounds.Y);

            gridPen.Dispose();
        }

        public override void OnDrawXAxis(Graphics canvas, Rectangle bounds)
        {
            var graphBounds = ViewBounds;
            // The horizontal extent comes from ViewBounds so that the tick positions line up with
            // the plotted content. The vertical extent comes from the axis bounds.
            var xBounds = new Rectangle(graphBounds.X, bounds.Y, graphBounds.Width, bounds.Height);

            using (var majorFont = new Font("Tahoma", 7, GraphicsUnit.Pixel))
            {
                TimeAxisRenderer.DrawTicks((ITimeAxis)_xAxis, canvas, xBounds, majorFont, BackColor, false, true);
            }
        }

        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            if (_markerResults == null) return;

            canvas.TranslateTransform(bounds.X, bounds.Y);

            var linePen = new Pen(Color.Black, 0.4F);
            var continuePoints = true;
            var points = new List<Point>();

            foreach (var marker in _markerResults.ToMarkers())
            {
                if (_markerTypeToindex.ContainsKey(marker.Key.Type))
                {
                    var period = marker.Period;
                    // Each marker is clipped to the period, so parts outside it are not drawn
                    // beyond the plotted range.
                    if (period.From < _period.From)
                    {
                        period = new Period(_period.From, period.To);
                    }
                    if (period.To > _period.To)
                    {
                        period = new Period(period.From, _period.To);
                    }

                    var index = _markerTypeToindex[marker.Key.Type];

                    var height = ((float) bounds.Height)/_infos.Count;
                    var left = (int) XAxis.DateToPixel(period.From);
                    var right = (int) XAxis.DateToPixel(period.To);
                    // For example, with a height of 100 and 4 groups each band is 25 px, so index
                    // 2 gives middle = (2.5 * 25) = 62.
                    var middle = (int)((index + 0.5f) * height);

                    // A segment that does not start where the previous one ended breaks the step
                    // line. The accumulated points are drawn, and a new run starts. A segment
                    // whose start is at pixel 0 never breaks a run.
                    if (left != 0 && left != (int)XAxis.DateToPixel(_lastEndDate))
                    {
                        if (points.Count > 0)
                        {
                            canvas.DrawLines(linePen, points.ToArray());
                        }
                        continuePoints = true;
                        points.Clear();
                    }

                    // From the second segment of a run onward, a change of band at an exact shared
                    // boundary adds the vertical step to the polyline. DrawDropLine also draws
                    // that step, using the unclipped start time.
                    if (!continuePoints)
                    {
                        if (index != _lastIndex && period.From == _lastEndDate)
                        {
                            var last = (int) ((_lastIndex + 0.5f)*height);
                            var current = (int) ((index + 0.5f)*height);

                            points.Add(new Point(left, last));
                            points.Add(new Point(left, current));
                        }

                        DrawDropLine(index, marker.Period, canvas, linePen, bounds);
                    }

                    // Accented types get an extra 2 px line in their colour. The thin black
                    // segment is still added, so it is drawn over the accent.
                    if (_infos[index].Properties.DrawAccented)
                    {
                        using (var pen = new Pen(_infos[index].Properties.AccentedColor, 2))
                        {
                            canvas.DrawLine(pen, left, middle, right, middle);

                            points.Add(new Point(left, middle));
                            points.Add(new Point(right, middle));
                        }
                    }
                    else
                    {
                        points.Add(new Point(left, middle));
                        points.Add(new Point(right, middle));        
                    }                    

                    _lastIndex = index;
                    _lastEndDate = period.To;
                    continuePoints = false;
                }
            }

            // The last open run is drawn here, because the loop only draws a run when a break is
            // found.
            if (points.Count > 0)
            {
                canvas.DrawLines(linePen, points.ToArray());
            }

            linePen.Dispose();

            canvas.TranslateTransform(-bounds.X, -bounds.Y);
        }        

        private void DrawDropLine(int index, Period period, Graphics canvas, Pen linePen, Rectangle bounds)
        {
            // The vertical line is drawn only when the band changes and this marker starts exactly
            // at the previous marker's end.
            var left = (int) XAxis.DateToPixel(period.From);

            if (index != _lastIndex && period.From == _lastEndDate)
            {
                var height = ((float) bounds.Height)/_infos.Count;

                var last = (int) ((_lastIndex + 0.5f)*height);
                var current = (int) ((index + 0.5f)*height);

                canvas.DrawLine(linePen, left, last, left, current);
            }
        }

        private void DrawMarker(int index, Period period, Graphics canvas, Pen linePen, Rectangle bounds)
        {
            var height = ((float) bounds.Height)/_infos.Count;
            var left = (int) XAxis.DateToPixel(period.From);
            var right = (int) XAxis.DateToPixel(period.To);
            var middle = (int) ((index + 0.5f)*height);

            canvas.DrawLine(linePen, left, middle, right, middle);

            _lastIndex = index;
            _lastEndDate = period.To;
        }

        public override void RenderTo(Graphics canvas)
        {
            // Painting is rerouted onto the given Graphics, with the control's Bounds as the clip
            // rectangle.
            var args = new PaintEventArgs(canvas, Bounds);
            OnPaint(args);
        }

        public void SetMarkers(IFindResult markerResults)
        {
            // The markers are only stored here, and they appear on the next paint.
            _markerResults = markerResults;
        }

        Period _period;
        int _lastIndex;
        DateTime _lastEndDate;
    }
}

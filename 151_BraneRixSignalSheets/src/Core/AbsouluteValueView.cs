/*
 * Draws a vertical dotted cursor at one point in time over the focused signal view. It adds a
 * circle on the signal's sample value at that time and a label showing the time and the value. All
 * geometry comes from _startTime: Bounds turns it into a one-pixel column through DateToPixel, and
 * both Start and the Bounds setter write it back, redraw the old and new positions and raise
 * OnBoundsChanged. The sample is read from the session of the focused view that contains
 * _startTime, as found by GetCurrentSession. Draw records the marker and label rectangles, which
 * HitTest, MouseMove and PixelBounds then use for hit and repaint areas.
 */
using System;
using Lorvitor.ApplicationModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using BraneRix.SignalSheets.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System.Windows.Forms;
using Constant = Lorvitor.ComponentModel.Constants;

namespace BraneRix.SignalSheets.Core {
    public class AbsouluteValueView : TimeView {
        private DateTime _startTime;
        private Rectangle _textBounds;
        private Rectangle _valueBoxBounds;
        private bool _mouseOver;
        private bool _isTracking;

        /// <summary>
        /// Gives the label rectangle a nonzero width up front, so it is no longer Rectangle.Empty
        /// and PixelBounds includes it before the first Draw.
        /// </summary>
        public AbsouluteValueView(ITimeAxis timeAxis)
            : base(timeAxis) {

            Stroke = new Stroke(Color.FromArgb(255, Color.Gray));
            Stroke.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            Stroke.Width = 1.0f;
            _textBounds.Width = 130;
        }

        /// <summary>
        /// Maps a time to an X pixel within the scrolled view. Example: 100 px per second at 250 Hz
        /// gives 0.4 px per sample. A session starting 2 s after the axis minimum puts its first
        /// sample at 200 px, so sample 500 lands at 400 px, less the pixel of the axis Low edge.
        /// </summary>
        private int DateToPixel(DateTime time, ISession session) {
            double pixelsPerIndex = TimeAxis.PixelsPerSeconds / session.SamplingRate;
            int pos = (int)(((session.StartTime - TimeAxis.Min).TotalSeconds) * TimeAxis.PixelsPerSeconds);
            double index = session.DateToPreciseIndex(time);
            return (int)(pos + (double)index * pixelsPerIndex) - (int)TimeAxis.DateToPixel(TimeAxis.Low);
        }

        public override void Draw(DrawEventArgs args) {
            // Saved here and restored at the end because the marker is drawn with anti-aliasing.
            SmoothingMode smoothingMode = args.Canvas.SmoothingMode;
            SignalCanvas canvas = (SignalCanvas)Canvas;
            Rectangle area = Bounds;
            SignalView view = canvas.FocusView as SignalView;
            if(view != null) {
                ISession session = GetCurrentSession();
                if(session != null) {
                    double index = session.DateToPreciseIndex(_startTime);
                    // Times before the session start read the first sample; the fractional index
                    // is then rounded to the nearest sample.
                    index = Math.Max(0, index);
                    double[] values = session.ReadSamples((long) Math.Round(index), 1, ReadOptions.Calibrated);
                    // A NaN sample skips the cursor, the marker and the label entirely for this
                    // frame.
                    if(!Double.IsNaN(values[0])) {
                        int y = (int)view.ValueAxis.ValueToPixel(values[0]);
                        // The 6 by 6 marker is placed from the time's pixel and the value's pixel
                        // offset by the view's top, then moved 4 px left and up, so it spans from
                        // 4 px before to 2 px after that point.
                        _valueBoxBounds = new Rectangle((int)(TimeAxis.DateToPixel(_startTime) - canvas.XLocation), y + view.Bounds.Y, 6, 6);
                        _valueBoxBounds.X -= 4;
                        _valueBoxBounds.Y -= 4;
                        using (Pen pen = Stroke.ToPen(area, Opacity)) {
                            float x = _valueBoxBounds.X + _valueBoxBounds.Width / 2;
                            // Two segments run from the top of the area to the marker and from the
                            // marker to the bottom, so the line does not cross the marker itself.
                            args.Canvas.DrawLine(pen, x, area.Y - 1, x, _valueBoxBounds.Y);
                            args.Canvas.DrawLine(pen, x, _valueBoxBounds.Bottom, x, area.Bottom);
                        }

                        args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;
                        using(Pen pen = new Pen(Color.Red, 2)) {
                            args.Canvas.DrawEllipse(pen, _valueBoxBounds.X, _valueBoxBounds.Y, _valueBoxBounds.Width, _valueBoxBounds.Height);
                        }
                        args.Canvas.FillEllipse(Brushes.LightGray, _valueBoxBounds);

                        // Only the tenths digit is shown, so 7 ms prints as .0 and 700 ms as .7.
                        string text = _startTime.ToLongTimeString() + "." + _startTime.Millisecond.ToString("000")[0].ToString() + Lorvitor.CommonStrings.Strings.Unit_Second;
                        text += "   ";
                        text += view.ValueAxis.GetValueAsString(values[0], true);
                        text += view.Signal.Info.Unit;

                        using(Font font = new Font("Tahoma", 8.0f, FontStyle.Regular)) {
                            SizeF textSize = args.Canvas.MeasureString(text, font);
                            // The label sits 6 px inside the left edge and 45 px below the canvas
                            // top, sized to the measured text plus 1 px of width and 4 px of
                            // height.
                            _textBounds = Rectangle.Truncate(new Rectangle(area.X + 6, canvas.YLocation + 45, (int) textSize.Width + 1, (int) textSize.Height + 4));
                            args.Canvas.FillRectangle(SystemBrushes.Info, _textBounds);

                            StringFormat format = new StringFormat();
                            format.LineAlignment = StringAlignment.Center;
                            format.Alignment = StringAlignment.Near;
                            args.Canvas.DrawString(text, font, Brushes.Black, Rectangle.Truncate(_textBounds), format);
                            format.Dispose();
                            // Widened by one pixel after the fill and before the border is drawn;
                            // the wider rectangle stays in _textBounds for PixelBounds.
                            _textBounds.Width += 1;
                            args.Canvas.DrawRectangle(Pens.CornflowerBlue, Rectangle.Truncate(_textBounds));
                        }

                    }
                }
            }
            args.Canvas.SmoothingMode = smoothingMode;
        }

        public override void MouseMove(Point location, MouseButtons whichButton) {
            Canvas.Cursor = Cursors.Hand;
            // The one-pixel cursor column is widened to three pixels so the pointer need not land
            // exactly on it.
            Rectangle bounds = this.Bounds;
            bounds.X -= 1;
            bounds.Width += 2;
            if(_valueBoxBounds.Contains(location) || bounds.Contains(location))
                MouseOver = true;
            else
                MouseOver = false;
        }

        public override void MouseLeave() {
            MouseOver = false;
        }

        public bool IsTracking {
            get { return _isTracking; }
            set { _isTracking = value; }
        }

        private bool MouseOver {
            get { return _mouseOver; }
            set {
                // Redraws only when the hover state actually changes, not on every mouse move.
                if(_mouseOver != value) {
                    _mouseOver = value;
                    Redraw();
                }
            }
        }
        public override bool HitTest(Point location) {
            // A hit needs the point inside both the expanded pixel bounds and the marker, so the
            // line or the label alone does not count.
            if (PixelBounds.Contains(location) == true && _valueBoxBounds.Contains(location)) {
                return true;
            }
            return false;
        }

        public override MouseTask CreateMouseTask(Point location, MouseButtons whichButton) {
            return new AbsouluteValueMouseTask(Canvas);
        }

        public override Rectangle PixelBounds {
            get {
                Rectangle rect = base.PixelBounds;
                // Includes the label with a 2 px margin, then widens everything by 30 px on each
                // side, so repaints cover the label and the area around the cursor.
                if (_textBounds != Rectangle.Empty) {
                    Rectangle tbounds = _textBounds;
                    tbounds.Inflate(2,2);
                    rect = Rectangle.Union(tbounds,rect);
                }
                rect.Inflate(30, 0);
                return rect;
            }
        }

        public DateTime Start {
            get { return _startTime; }
            set {
                // Repaints the cursor at its current time before it moves, so the old position is
                // erased.
                if(Bounds != Rectangle.Empty)
                    Redraw();
                Redraw();
                // Assigned before the session lookup because GetCurrentSession finds the session
                // by _startTime.
                _startTime = value;
                ISession session = GetCurrentSession();
                if(session != null) {
                    // Snaps the time to a sample of that session, never earlier than its first
                    // sample.
                    long index = Math.Max(0, session.DateToIndex(_startTime));
                    index = Math.Max(0, index);
                    _startTime = session.IndexToDate(index);
                }
                ISignalSheet sheet = ((SignalCanvas) Canvas).Document;
                // The sheet's time axis minimum is the lower limit for the cursor time.
                if(_startTime < sheet.TimeAxis.Min)
                    _startTime = sheet.TimeAxis.Min;
                
                Redraw();
                if(OnBoundsChanged != null)
                    OnBoundsChanged(this, EventArgs.Empty);
            }
        }

        public override Rectangle Bounds {
            get {
                Rectangle result = Rectangle.Empty;
                // A time that was never set, or one with no session containing it, gives
                // Rectangle.Empty, which Start checks before its first redraw.
                if(_startTime != default(DateTime)) {
                    ISession session = GetCurrentSession();
                    if(session != null) {
                        result.X = DateToPixel(_startTime, session);
                        result.Width = 1;
                        result.Y = Canvas.YLocation;
                        result.Height = Canvas.Bounds.Height;
                    }
                }
                return result;
            }
            set {
                base.Redraw();
                // Only X is used: the pixel is turned into a time and shifted by the distance
                // between the axis Low edge and its minimum, the same scroll offset that
                // DateToPixel subtracts. Width and height are ignored.
                _startTime = TimeAxis.PixelToDate(value.X) + (TimeAxis.Low - TimeAxis.Min);
                base.Redraw();
                if(OnBoundsChanged != null)
                    OnBoundsChanged(this, EventArgs.Empty);
            }
        }

        public override bool IsGroupable {
            get {
                return false;
            }
        }
        /// <summary>
        /// These drawing flags are fixed at false and their setters ignore the value, so the cursor
        /// never draws axes, a grid or a border.
        /// </summary>
        public override bool DrawTimeAxis {
            get {
                return false;
            }
            set {
            }
        }

        public override bool DrawAxisGrid {
            get {
                return false;
            }
            set {
            }
        }

        public override bool DrawAxisGridBordered {
            get {
                return false;
            }
            set {
            }
        }
        public override bool DrawBorder {
            get {
                return false;
            }
            set {
            }
        }

        /// <summary>
        /// Returns null when the focused view isn't a SignalView; the result of FromTime is
        /// returned as is, and Draw and Start check it for null.
        /// </summary>
        private ISession GetCurrentSession() {
            SignalCanvas canvas = (SignalCanvas)Canvas;
            SignalView view = canvas.FocusView as SignalView;
            if(view != null)
                return view.Signal.Sessions.FromTime(_startTime);
            return null;
        }
    }
}

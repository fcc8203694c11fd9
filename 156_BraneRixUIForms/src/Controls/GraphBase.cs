/*
 * Provides an abstract plotting control that divides its client area into a plot rectangle, a
 * y-axis strip on its left, an x-axis strip below it and an optional legend on its right, all
 * recomputed from Width and Height each time they are read. OnPaint draws both axes. In the Normal
 * state it then draws the grid and the subclass content, clipped to the plot. It finishes with any
 * status message and the border, then resets State to Normal. Pressing in an unlocked axis strip
 * and dragging stretches that axis from the grabbed end, using tracking fields shared by the three
 * mouse handlers; double-clicking a strip opens an axis editor. Subclasses get data through
 * GetXSamples and GetYSamples, which call the Acquire events' handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonImages;

using log4net;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
    [DesignTimeVisible(false)]
    public abstract class GraphBase : UserControl
    {
        /// <summary>
        /// Receives exceptions thrown while the content is painted; OnPaint logs them and shows the
        /// failure message instead of letting the paint fail.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof(GraphBase)); 

        /// <summary>
        /// OnPaint draws content only for Normal, and draws a centred message only for
        /// InvalidSamples, NoSamples, TooManySamples and Failure. The other values draw neither.
        /// Every state is set back to Normal at the end of each paint.
        /// </summary>
        public enum ViewState
        {
            Normal,
            NoSamples,
            TooManySamples,
            InvalidSamples,
            Failure,
            Processing, Ready, NotInitialized, Drawn
        }

        private readonly ValueAxis _yAxis;
        /// <summary>
        /// Built by CreateXAxis, as _yAxis is by CreateYAxis, but this field is not readonly and
        /// subclasses can reach it.
        /// </summary>
        protected ValueAxis _xAxis;

        /// <summary>
        /// Width of the left strip in pixels. The plot starts at this value plus YLabelOffset, so
        /// the y strip is 25 + 12 = 37 pixels wide when its title shows.
        /// </summary>
        private int _yAxisWidth = 25;
        /// <summary>
        /// Pixels kept below the plot for tick labels. The x strip is this value plus XLabelOffset
        /// tall, which is 17 + 12 = 29 when a title shows.
        /// </summary>
        private int _xAxisHeight = 17;
        private bool _showXAxis = true;
        private bool _showYAxis = true;
        private bool _showGrid = true;
        private bool _showBorder = true;

        /// <summary>
        /// Drag state shared by OnMouseDown, OnMouseMove and OnMouseUp: which axis is being
        /// stretched, the axis value under the pointer at the press, and which end of the axis was
        /// grabbed.
        /// </summary>
        private bool _trackingXAxis;
        private double _trackingValueStart;

        private EAxisPosition _trackingPosition;
        private ViewState _state;
        /// <summary>
        /// Message drawn in red over the plot when State is Failure, including after a content
        /// drawing exception.
        /// </summary>
        private string _failureText = Strings.GraphErrorString;

        private string _xAxisLabel = string.Empty;
        private string _yAxisLabel = string.Empty;
        private string _xAxisUnit = string.Empty;
        private string _yAxisUnit = string.Empty;
        /// <summary>
        /// Lock icon drawn in the strip of any axis that has LockAxis set; it is disposed with the
        /// control.
        /// </summary>
        readonly Image _image = Images.Locked;

        private IContainer components;

        /// <summary>
        /// HorizontalPadding is the free space to the right of the plot or legend. VerticalPadding
        /// is the gap above the plot and is also subtracted from its height.
        /// </summary>
        public int HorizontalPadding { get; set; } = 5;
        public int VerticalPadding { get; set; } = 5;

        /// <summary>
        /// Sample sources for subclasses, read through GetYSamples and GetXSamples.
        /// </summary>
        public event AcquireSamplesHandler AcquireYSamples;
        public event AcquireSamplesHandler AcquireXSamples;
        /// <summary>
        /// Raised only when an axis edit dialog opened by double-click is accepted; stretching an
        /// axis by dragging does not raise it.
        /// </summary>
        public event EventHandler AxisChanged;

        /// <summary>
        /// InitializeComponent runs first so the double-click handler is wired. The axes are then
        /// built through virtual factories, so an override of CreateYAxis or CreateXAxis runs
        /// before the derived constructor's body and cannot rely on fields that body sets.
        /// </summary>
        protected GraphBase()
        {
            InitializeComponent();
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            _yAxis = CreateYAxis();
            _xAxis = CreateXAxis();
            // Any change made on an axis, by dragging or otherwise, repaints the control.
            _yAxis.AxisChanged += _yAxis_AxisChanged;
            _xAxis.AxisChanged += _xAxis_AxisChanged;
        }

        /// <summary>
        /// Default y axis: range 0 to 1 with a 7 point Tahoma tick font; the orientation is left at
        /// the ValueAxis default.
        /// </summary>
        protected virtual ValueAxis CreateYAxis()
        {
            var axis = new ValueAxis();
            axis.SetLowHigh(0, 1);
            axis.MajorFont = new Font("Tahoma", 7, FontStyle.Regular);
            return axis;
        }

        protected virtual ValueAxis CreateXAxis()
        {
            // Default x axis: horizontal, range 0 to 1, 7 point Tahoma, with AutoMagnitude off,
            // unlike the y axis.
            var axis = new ValueAxis(){AutoMagnitude = false};
            axis.SetLowHigh(0, 1);
            axis.Orientation = ValueAxis.AxisOrientation.Horizontal;
            axis.MajorFont = new Font("Tahoma", 7, FontStyle.Regular);
            return axis;
        }

        private void _yAxis_AxisChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void _xAxis_AxisChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// The handlers are removed before the axes are disposed, so the axes hold no reference
        /// back to this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                _xAxis.AxisChanged -= _xAxis_AxisChanged;
                _yAxis.AxisChanged -= _yAxis_AxisChanged;
                _xAxis.Dispose();
                _yAxis.Dispose();
                _image.Dispose();
            }
            base.Dispose(disposing);
        }

        public int YAxisWidth
        {
            get { return _yAxisWidth; }
            set { _yAxisWidth = value; }
        }

        public int XAxisHeight
        {
            get { return _xAxisHeight; }
            set { _xAxisHeight = value; }
        }

        [Browsable(false)]
        public ViewState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public bool ShowGrid
        {
            get { return _showGrid; }
            set { _showGrid = value; }
        }

        public bool ShowBorder
        {
            get { return _showBorder; }
            set { _showBorder = value; }
        }

        [Browsable(false)]
        public string FailureText
        {
            get { return _failureText; }
            set { _failureText = value; }
        }

        [Browsable(false)]
        public IValueAxis XAxis
        {
            get { return _xAxis; }
        }

        [Browsable(false)]
        public IValueAxis YAxis
        {
            get { return _yAxis; }
        }

        public string XAxisLabel
        {
            get { return _xAxisLabel; }
            set { _xAxisLabel = value; }
        }

        public string YAxisLabel
        {
            get { return _yAxisLabel; }
            set { _yAxisLabel = value; }
        }

        public string XAxisUnit
        {
            get { return _xAxisUnit; }
            set { _xAxisUnit = value; }
        }

        public string YAxisUnit
        {
            get { return _yAxisUnit; }
            set { _yAxisUnit = value; }
        }

        public bool ShowXAxis
        {
            // True only when the flag is set and the label or the unit has text. In C#, null plus
            // null gives an empty string, so a null label and unit also hide the title. The setter
            // stores only the flag, so reading back true after setting it is not guaranteed.
            get { return _showXAxis && ( !string.IsNullOrEmpty(_xAxisLabel + _xAxisUnit) ); }
            set { _showXAxis = value; }
        }

        public bool ShowYAxis
        {
            // Same rule as ShowXAxis, using the y label and unit; it also decides whether
            // YLabelOffset reserves 12 pixels.
            get { return _showYAxis && (!string.IsNullOrEmpty(_yAxisLabel + _yAxisUnit)); }
            set { _showYAxis = value; }
        }

        /// <summary>
        /// Left to subclasses; nothing in this class calls it.
        /// </summary>
        public abstract void InvalidateContent();

        /// <summary>
        /// Called only while State is Normal, after the grid and with the clip set to ViewBounds.
        /// An exception thrown here is logged and turns this paint into the failure message.
        /// </summary>
        protected abstract void OnDrawContent(Graphics canvas, Rectangle bounds);

        /// <summary>
        /// Null means no legend. A value is the fraction of the width to the right of the y strip
        /// that goes to the legend; the plot keeps the rest.
        /// </summary>
        protected virtual double? LegendRatio
        {
            get { return null; }
        }

        protected virtual void OnDrawLegend(Graphics graphics, Rectangle legendBounds)
        {
        }

        protected Rectangle ViewBounds
        {
            // Example with Width 300, Height 200, default sizes and paddings, both titles shown
            // and no legend: X = 25 + 12 = 37, Y = 5, width = 300 - 25 - 5 - 12 = 258, height =
            // 200 - 17 - 5 - 12 = 166. A LegendRatio of 0.25 makes the width Math.Round(193.5) =
            // 194, because Math.Round rounds halves to even.
            get { return new Rectangle(_yAxisWidth + YLabelOffset, VerticalPadding, (int)Math.Round((1 - LegendRatio.GetValueOrDefault()) * (Width - _yAxisWidth - HorizontalPadding - YLabelOffset)), Height - _xAxisHeight- VerticalPadding  - XLabelOffset); }
        }

        protected Rectangle LegendBounds
        {
            // Starts where the plot ends and takes the remaining share. With the numbers above and
            // a ratio of 0.25, X = 37 + 194 = 231 and the width is Math.Round(64.5) = 64, so the
            // legend ends at 295, where the right padding begins. With no legend, the default of 1
            // gives X = 37 and the default of 0 gives width 0.
            get { return new Rectangle(_yAxisWidth + YLabelOffset + (int)Math.Round((1 - LegendRatio.GetValueOrDefault(1)) * (Width - _yAxisWidth - HorizontalPadding - YLabelOffset)), VerticalPadding, (int)Math.Round(LegendRatio.GetValueOrDefault() * (Width - _yAxisWidth - HorizontalPadding - YLabelOffset)), Height - _xAxisHeight - VerticalPadding - XLabelOffset); }
        }

        private Rectangle XAxisBounds
        {
            // Spans the plot's width from its bottom to the control's bottom, 200 - 171 = 29
            // pixels in the example, so it holds both the tick labels and the axis title.
            get { return new Rectangle(ViewBounds.X, ViewBounds.Bottom, ViewBounds.Width, Height - ViewBounds.Bottom); }
        }

        private Rectangle YAxisBounds
        {
            // Runs from the control's left edge to the plot's left edge over the plot's height. It
            // ends where XAxisBounds begins, so a point lies in at most one of the two strips.
            get { return new Rectangle(0, ViewBounds.Y, ViewBounds.X, ViewBounds.Height); }
        }

        /// <summary>
        /// Room for the x title below the tick labels: 12 pixels when ShowXAxis is true, otherwise
        /// 0. YLabelOffset does the same for the y title.
        /// </summary>
        private int XLabelOffset
        {
            get
            {
                if (!ShowXAxis)
                    return 0;
                return 12;
            }
        }

        private int YLabelOffset
        {
            get
            {
                if (!ShowYAxis)
                    return 0;
                return 12;
            }
        }

        /// <summary>
        /// A press with Clicks equal to 2 is left to the MouseDoubleClick handler. For other
        /// presses any capture is dropped, and only a press inside an unlocked axis strip captures
        /// the mouse again, because OnMouseMove treats Capture as the sign that a drag is in
        /// progress.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Clicks != 2) // check for double click
            {
                var xAxisBounds = XAxisBounds;
                var yAxisBounds = YAxisBounds;
                var location = new Point(e.X, e.Y);
                this.Capture = false;
                if (yAxisBounds.Contains(location) && !_yAxis.LockAxis)
                {
                    _trackingXAxis = false;
                    Capture = true;
                    // The value under the pointer at the press is kept as the anchor for
                    // StretchAxis. The lower half grabs the LowValue end and the upper half the HighValue
                    // end; on the x axis the right half grabs HighValue.
                    var localPixel = e.Y - yAxisBounds.Y;
                    // localPixel is measured from the strip's top, in the same pixel space whose
                    // length OnDrawYAxis last set from the strip height, so the conversion depends
                    // on the most recent paint.
                    _trackingValueStart = _yAxis.PixelToValues(localPixel);
                    if (e.Y > yAxisBounds.Y + (yAxisBounds.Height / 2.0f))
                    {
                        this.Cursor = AxisCursors.AxisGrabS;
                        _trackingPosition = EAxisPosition.LowValue;
                    }
                    else
                    {
                        this.Cursor = AxisCursors.AxisGrabN;
                        _trackingPosition = EAxisPosition.HighValue;
                    }
                }
                else if (xAxisBounds.Contains(location) && !_xAxis.LockAxis)
                {
                    _trackingXAxis = true;
                    Capture = true;
                    // Measured from the strip's left edge; OnDrawXAxis sets the axis length to the
                    // strip width, which matches this span.
                    var localPixel = e.X - xAxisBounds.X;
                    _trackingValueStart = _xAxis.PixelToValues(localPixel);
                    if (e.X > xAxisBounds.X + (xAxisBounds.Width / 2.0))
                    {
                        this.Cursor = AxisCursors.AxisGrabE;
                        _trackingPosition = EAxisPosition.HighValue;
                    }
                    else
                    {
                        this.Cursor = AxisCursors.AxisGrabW;
                        _trackingPosition = EAxisPosition.LowValue;
                    }
                }

            }
            // Runs for every press, including double-clicks and presses outside the strips, so
            // MouseDown subscribers still receive them.
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Ends a drag. The cursor keeps its current shape until the next move without capture
        /// resets it.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            _trackingXAxis = false;
            this.Capture = false;
        }

        /// <summary>
        /// While the mouse is captured, each move converts the pointer position to an axis value
        /// and calls StretchAxis with the anchor value from the press, the current value and the
        /// grabbed end. Refresh then repaints at once instead of waiting for a later paint. Without
        /// capture, the cursor shows which end a press would grab, or stays an arrow over a locked
        /// axis or elsewhere.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            var xAxisBounds = XAxisBounds;
            var yAxisBounds = YAxisBounds;

            if (this.Capture)
            {
                if (_trackingXAxis)
                {
                    var localPixel = e.X - xAxisBounds.X;
                    var localValue = _xAxis.PixelToValues(localPixel);

                    _xAxis.StretchAxis(_trackingValueStart, localValue, _trackingPosition);
                    Refresh();
                }
                else
                {
                    var localPixel = e.Y - yAxisBounds.Y;
                    var localValue = _yAxis.PixelToValues(localPixel);

                    _yAxis.StretchAxis(_trackingValueStart, localValue, _trackingPosition);
                    Refresh();
                }
            }
            else
            {
                Cursor = Cursors.Arrow;
                // The y check comes second, but the two strips never overlap, so at most one of
                // them changes the cursor.
                if (!_xAxis.LockAxis && xAxisBounds.Contains(new Point(e.X, e.Y)))
                {
                    if (e.X > xAxisBounds.X + xAxisBounds.Width/2.0)
                        this.Cursor = AxisCursors.AxisHandE;
                    else
                        this.Cursor = AxisCursors.AxisHandW;
                }
                if (!_yAxis.LockAxis && yAxisBounds.Contains(new Point(e.X, e.Y)))
                {
                    if (e.Y > yAxisBounds.Y + yAxisBounds.Height/2.0f)
                        this.Cursor = AxisCursors.AxisHandS;
                    else
                        this.Cursor = AxisCursors.AxisHandN;
                }
            }
        }

        /// <summary>
        /// The layout rectangles are computed from Width and Height each time they are read, so a
        /// synchronous repaint shows the new size at once.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Order matters. The axes are drawn before DrawContent narrows the clip. The clip saved
        /// beforehand is restored so the border, whose right and bottom edges lie just outside
        /// ViewBounds, is not clipped away. State is reset last, so a non-Normal state must be set
        /// again before each paint for its message to stay. With NoSamples, neither grid nor
        /// content is drawn, only the grey message.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle viewBounds = ViewBounds;

            e.Graphics.FillRectangle(Brushes.White, viewBounds);
            Region clip = e.Graphics.Clip;
            OnDrawXAxis(e.Graphics, XAxisBounds);
            OnDrawYAxis(e.Graphics, YAxisBounds);
            try
            {
                if (_state == ViewState.Normal)
                {
                    DrawContent(e.Graphics);
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Error while plotting graph", ex);
                // Switching to Failure here makes the switch below draw _failureText in the same
                // paint.
                _state = ViewState.Failure;
            }
            e.Graphics.Clip = clip;
            switch (_state)
            {
                case ViewState.InvalidSamples:
                    DrawString(e.Graphics, Strings.InvalidSamples); 
                    break;
                case ViewState.NoSamples:
                    DrawString(e.Graphics, Strings.NoSamples ); 
                    break;
                case ViewState.TooManySamples:
                    DrawString(e.Graphics, Strings.TooManySamples); 
                    break;
                case ViewState.Failure:
                    DrawString(e.Graphics, _failureText);
                    break;
            }

            // Without a border, only the left and bottom edges are drawn, as axis lines.
            if (ShowBorder)
                e.Graphics.DrawRectangle(Pens.LightGray, viewBounds);
            else
            {
                e.Graphics.DrawLine(Pens.LightGray, viewBounds.Left, viewBounds.Top, viewBounds.Left, viewBounds.Bottom);
                e.Graphics.DrawLine(Pens.LightGray, viewBounds.Left, viewBounds.Bottom, viewBounds.Right, viewBounds.Bottom);
            }
            _state = ViewState.Normal;
            clip.Dispose();
        }

        /// <summary>
        /// Centres the text in the plot: red when State is Failure, grey for the other messages.
        /// </summary>
        private void DrawString(Graphics graphics, string text)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            if (_state == ViewState.Failure)
                graphics.DrawString(text, Font, Brushes.Red, ViewBounds, format);
            else
                graphics.DrawString(text, Font, Brushes.Gray, ViewBounds, format);
            format.Dispose();
        }

        /// <summary>
        /// The grid and the content share the plot clip. The legend gets its own clip and is drawn
        /// only when LegendRatio has a value.
        /// </summary>
        private void DrawContent(Graphics graphics)
        {
            graphics.SetClip(ViewBounds);
            if (_showGrid)
                OnDrawGrid(graphics, ViewBounds);
            OnDrawContent(graphics, ViewBounds);
            if (LegendRatio != null)
            {
                graphics.SetClip(LegendBounds);
                OnDrawLegend(graphics, LegendBounds);
            }
        }

        /// <summary>
        /// Sets the axis pixel length to the strip width before drawing, which the mouse handlers
        /// rely on. The title is centred across the plot's width at the bottom of the strip. When
        /// the magnitude is not None, its text is joined to the unit and trimmed. The result is
        /// shown alone when there is no label, or as label [unit], for example Time [s]. A locked
        /// axis gets a 10 by 10 lock icon in the bottom-right corner of the title area.
        /// </summary>
        public virtual void OnDrawXAxis(Graphics canvas, Rectangle bounds)
        {
            _xAxis.Height = bounds.Width;
            _xAxis.DrawAxis(canvas, bounds, 1.0, true, "");
            if (ShowXAxis)
            {
                Rectangle rectangle = ViewBounds;
                Rectangle newbounds = new Rectangle(rectangle.X, bounds.Y, rectangle.Width, bounds.Height);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Far;
                string unit = string.Empty;
                if (_xAxis.Magnitude != Magnitude.None)
                {
                    unit += AxisUtils.MagnitudeToString(XAxis.Magnitude);
                }
                unit += _xAxisUnit;
                unit = unit.Trim();
                string label = _xAxisLabel;
                if (string.IsNullOrEmpty(label))
                    label = unit;
                else if (!string.IsNullOrEmpty(unit))
                    label += " [" + unit + "]";
                canvas.TextRenderingHint = TextRenderingHint.AntiAlias;
                canvas.DrawString(label, XAxis.MajorFont, Brushes.Gray, newbounds, format);
                canvas.TextRenderingHint = TextRenderingHint.SystemDefault;
                format.Dispose();
                if(_xAxis.LockAxis)
                    canvas.DrawImage(_image, newbounds.Right-11, newbounds.Bottom-11,10,10);
            }
        }

        /// <summary>
        /// Sets the axis pixel length to the strip height, for the same reason as in OnDrawXAxis.
        /// The title is drawn rotated: the origin moves to the plot's bottom and a 270 degree turn
        /// makes the text run upwards. The text rectangle is therefore as long as the plot is tall
        /// and as wide as the strip, and Near alignment keeps the text at the control's left edge.
        /// The lock icon is drawn after the transform is restored, at (1, 1) of the control.
        /// </summary>
        public virtual void OnDrawYAxis(Graphics canvas, Rectangle bounds)
        {
            _yAxis.Height = bounds.Height;
            _yAxis.DrawAxis(canvas, bounds, 1.0, true, "");
            if (ShowYAxis)
            {
                Rectangle rectangle = ViewBounds;
                Rectangle newbounds = new Rectangle(0, 0, rectangle.Height, bounds.Width);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Near;
                string label = CreateLabel(_yAxisLabel, _yAxisUnit, YAxis.Magnitude);
                Matrix trans = canvas.Transform;
                canvas.TranslateTransform(0, rectangle.Bottom);
                canvas.RotateTransform(270);
                canvas.TextRenderingHint = TextRenderingHint.AntiAlias;
                canvas.DrawString(label, YAxis.MajorFont, Brushes.Gray, newbounds, format);
                canvas.TextRenderingHint = TextRenderingHint.SystemDefault;
                canvas.Transform = trans;
                format.Dispose();

                if (_yAxis.LockAxis)
                    canvas.DrawImage(_image, newbounds.Left + 1, newbounds.Top + 1, 10, 10);
            }
        }

        /// <summary>
        /// Draws light vertical lines at each x major tick and horizontal lines at each y major
        /// tick. Each loop starts from the value CalculateFirstMajor returns for Low and adds
        /// MajorStep while the value is below High, so the loops end only if MajorStep is positive.
        /// Axis pixels are relative to the plot, which is why bounds.X and bounds.Y are added.
        /// </summary>
        public virtual void OnDrawGrid(Graphics canvas, Rectangle bounds)
        {
            var low = _xAxis.Low;
            var high = _xAxis.High;
            low = _xAxis.CalculateFirstMajor(low);

            Pen pen = new Pen(Color.WhiteSmoke);
            while (low < high)
            {
                var pixel = _xAxis.ValueToPixel(low) + bounds.X;
                canvas.DrawLine(pen,
                                new PointF(pixel, bounds.Y),
                                new PointF(pixel, bounds.Bottom));
                low += _xAxis.MajorStep;
            }

            low = _yAxis.CalculateFirstMajor(_yAxis.Low);
            high = _yAxis.High;
            while (low < high)
            {
                var pixel = _yAxis.ValueToPixel(low) + bounds.Y;
                canvas.DrawLine(pen,
                                new PointF(bounds.X, pixel),
                                new PointF(bounds.Right, pixel));
                low += _yAxis.MajorStep;
            }
            pen.Dispose();
        }

        /// <summary>
        /// Unlike the x title, the magnitude text is always added, whatever MagnitudeToString
        /// returns for it. For a magnitude text k, unit Hz and label Rate the result is Rate [kHz];
        /// with no label it is kHz.
        /// </summary>
        private string CreateLabel(string label, string unit, Magnitude magnitude)
        {
            string mag = (AxisUtils.MagnitudeToString(magnitude) + unit).Trim();
         
            string output = label;
            if (string.IsNullOrEmpty(output))
                output = mag;
            else if (!string.IsNullOrEmpty(mag))
                output += " [" + mag + "]";

            return output;
        }

        /// <summary>
        /// Renders the whole control at its current size through DrawToBitmap, which runs the same
        /// painting code, then puts the image on the clipboard. Clipboard calls need an STA thread.
        /// </summary>
        public void CopyToClipboard()
        {
            Bitmap bitmap = new Bitmap(Width,Height);
            DrawToBitmap(bitmap,ClientRectangle);
            Clipboard.SetImage(bitmap);
            bitmap.Dispose();
        }


        /// <summary>
        /// Double-clicking an axis strip opens that axis's edit dialog at the pointer, whether or
        /// not the axis is locked. Only OK raises AxisChanged and repaints.
        /// </summary>
        private void GraphBase_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (XAxisBounds.Contains(e.Location))
            {
                using (EditValueAxisDialog dlg = new EditValueAxisDialog(_xAxis, _xAxisUnit))
                {
                    dlg.Location = Cursor.Position;
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        if (AxisChanged != null)
                            AxisChanged(this, EventArgs.Empty);
                        Invalidate();
                    }
                }
            }
            else if (YAxisBounds.Contains(e.Location))
            {
                using (EditValueAxisDialog dlg = new EditValueAxisDialog(_yAxis, _yAxisUnit))
                {
                    dlg.Location = Cursor.Position;
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        if (AxisChanged != null)
                            AxisChanged(this, EventArgs.Empty);
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no handler is attached; with several handlers, the delegate returns
        /// the last handler's array.
        /// </summary>
        protected double[] GetYSamples()
        {
            return AcquireYSamples?.Invoke();
        }

        protected double[] GetXSamples()
        {
            return AcquireXSamples?.Invoke();
        }

        /// <summary>
        /// Besides applying resources, wires the double-click handler that OnMouseDown leaves
        /// double-clicks to.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GraphBase));
            SuspendLayout();
            // 
            // GraphBase
            // 
            DoubleBuffered = true;
            Name = "GraphBase";
            resources.ApplyResources(this, "$this");
            MouseDoubleClick += GraphBase_MouseDoubleClick;
            ResumeLayout(false);
        }
    }
}

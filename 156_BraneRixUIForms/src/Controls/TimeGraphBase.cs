using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Base class for charts along time (written here: it stood in no part). The twin of GraphBase
    /// with a TimeAxis as x axis: the y axis strip is at the left, the time ticks below, and
    /// subclasses draw the data inside ViewBounds. Subclasses call Initialize from their
    /// constructors and then set the time range on XAxis; RenderTo paints onto a report canvas.
    /// </summary>
    public abstract class TimeGraphBase : UserControl
    {
        private readonly ValueAxis _yAxis;
        protected TimeAxis _xAxis;

        private int _yAxisWidth = 25;
        private int _xAxisHeight = 17;
        private bool _showXAxis = true;
        private bool _initialized;

        protected TimeGraphBase()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            BackColor = Color.WhiteSmoke;
            _yAxis = CreateYAxis();
            _xAxis = new TimeAxis();
        }

        /// <summary>
        /// Makes the y axis; called from the constructor.
        /// </summary>
        protected virtual ValueAxis CreateYAxis()
        {
            var axis = new ValueAxis();
            // Default range 0..1 until a subclass sets its own.
            axis.SetLowHigh(0, 1);
            axis.MajorFont = new Font("Tahoma", 7, FontStyle.Regular);
            return axis;
        }

        /// <summary>
        /// Hooks the axes to repaint on change; safe to call more than once.
        /// </summary>
        public virtual void Initialize()
        {
            if (_initialized)
                return;
            _initialized = true;
            _yAxis.AxisChanged += OnAxisChanged;
            _xAxis.AxisTimeChanged += OnAxisChanged;
            _xAxis.AxisSpanChanged += OnAxisChanged;
            _xAxis.AxisMinMaxChanged += OnAxisChanged;
        }

        private void OnAxisChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        public TimeAxis XAxis
        {
            get { return _xAxis; }
        }

        public IValueAxis YAxis
        {
            get { return _yAxis; }
        }

        public string YAxisLabel { get; set; } = string.Empty;

        public string YAxisUnit { get; set; } = string.Empty;

        /// <summary>
        /// Whether the time ticks are drawn below the plot; the strip is kept either way so that
        /// stacked graphs line up.
        /// </summary>
        public bool ShowXAxis
        {
            get { return _showXAxis; }
            set { _showXAxis = value; Invalidate(); }
        }

        /// <summary>
        /// The text written at the top left of the plot; empty by default.
        /// </summary>
        protected virtual string ContentLabel
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The gap in pixels kept free at the plot's right edge (labels are trimmed by it).
        /// </summary>
        public new int Padding { get; set; } = 2;

        /// <summary>
        /// Width of the y axis strip at the left.
        /// </summary>
        public int YAxisWidth
        {
            get { return _yAxisWidth; }
            set { _yAxisWidth = value; Invalidate(); }
        }

        /// <summary>
        /// MarkersBarChart switches these off for report charts: the y axis strip (its
        /// width goes to the plot when off), the y label written bottom to top in that strip,
        /// the time and value grids and the plot's border.
        /// </summary>
        public bool ShowYAxis { get; set; } = true;

        public bool ShowYLabel { get; set; }

        /// <summary>
        /// Whether ContentLabel is written on the plot.
        /// </summary>
        public bool ShowContentLabel { get; set; } = true;

        /// <summary>
        /// The time strip below the plot and the value strip left of it.
        /// </summary>
        protected Rectangle XAxisBounds
        {
            get { return new Rectangle(ViewBounds.X, ViewBounds.Bottom, ViewBounds.Width, Height - ViewBounds.Bottom); }
        }

        protected Rectangle YAxisBounds
        {
            get { return new Rectangle(0, ViewBounds.Y, ViewBounds.X, ViewBounds.Height); }
        }

        /// <summary>
        /// Repaints the plot.
        /// </summary>
        protected void InvalidateDrawing()
        {
            Invalidate();
        }

        /// <summary>
        /// Puts the control's picture on the clipboard, as GraphBase does.
        /// </summary>
        public void CopyToClipboard()
        {
            using (Bitmap bitmap = new Bitmap(Width, Height))
            {
                DrawToBitmap(bitmap, ClientRectangle);
                Clipboard.SetImage(bitmap);
            }
        }

        public bool ShowTimeAxisGrid { get; set; } = true;

        public bool ShowValueAxisGrid { get; set; } = true;

        public bool DrawBorder { get; set; } = true;

        /// <summary>The periods of invalid signal, shaded under the content.</summary>
        public Lorvitor.ComponentModel.Periods InvalidPeriods { get; set; }

        protected Rectangle ViewBounds
        {
            // A 300x100 control gives X = 25, Y = 2, width 273 and height 100 - 17 - 2 = 81.
            get { int y = ShowYAxis ? _yAxisWidth : 0; return new Rectangle(y, 2, Math.Max(1, Width - y - Padding), Math.Max(1, Height - _xAxisHeight - 2)); }
        }

        protected abstract void OnDrawContent(Graphics canvas, Rectangle bounds);

        /// <summary>
        /// Paints the whole graph onto another canvas, e.g. a report page.
        /// </summary>
        public abstract void RenderTo(Graphics canvas);

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics canvas = e.Graphics;
            Rectangle viewBounds = ViewBounds;
            // The axis gets the plot width first, so pixel and time conversions follow the size.
            _xAxis.SetAxisWidth(viewBounds.Width, false);
            canvas.FillRectangle(Brushes.White, viewBounds);
            // TimeAxis.DrawTicks writes under its bounds, so the x axis gets a zero-height strip on
            // the plot's bottom edge.
            if (_showXAxis)
                OnDrawXAxis(canvas, new Rectangle(viewBounds.X, viewBounds.Bottom, viewBounds.Width, 0));
            if (ShowYAxis)
                OnDrawYAxis(canvas, new Rectangle(0, viewBounds.Y, viewBounds.X, viewBounds.Height));

            GraphicsState state = canvas.Save();
            canvas.SetClip(viewBounds);
            if (ShowTimeAxisGrid)
                _xAxis.DrawGrid(canvas, viewBounds, Color.WhiteSmoke);
            if (ShowValueAxisGrid)
                DrawValueAxisGrid(canvas, viewBounds, _yAxis, Color.WhiteSmoke);
            if (InvalidPeriods != null)
                foreach (var invalid in InvalidPeriods.ToArray())
                {
                    float from = _xAxis.DateToPixel(invalid.From) + viewBounds.X, to = _xAxis.DateToPixel(invalid.To) + viewBounds.X;
                    canvas.FillRectangle(Brushes.Gainsboro, from, viewBounds.Y, Math.Max(1, to - from), viewBounds.Height);
                }
            OnDrawContent(canvas, viewBounds);
            string label = ContentLabel;
            if (ShowContentLabel && !string.IsNullOrEmpty(label))
            {
                canvas.TextRenderingHint = TextRenderingHint.AntiAlias;
                canvas.DrawString(label, _yAxis.MajorFont, Brushes.Gray, viewBounds.X + 2, viewBounds.Y + 1);
            }
            canvas.Restore(state);
            if (DrawBorder)
                canvas.DrawRectangle(Pens.LightGray, viewBounds);
        }

        /// <summary>
        /// Time ticks under bounds (the plot's bottom edge), in the plot's width.
        /// </summary>
        public virtual void OnDrawXAxis(Graphics canvas, Rectangle bounds)
        {
            _xAxis.DrawTicks(canvas, bounds, _yAxis.MajorFont, BackColor, false, false);
        }

        public virtual void OnDrawYAxis(Graphics canvas, Rectangle bounds)
        {
            _yAxis.Height = bounds.Height;
            _yAxis.DrawAxis(canvas, bounds, 1.0, true, "");
            if (ShowYLabel)
            {
                // Rotated 270 degrees about the strip's bottom left, so the text runs upwards.
                GraphicsState state = canvas.Save();
                canvas.TranslateTransform(0, bounds.Bottom);
                canvas.RotateTransform(270);
                using (var format = new StringFormat { Alignment = StringAlignment.Center })
                    canvas.DrawString(CreateLabel(YAxisLabel, YAxisUnit, _yAxis.Magnitude), _yAxis.MajorFont, Brushes.Gray, new RectangleF(0, 0, bounds.Height, bounds.Width), format);
                canvas.Restore(state);
            }
        }

        /// <summary>
        /// Horizontal lines at the y axis majors, from CalculateFirstMajor up to High.
        /// </summary>
        protected virtual void DrawValueAxisGrid(Graphics canvas, Rectangle bounds, IValueAxis yAxis, Color majorGridColor)
        {
            if (!yAxis.IsValid || yAxis.MajorStep <= 0)
                return;
            using (Pen pen = new Pen(majorGridColor))
            {
                for (double v = yAxis.CalculateFirstMajor(yAxis.Low); v < yAxis.High; v += yAxis.MajorStep)
                {
                    float y = yAxis.ValueToPixel(v) + bounds.Y;
                    canvas.DrawLine(pen, bounds.X, y, bounds.Right, y);
                }
            }
        }

        /// <summary>
        /// As GraphBase's: ("Voltage", "V") gives "Voltage [V]"; an empty label gives the unit alone.
        /// </summary>
        protected string CreateLabel(string label, string unit, Magnitude magnitude)
        {
            string mag = (AxisUtils.MagnitudeToString(magnitude) + unit).Trim();
            string output = label;
            if (string.IsNullOrEmpty(output))
                output = mag;
            else if (!string.IsNullOrEmpty(mag))
                output += " [" + mag + "]";
            return output;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _yAxis.AxisChanged -= OnAxisChanged;
                _xAxis.AxisTimeChanged -= OnAxisChanged;
                _xAxis.AxisSpanChanged -= OnAxisChanged;
                _xAxis.AxisMinMaxChanged -= OnAxisChanged;
                _xAxis.Dispose();
                _yAxis.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

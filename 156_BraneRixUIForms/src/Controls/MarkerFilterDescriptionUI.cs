/*
 * Draws a small fixed diagram: a caption label in the left quarter, three rounded marker bars
 * across the rest, red dashed lines from the two outer bars, and an arrowed Interval caption
 * between them. Setting Relation marks some bars invalid, which fades their colours, and repaints
 * the control. Resizing recomputes the bar shapes and the label width. Painting uses the shapes
 * from the last resize and the validity from the last Relation change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using BraneRix.UI.Core;
using static Lorvitor.ComponentModel.Period;

namespace BraneRix.UI.Forms.Controls
{
    [DesignTimeVisible(false)]
    public class MarkerFilterDescriptionUI : UserControl
    {
        /// <summary>
        /// One marker bar: its rounded shape and whether it is drawn in full colour.
        /// </summary>
        private class MarkerDescription
        {
            private Color _lineColor;
            private Color _backColor;
            private bool _isValid;
            private RoundedRectangle _roundedRect;

            public MarkerDescription()
            {
                _isValid = true;
                _lineColor = Color.DarkBlue;
                _backColor = Color.FromArgb(100, Color.Blue);
            }

            /// <summary>
            /// Color.FromArgb(alpha, color) replaces only the alpha. An invalid bar keeps its hue
            /// with alpha 50 for the outline and 30 for the fill, against 255 and 100 when valid.
            /// </summary>
            public Color LineColor
            {
                get
                {
                    if (_isValid)
                        return _lineColor;
                    return Color.FromArgb(50, _lineColor);
                }
            }

            public Color BackColor
            {
                get
                {
                    if (_isValid)
                        return _backColor;
                    return Color.FromArgb(30, _backColor);
                }
            }

            public bool IsValid
            {
                get { return _isValid; }
                set { _isValid = value; }
            }

            public RoundedRectangle Path
            {
                get { return _roundedRect; }
                set { _roundedRect = value; }
            }

            public Rectangle Rectangle
            {
                get { return _roundedRect.Rectangle; }
            }

            /// <summary>
            /// Horizontal centre of the bar, 3 pixels above its top; EndPoint is 20 pixels below
            /// its bottom. Integer division rounds the centre down: left 100 and right 174 give
            /// 137.
            /// </summary>
            public Point StartPoint
            {
                get { return new Point((_roundedRect.Rectangle.Left + _roundedRect.Rectangle.Right) / 2, _roundedRect.Rectangle.Top - 3); }
            }

            public Point EndPoint
            {
                get { return new Point((_roundedRect.Rectangle.Left + _roundedRect.Rectangle.Right) / 2, _roundedRect.Rectangle.Bottom + 20); }
            }
        }

        /// <summary>
        /// Starts at the enum's default value. Because the setter acts only on a change, all three
        /// bars stay valid until Relation is first set to a different value.
        /// </summary>
        private Relation _relation;
        /// <summary>
        /// Always holds three bars, left, middle and right by index, as UpdateMarkerBounds places
        /// them; painting uses indexes 0 and 2 for the outer lines.
        /// </summary>
        private System.Collections.Generic.List<MarkerDescription> _markers;
        private IContainer components;
        private Label _markerLabel;

        public MarkerFilterDescriptionUI()
        {
            _markers = new System.Collections.Generic.List<MarkerDescription>();
            _markers.Add(new MarkerDescription());
            _markers.Add(new MarkerDescription());
            _markers.Add(new MarkerDescription());

            InitializeComponent();
        }

        public string Label
        {
            get { return _markerLabel.Text; }
            set { _markerLabel.Text = value; }
        }

        /// <summary>
        /// Recomputes validity and repaints only when the value actually changes.
        /// </summary>
        public Relation Relation
        {
            get { return _relation; }
            set
            {
                if (value != _relation)
                {
                    _relation = value;
                    UpdateMarkers();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Sets each bar's validity from the relation. For example, END_BEFORE_START leaves only
        /// the middle bar valid, and any value not listed keeps all three valid.
        /// </summary>
        private void UpdateMarkers()
        {
            switch (_relation)
            {
                case Relation.END_IN_START:
                    _markers[0].IsValid = false;
                    _markers[1].IsValid = true;
                    _markers[2].IsValid = true;
                    break;
                case Relation.START_IN_END:
                    _markers[0].IsValid = true;
                    _markers[1].IsValid = true;
                    _markers[2].IsValid = false;
                    break;
                case Relation.END_BEFORE_START:
                    _markers[0].IsValid = false;
                    _markers[1].IsValid = true;
                    _markers[2].IsValid = false;
                    break;
                case Relation.START_AFTER_END:
                    _markers[0].IsValid = true;
                    _markers[1].IsValid = false;
                    _markers[2].IsValid = true;
                    break;
                default:
                    _markers[0].IsValid = true;
                    _markers[1].IsValid = true;
                    _markers[2].IsValid = true;
                    break;
            }
        }

        /// <summary>
        /// Fills and outlines every bar in its current colours with anti-aliasing, then draws the
        /// dashed lines and arrows, and restores the previous smoothing mode.
        /// </summary>
        private void MarkerFilterDescriptionUI_Paint(object sender, PaintEventArgs e)
        {
            SmoothingMode oldSmoothing = e.Graphics.SmoothingMode;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (MarkerDescription description in _markers)
            {
                using (GraphicsPath path = description.Path.ToGraphicsPath())
                {
                    using (Brush backBrush = new SolidBrush(description.BackColor))
                    {
                        e.Graphics.FillPath(backBrush, path);
                    }
                    using (Pen outlinePen = new Pen(description.LineColor, 1))
                    {
                        e.Graphics.DrawPath(outlinePen, path);
                    }
                }
            }

            using (Pen measurePen = new Pen(Color.Red))
            {
                measurePen.DashStyle = DashStyle.Dash;
                e.Graphics.DrawLine(measurePen, _markers[0].StartPoint, _markers[0].EndPoint);
                e.Graphics.DrawLine(measurePen, _markers[2].StartPoint, _markers[2].EndPoint);
            }

            // ArrowAnchor is the start cap and each line starts at its outer end, so the two 40
            // pixel arrows point outward toward the dashed lines. With the outer EndPoints at x
            // 137 and 362, the arrows span 139 to 179 and 360 to 320. The caption box then runs
            // from 179 to 320 and is 20 pixels high, centred on the line.
            using (Pen intervalPen = new Pen(Color.DarkBlue))
            {
                intervalPen.StartCap = LineCap.ArrowAnchor;
                Point pt1 = _markers[0].EndPoint;
                Point pt2 = _markers[2].EndPoint;
                pt1.Offset(2, 0);
                pt2.Offset(-2, 0);

                Point startPt = pt1;
                Point endPt = pt2;
                startPt.Offset(40, 0);
                endPt.Offset(-40, 0);

                e.Graphics.DrawLine(intervalPen, pt1, startPt);
                e.Graphics.DrawLine(intervalPen, pt2, endPt);

                Rectangle lblRect = new Rectangle(startPt.X, startPt.Y - 10, endPt.X - startPt.X, 20);
                using (StringFormat format = new StringFormat())
                {
                    using (Brush foreBrush = new SolidBrush(Color.DarkBlue))
                    {
                        using (Font font = new Font("Tahoma", 8))
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            e.Graphics.DrawString(Strings.Interval, font, foreBrush, lblRect, format);
                        }
                    }
                }
            }
            e.Graphics.SmoothingMode = oldSmoothing;
        }

        private void MarkerFilterDescriptionUI_Resize(object sender, EventArgs e)
        {
            UpdateMarkerBounds();
        }

        /// <summary>
        /// Gives the label a quarter of the width and splits the rest among the bars. With Width
        /// 400, the label area is 100, the strip is 300 and each bar is 75 wide, 74 of it drawn.
        /// The bars start at 100, 213 and 325, each 10 high at y 7, and the label is 95 wide.
        /// </summary>
        private void UpdateMarkerBounds()
        {
            try
            {
                int labelWidth = (int)(0.25 * Bounds.Width);
                int stripWidth = Bounds.Width - labelWidth;
                int markerWidth = (int)(0.25 * stripWidth);
                int stripCenter = stripWidth / 2;
                int centerTop = 7;

                _markers[0].Path = new RoundedRectangle(new Rectangle(labelWidth, centerTop, markerWidth - 1, 10), 0.3);
                _markers[1].Path = new RoundedRectangle(new Rectangle(labelWidth + stripCenter - markerWidth / 2, centerTop, markerWidth - 1, 10), 0.3);
                _markers[2].Path = new RoundedRectangle(new Rectangle(labelWidth + stripWidth - markerWidth, centerTop, markerWidth - 1, 10), 0.3);

                _markerLabel.Width = labelWidth - 5;
                _markerLabel.Top = 0;
            }
            catch 
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires Paint and Resize, through which the diagram is drawn and laid out.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MarkerFilterDescriptionUI));
            _markerLabel = new Label();
            SuspendLayout();
            resources.ApplyResources(_markerLabel, "_markerLabel");
            _markerLabel.Name = "_markerLabel";
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_markerLabel);
            Name = "MarkerFilterDescriptionUI";
            Paint += MarkerFilterDescriptionUI_Paint;
            Resize += MarkerFilterDescriptionUI_Resize;
            ResumeLayout(false);
        }
    }
}

/*
 * Draws a headbox image scaled to fit the control and overlays one colored marker per channel for
 * its impedance status, and it reports clicks on those markers. Seventeen channel positions are
 * fixed in image pixel coordinates: channels 1 to 13 are single circles, and 14 to 17 are a circle
 * joined to a rectangle. OnPaintBackground chooses the image (the connector image while connector
 * state is on) and computes the scale and centering offsets. OnPaint and HitTest then use these
 * through TranslatePosition, so positions match only after a background paint. In connector state,
 * channels 1 to 10 are hidden and ignore clicks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using BraneRix.Devices.AlsaVia.Properties;

namespace BraneRix.Devices.AlsaVia.A1
{
    public class LorvitorPSGHeadboxControl : UserControl
    {
        /// <summary>
        /// OnPaint skips NotUsed markers and fills OK green, Failed orange and Unknown dark gray.
        /// </summary>
        public enum ImpedanceStatus
        {
            NotUsed = 0,
            Unknown,
            OK,
            Failed
        }

        /// <summary>
        /// Holds one or two image-space points per channel; each new instance starts as NotUsed,
        /// unselected and bipolar.
        /// </summary>
        private class StatusLocation
        {
            public StatusLocation(int channelindex, int x, int y)
            {
                Initialize(channelindex, new[] { new Point(x, y) });
            }

            public StatusLocation(int channelindex, int x1, int y1, int x2, int y2)
            {
                Initialize(channelindex, new[] { new Point(x1, y1), new Point(x2, y2) });
            }

            private void Initialize(int channelIndex, Point[] points)
            {
                Points = points;
                ChannelIndex = channelIndex;
                Status = ImpedanceStatus.NotUsed;
                Selected = false;
                IsBipolar = true;
            }

            public Point[] Points { get; private set; }

            public int ChannelIndex { get; set; }

            public ImpedanceStatus Status { get; set; }

            public bool Selected { get; set; }

            public bool IsBipolar { get; set; }
        }

        /// <summary>
        /// Carries the clicked channel's index, selection and status, plus the click point in
        /// control coordinates.
        /// </summary>
        public class AmpConnectorEventArgs : EventArgs
        {
            public AmpConnectorEventArgs(int channelindex, bool selected, ImpedanceStatus status, Point location)
            {
                ChannelIndex = channelindex;
                Location = location;
                Selected = selected;
                Status = status;
            }

            public int ChannelIndex { get; private set; }

            public Point Location { get; private set; }

            public bool Selected { get; private set; }

            public ImpedanceStatus Status { get; private set; }
        }

        public event EventHandler<AmpConnectorEventArgs> ConnectorClicked;

        private readonly Image _background;
        private readonly Image _backgroundConnector;

        private bool _useConnector;
        /// <summary>
        /// Scale and offsets are recomputed on every background paint; until the first one they
        /// stay 1.0, 0 and 0.
        /// </summary>
        private double _aspect = 1.0;
        private int _xOffset;
        private int _yOffset;
        /// <summary>
        /// Diameter in image pixels, used both for single-point markers and for the square click
        /// target.
        /// </summary>
        private const int ConnectorWidth = 28;

        private IContainer components;

        /// <summary>
        /// Keyed by channel index, which matches each StatusLocation.ChannelIndex.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, StatusLocation> _locations = new System.Collections.Generic.Dictionary<int, StatusLocation>();

        public LorvitorPSGHeadboxControl()
        {
            InitializeComponent();

            // Odd channels sit at x 130 and even channels at x 94, moving up the image about 21
            // pixels per channel.
            _locations.Add(1, new StatusLocation(1, 130, 360));
            _locations.Add(2, new StatusLocation(2, 94, 339));
            _locations.Add(3, new StatusLocation(3, 130, 317));
            _locations.Add(4, new StatusLocation(4, 94, 296));
            _locations.Add(5, new StatusLocation(5, 130, 275));
            _locations.Add(6, new StatusLocation(6, 94, 253));
            _locations.Add(7, new StatusLocation(7, 130, 231));
            _locations.Add(8, new StatusLocation(8, 94, 210));
            _locations.Add(9, new StatusLocation(9, 130, 189));
            _locations.Add(10, new StatusLocation(10, 94, 167));
            _locations.Add(11, new StatusLocation(11, 130, 145));
            _locations.Add(12, new StatusLocation(12, 94, 124));
            _locations.Add(13, new StatusLocation(13, 130, 103));
            // The first point places the circle and the second the rectangle below it, 20 pixels
            // apart.
            _locations.Add(14, new StatusLocation(14, 61, 282, 61, 302));
            _locations.Add(15, new StatusLocation(15, 61, 222, 61, 242));
            _locations.Add(16, new StatusLocation(16, 61, 162, 61, 182));
            _locations.Add(17, new StatusLocation(17, 61, 102, 61, 122));

            _background = Resources.Lorvitor_PSG_Side;
            _backgroundConnector = Resources.Lorvitor_PSG_Side_Connector;
        }

        /// <summary>
        /// Turning the connector on resets channels 1 to 10 to NotUsed so they disappear; turning
        /// it off does not restore their previous statuses.
        /// </summary>
        public void SetConnectorState(bool onOff)
        {
            _useConnector = onOff;

            if (onOff)
            {
                for (int i = 1; i < 11; i++)
                    _locations[i].Status = ImpedanceStatus.NotUsed;
            }

            Invalidate();
        }

        /// <summary>
        /// An index outside 1 to 17 is ignored without an error.
        /// </summary>
        public void SetChannelStatus(int channelIndex, ImpedanceStatus status)
        {
            if (_locations.ContainsKey(channelIndex))
            {
                _locations[channelIndex].Status = status;
                Invalidate();
            }
        }

        public void SetSelected(int channelIndex, bool selected)
        {
            if (_locations.ContainsKey(channelIndex))
            {
                _locations[channelIndex].Selected = selected;
                Invalidate();
            }
        }

        /// <summary>
        /// No Invalidate is called here, so the reset shows at the next repaint.
        /// </summary>
        public void ResetChannels()
        {
            foreach (StatusLocation loc in _locations.Values)
                loc.Status = ImpedanceStatus.NotUsed;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            StatusLocation loc = HitTest(e.Location);

            if (loc != null)
            {
                // In connector mode a hit on channels 1 to 10 raises no event.
                if (_useConnector && (loc.ChannelIndex < 11))
                    return;

                if (ConnectorClicked != null)
                    ConnectorClicked(this, new AmpConnectorEventArgs(loc.ChannelIndex, loc.Selected, loc.Status, e.Location));
            }
        }

        /// <summary>
        /// Tests a square of ConnectorWidth times the scale, centered on each translated point, and
        /// returns the first match in dictionary order. For example, with scale 0.5 and offsets
        /// (10, 20), point (130, 360) maps to (75, 200), and the hit square is (68, 193, 14, 14).
        /// </summary>
        private StatusLocation HitTest(Point point)
        {
            foreach (var statusLoc in _locations.Values)
                foreach (Point p in statusLoc.Points)
                {
                    Point translate = TranslatePosition(p, 0);
                    int width = (int)(ConnectorWidth * _aspect);
                    int height = (int)(ConnectorWidth * _aspect);
                    Rectangle rect = new Rectangle(translate.X - (width / 2), translate.Y - (height / 2), width, height);

                    if (rect.Contains(point))
                        return statusLoc;
                }

            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            SmoothingMode lastMode = e.Graphics.SmoothingMode;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            foreach (var statusLoc in _locations.Values)
            {
                if ((statusLoc.Status == ImpedanceStatus.NotUsed) || (statusLoc.Points.Length == 0))
                    continue;

                // Two-point channels use a smaller 24 pixel circle.
                int width = ConnectorWidth;

                if (statusLoc.Points.Length > 1)
                    width = 24;

                GraphicsPath path = new GraphicsPath();
                path.StartFigure();
                // The point is shifted back by half the width before scaling, so it becomes the
                // circle's center. At scale 1, width 28 and point (130, 360) give top-left (116,
                // 346).
                Point translate = TranslatePosition(statusLoc.Points[0], width);
                path.AddEllipse(new Rectangle(translate.X, translate.Y, (int)(width * _aspect), (int)(width * _aspect)));

                if (statusLoc.Points.Length > 1)
                {
                    // The rectangle is 6 pixels narrower and starts half a circle width above the
                    // second point. For channel 14 at scale 1 it spans (52, 281) to (70, 311),
                    // overlapping the circle at y 270 to 294.
                    int w = width - 6;
                    Point t = TranslatePosition(statusLoc.Points[1], w);
                    path.AddRectangle(new Rectangle(t.X, t.Y - (width / 2), (int)(w * _aspect), (int)((w + width / 2) * _aspect)));
                }

                // Winding fill makes the overlapping circle and rectangle fill and outline as one
                // shape.
                path.Flatten();
                path.FillMode = FillMode.Winding;
                path.CloseFigure();

                Brush b = Brushes.White;

                if (statusLoc.Status == ImpedanceStatus.Failed)
                    b = Brushes.Orange;
                else if (statusLoc.Status == ImpedanceStatus.OK)
                    b = Brushes.Green;
                else if (statusLoc.Status == ImpedanceStatus.Unknown)
                    b = Brushes.DarkGray;

                e.Graphics.FillPath(b, path);

                // A selected marker gets a 2 pixel blue outline whose pen is disposed here;
                // Pens.Black is a shared system pen and is not disposed.
                if (statusLoc.Selected)
                {
                    using (Pen bluePen = new Pen(Color.Blue, 2))
                        e.Graphics.DrawPath(bluePen, path);
                }
                else
                    e.Graphics.DrawPath(Pens.Black, path);

                // Each marker builds a new GraphicsPath, which is released at the end of its loop
                // pass.
                path.Dispose();
            }

            e.Graphics.SmoothingMode = lastMode;
        }

        private Point TranslatePosition(Point p, int width)
        {
            return new Point(_xOffset + (int)((p.X - (width) / 2) * _aspect), _yOffset + (int)((p.Y - (width) / 2) * _aspect));
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            Image bg = _useConnector ? _backgroundConnector : _background;
            // Taking the smaller ratio keeps the image's proportions. For example, a 400x300
            // control with a 200x300 image gives scale 1, size 200x300 and offsets (100, 0).
            _aspect = Math.Min((double)Width / (double)bg.Width, (double)Height / (double)bg.Height);

            int w = (int)(bg.Width * _aspect);
            int h = (int)(bg.Height * _aspect);
            _xOffset = (Width - w) / 2;
            _yOffset = (Height - h) / 2;
            e.Graphics.DrawImage(bg, new Rectangle(_xOffset, _yOffset, w, h));
        }

        /// <summary>
        /// Like ResetChannels, this does not repaint.
        /// </summary>
        internal void DeselectAll()
        {
            foreach (StatusLocation loc in _locations.Values)
                loc.Selected = false;
        }

        /// <summary>
        /// Stores the flag and repaints.
        /// </summary>
        internal void SetBipolarState(int channelIndex, bool isBipolar)
        {
            if (_locations.ContainsKey(channelIndex))
            {
                _locations[channelIndex].IsBipolar = isBipolar;
                Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// DoubleBuffered reduces flicker when markers are repainted over the background image.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LorvitorPSGHeadboxControl));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            DoubleBuffered = true;
            Name = "LorvitorPSGHeadboxControl";
            ResumeLayout(false);
        }
    }
}

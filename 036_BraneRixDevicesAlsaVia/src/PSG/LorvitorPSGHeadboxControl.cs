/*
 * Draws the headbox side image scaled to fit the control and overlays a marker for each channel
 * from 1 to 17. Each marker is coloured by impedance status and outlined in blue when selected.
 * Channel positions are fixed in background-image pixels. OnPaintBackground computes the scale
 * (_aspect) and centring offsets, and TranslatePosition uses them to map image points to control
 * points for both OnPaint and HitTest, so painting sets the geometry that clicks rely on. Channels
 * 1–13 are single points drawn as circles, and channels 14–17 have two points drawn as a circle
 * joined to a rectangle. Connector mode switches the background, hides channels 1–10 and ignores
 * clicks on them. Most setters repaint the control, but ResetChannels and DeselectAll only change
 * state.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System;
using BraneRix.Devices.AlsaVia.Properties;

namespace BraneRix.Devices.AlsaVia.PSG
{
	/// <summary>
	/// User interface for displaying the impedance check graph and selecting channel(s)
	/// </summary>
    public class LorvitorPSGHeadboxControl : UserControl
    {
        // Summary:
        //     Specifies the status of the impedance check
        public enum ImpedanceStatus
        {
            //
            // Summary:
            //     Not used for the current configuration
            NotUsed = 0,
            //
            // Summary:
            //     The information is unknown
            Unknown = 1,
            //
            // Summary:
            //     The state of the channel is Ok
            OK = 2,
            //
            // Summary:
            //     The state of the channel has failed
            Failed = 3
        }

        /// <summary>
        /// Per-channel state; Points are in unscaled background-image pixels, one point for a round
        /// marker or two for an elongated one.
        /// </summary>
        private class StatusLocation
        {
            public StatusLocation(Int32 channelindex, Int32 x, Int32 y)
            {
                Initialize(channelindex, new Point[] { new Point(x, y) });
            }

            public StatusLocation(Int32 channelindex, Int32 x1, Int32 y1, Int32 x2, Int32 y2)
            {
                Initialize(channelindex, new Point[] { new Point(x1, y1), new Point(x2, y2) });
            }

            private void Initialize(Int32 channelIndex, Point[] points)
            {
                Points = points;
                ChannelIndex = channelIndex;
                // A new location starts as NotUsed, so OnPaint draws nothing for it until a status
                // is set.
                Status = ImpedanceStatus.NotUsed;
                Selected = false;
                IsBipolar = true;
            }

            public Point[] Points
            {
                get;
                private set;
            }

            public Int32 ChannelIndex
            {
                get;
                set;
            }

            public ImpedanceStatus Status
            {
                get;
                set;
            }

            public Boolean Selected
            {
                get;
                set;
            }

            public Boolean IsBipolar
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Carries the clicked channel's index, its selection and status at the time of the click,
        /// and the click point in control coordinates.
        /// </summary>
        public class AmpConnectorEventArgs : EventArgs
        {
            public AmpConnectorEventArgs(Int32 channelindex, Boolean selected, ImpedanceStatus status, Point location)
            {
                ChannelIndex = channelindex;
                Location = location;
                Selected = selected;
                Status = status;
            }

            public Int32 ChannelIndex
            {
                get;
                private set;
            }

            public Point Location
            {
                get;
                private set;
            }

            public Boolean Selected
            {
                get;
                private set;
            }

            public ImpedanceStatus Status
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// Marker diameter and hit-box side in image pixels, multiplied by _aspect before use.
        /// </summary>
        private const Int32 _connectorWidth = 28;
        private const Int32 _selectionWidth = 30;
        /// <summary>
        /// Image-to-control scale; it stays 1.0 until the first background paint sets it.
        /// </summary>
        private Double _aspect = 1.0d;

        private Image _background;
        private Image _backgroundConnector;
        private Boolean _useConnector;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Keyed by channel index; SetChannelStatus, SetSelected and SetBipolarState ignore keys
        /// that are not present.
        /// </summary>
        private Dictionary<Int32, StatusLocation> _locations = new Dictionary<Int32, StatusLocation>();
        
        /// <summary>
        /// Display the status of the dalbevik amp headbox 
        /// </summary>
        public LorvitorPSGHeadboxControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Image-pixel positions: odd channels sit at x 130 and even channels at x 94, stepping
            // up about 21 px each.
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
            // Two points 20 px apart vertically give these channels an elongated marker.
            _locations.Add(14, new StatusLocation(14, 61, 282, 61, 302));
            _locations.Add(15, new StatusLocation(15, 61, 222, 61, 242));
            _locations.Add(16, new StatusLocation(16, 61, 162, 61, 182));
            _locations.Add(17, new StatusLocation(17, 61, 102, 61, 122));

            _background = Resources.Lorvitor_PSG_Side;
            _backgroundConnector = Resources.Lorvitor_PSG_Side_Connector;
        }

        /// <summary>
        /// Fires when someone has clicked the connector
        /// </summary>
        public event EventHandler<AmpConnectorEventArgs> ConnectorClicked;

        /// <summary>
        /// Fires when the connector selections change
        /// </summary>
        public event EventHandler<AmpConnectorEventArgs> ConnectorSelectionChanged; 
        
        /// <summary>
        /// Turning connector mode on sets channels 1–10 to NotUsed, which hides them. Turning it
        /// off only swaps the background back; those channels stay hidden until their status is set
        /// again.
        /// </summary>
        public void SetConnectorState(Boolean onOff)
        {
            _useConnector = onOff;

            if (onOff)
            {
                for (Int32 i = 1; i < 11; i++)
                {
                    _locations[i].Status = ImpedanceStatus.NotUsed;
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Unknown channel indexes are ignored without error.
        /// </summary>
        public void SetChannelStatus(Int32 channelIndex, ImpedanceStatus status)
        {
            if (_locations.ContainsKey(channelIndex))
            {
                _locations[channelIndex].Status = status;
                Invalidate();
            }
        }

        public void SetSelected(Int32 channelIndex, Boolean selected)
        {
            if (_locations.ContainsKey(channelIndex))
            {
                _locations[channelIndex].Selected = selected;
                Invalidate();
            }
        }

        /// <summary>
        /// No Invalidate here, so the cleared markers disappear only at the next repaint.
        /// </summary>
        public void ResetChannels()
        {
            foreach (var item in _locations.Values)
            {
                item.Status = ImpedanceStatus.NotUsed;
            }
        }

        /// <see cref="Control.OnMouseClick"/>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            var location = HitTest(e.Location);
            if (location != null)
            {
                if (_useConnector)
                {
                    // In connector mode, clicks on channels 1–10 raise no event.
                    if (location.ChannelIndex < 11)
                        return;
                }

                // Clicking does not toggle Selected itself; a listener has to call SetSelected.
                if (ConnectorClicked != null)
                    ConnectorClicked(this, new AmpConnectorEventArgs(location.ChannelIndex, location.Selected, location.Status, e.Location));
            }
        }

        /// <summary>
        /// Returns the first channel whose square hit box, centred on any of its points, contains
        /// the click. For example, at aspect 0.5 with zero offsets, channel 1 at (130,360) maps to
        /// (65,180), giving a 14 px box covering x 58–71 and y 173–186. Hidden (NotUsed) channels
        /// are still tested.
        /// </summary>
        private StatusLocation HitTest(Point point)
        {
            // Check each location
            foreach (var item in _locations.Values)
            {
                foreach (var pt in item.Points)
                {
                    // A width of 0 maps the point itself, so the box is centred on it.
                    var offsetted = TranslatePosition(pt, 0);
                    var translated = (Int32)(_connectorWidth * _aspect);
                    var translated2 = (Int32)(_connectorWidth * _aspect);
                    var rectangle = new Rectangle(offsetted.X - translated / 2, offsetted.Y - translated2 / 2, translated, translated2);

                    if (rectangle.Contains(point))
                        return item;
                }
            }

            return null;
        }

        /// <see cref="Control.OnPaint"/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            var mode = e.Graphics.SmoothingMode;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            
            foreach (var item in _locations.Values)
            {
                // NotUsed channels are not drawn.
                if (item.Status == ImpedanceStatus.NotUsed)
                    continue;

                if (item.Points.Length == 0)
                    continue;

                var width = _connectorWidth;

                // Two-point markers use a narrower 24 px circle.
                if (item.Points.Length > 1)
                    width = 24;
                
                using (var path = new GraphicsPath())
                {
                    path.StartFigure();
                    // Passing the width shifts the point by half of it, so the ellipse's bounding
                    // box is centred on the point. For example, a 28 px circle at (130,360), at
                    // aspect 1 with zero offsets, starts at (116,346).
                    var pt = TranslatePosition(item.Points[0], width);
                    path.AddEllipse(new Rectangle(pt.X, pt.Y,(Int32) (width * _aspect), (Int32)(width * _aspect)));

                    if (item.Points.Length > 1)
                    {
                        // For width 24, halfWidth is 18. For channel 14 at aspect 1, the circle
                        // box is (49,270,24,24) and pt2 is (52,293), so the rectangle
                        // (52,281,18,30) joins the circle to the second point. The 12 px upward
                        // shift is applied after scaling.
                        var halfWidth = width - 6;
                        var pt2 = TranslatePosition(item.Points[1], halfWidth);
                        path.AddRectangle(new Rectangle(pt2.X, pt2.Y - width / 2, (Int32)(halfWidth * _aspect), (Int32)((halfWidth + width / 2) * _aspect)));
                    }

                    path.Flatten();
                    // Winding fill makes the overlapping circle and rectangle fill as one solid
                    // shape instead of leaving their overlap empty.
                    path.FillMode = FillMode.Winding;
                    path.CloseFigure();
                    
                    // Fill color
                    var brush = Brushes.White;            
                    // Failed is orange, OK is green and Unknown is dark gray.
                    if (item.Status == ImpedanceStatus.Failed)
                        brush = Brushes.Orange;
                    else if (item.Status == ImpedanceStatus.OK)
                        brush = Brushes.Green;
                    else if (item.Status == ImpedanceStatus.Unknown)
                        brush = Brushes.DarkGray;

                    // Fill the item
                    e.Graphics.FillPath(brush, path);

                    // Draw an outline around selection
                    if (item.Selected)
                    {
                        // The selection pen is created and disposed here, while the stock
                        // Pens.Black is shared and is not disposed.
                        using (var pen = new Pen(Color.Blue, 2))
                            e.Graphics.DrawPath(pen, path);

                    }
                    else
                        e.Graphics.DrawPath(Pens.Black, path);
                }
            }

            // Restores the caller's smoothing mode because the Graphics object is shared with
            // later painting.
            e.Graphics.SmoothingMode = mode;
        }

        /// <summary>
        /// Subtracts half the width in image pixels, scales the result by _aspect and adds the
        /// centring offset.
        /// </summary>
        private Point TranslatePosition(Point p, Int32 width)
        {
            var diffX = (p.X - width / 2);
            var diffY = (p.Y - width / 2);

            return new Point(_xOffset + (Int32)(diffX * _aspect), _yOffset + (Int32)(diffY * _aspect));
        }

        /// <summary>
        /// Offsets are set in OnPaintBackground and are 0 before the first paint.
        /// </summary>
        private Int32 _xOffset = 0;
        private Int32 _yOffset = 0;

        /// <see cref="Control.OnPaintBackground"/>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            var image = _useConnector ? _backgroundConnector : _background;
            
            // The smaller ratio fits the whole image while keeping its proportions. For example, a
            // 200×400 control and a 400×500 image give 0.5 and 0.8, so 0.5 is used. The image is
            // then drawn 200×250 with offsets 0 and 75.
            _aspect = Math.Min((Double)(Width) / (Double)image.Width, (Double)(Height) / (Double)(image.Height));
            var actualWidth = (Int32)(image.Width * _aspect);
            var actualHeight = (Int32)(image.Height * _aspect);
            _xOffset = (Width - actualWidth) / 2;
            _yOffset = (Height - actualHeight) / 2;

            e.Graphics.DrawImage(image, new Rectangle(_xOffset, _yOffset, actualWidth, actualHeight));
        }

        /// <summary>
        /// Clears every selection without Invalidate, so the outlines stay until the next repaint.
        /// </summary>
        internal void DeselectAll()
        {
            foreach (var item in _locations.Values)
                item.Selected = false;
        }

        /// <summary>
        /// Unknown channel indexes are ignored; a matching index also triggers a repaint.
        /// </summary>
        internal void SetBipolarState(Int32 channelIndex, Boolean isBipolar)
        {
            if (_locations.ContainsKey(channelIndex))
            {
                _locations[channelIndex].IsBipolar = isBipolar;
                Invalidate();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DoubleBuffered is set here, so each Invalidate redraws the background and markers
        /// off-screen before they are shown.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorPSGHeadboxControl));
            SuspendLayout();
            // 
            // LorvitorPSGHeadboxControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            DoubleBuffered = true;
            Name = "LorvitorPSGHeadboxControl";
            ResumeLayout(false);
        }
    }
}

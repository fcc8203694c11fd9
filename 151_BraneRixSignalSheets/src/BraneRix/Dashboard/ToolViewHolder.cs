/*
 * Frames a plugin's tool-view control inside a user control with a 14-pixel title strip, a close
 * glyph and a one-pixel border. The user can move it by the title and resize it from the right and
 * bottom edges. The inner control fills the area left by DockPadding, and its Text is mirrored
 * into the painted title. Once the holder is parented, every size or location change is written
 * back to the plugin's ParentBounds, which also supplies the starting size. A mouse press records
 * a start point and drag mode from HitTest and captures the mouse. Moves then go to
 * HandleHolderMouseDrag, and a release over the close glyph disposes the holder.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;

namespace BraneRix.Dashboard
{
    public class ToolViewHolder : UserControl, IComparable<ToolViewHolder>
    {
        /// <summary>
        /// HitTest returns ResizeE for the left edge, ResizeW for the right edge, Drag for the
        /// title strip and ResizeS for the bottom edge.
        /// </summary>
        public enum DragMode
        {
            Drag,
            ResizeE,
            ResizeW,
            ResizeS,
            ResizeSW,
            None
        }

        private Control _control;
        private bool _mouseInCloseButton;
        private bool _mouseInSettingsBounds;
        private bool _mouseInTitleBounds;
        private Rectangle _unDockedBounds;
        private IToolViewPlugin _plugin;
        private IWorkspace _workspace;

        //store mouse down point
        private Size _initialDragSize;
        /// <summary>
        /// Press point in client coordinates; resizing does not move the holder, so later client
        /// points can be compared with it directly.
        /// </summary>
        private Point _ptStart;
        private Point _ptInitialLocation;
        /// <summary>
        /// Client point of the press; during a title drag the holder is moved so that this point
        /// stays under the cursor.
        /// </summary>
        private Point _titleDelta;
        private DragMode _dragMode;

        private ToolViewHolder()
        {
        }

        public ToolViewHolder(IToolViewPlugin toolView, IWorkspace workspace, Control dockControl)
            : this()
        {
            DoubleBuffered = true;
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            _workspace = workspace;
            _plugin = toolView;

            toolView.VisibleChanged += OnToolViewVisibilityChanged;
            toolView.Closing += OnToolViewClosing;

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);

            _control = dockControl;

            // An empty ParentBounds size means no bounds are saved, so the docked control's size
            // is used. Parent is still null here, so OnSizeChanged leaves ParentBounds untouched
            // while this runs.
            Rectangle r = toolView.ParentBounds;
            if (r.Size == Size.Empty)
            {
                Size = dockControl.Size;
            }
            else
            {
                Size = toolView.ParentBounds.Size;
            }
            Text = _control.Text;
            this.Font = new System.Drawing.Font("Tahoma", 7f, FontStyle.Bold);

            _control.TextChanged += new EventHandler(_control_TextChanged);

            // A top padding of 14 reserves the title strip painted in OnPaint, and the 1- and
            // 2-pixel sides leave room for the border and the edge hit zones.
            DockPadding.All = 1;
            DockPadding.Top = 14;
            DockPadding.Right = 2;

            _control.Dock = DockStyle.Fill;
            Controls.Add(_control);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Until the holder is parented, size changes reach neither the base handler nor the
            // plugin, which keeps the constructor's sizing from touching ParentBounds.
            if (this.Parent != null)
            {
                base.OnSizeChanged(e);
                _plugin.ParentBounds = this.Bounds;
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Location is always written back, so the plugin tracks every move.
            _plugin.ParentBounds = this.Bounds;
        }

        public Point TitleDelta
        {
            get { return _titleDelta; }
        }

        public Size DockedSize
        {
            get
            {
                // Size of the inner control, which is the holder size minus DockPadding.
                return _control.Size;
            }
        }

        private void OnToolViewVisibilityChanged(object sender, EventArgs e)
        {
        }

        private void OnToolViewClosing(object sender, EventArgs e)
        {
        }

        private void _control_TextChanged(object sender, EventArgs e)
        {
            // Keeps the painted title in step with the hosted control's Text; the Title setter
            // repaints.
            Title = _control.Text;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            _workspace.ToolViews.RemoveView(_plugin, true);
        }

        

        public Control Control
        {
            get { return _control; }
        }

        public string Title
        {
            get { return this.Text; }
            set
            {
                this.Text = value;
                // The title is drawn in OnPaint rather than by a child control, so a repaint is
                // needed to show the new text.
                Invalidate();
            }
        }

        private bool CanResize(Point p)
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SetClip(e.ClipRectangle);
            // The title strip is 14 pixels high, matching DockPadding.Top, and stops 2 pixels
            // short of the right edge.
            Rectangle titleBarRect = new Rectangle(0, 0, Width - 2, 14);

            if (_mouseInTitleBounds)
            {
                using (SolidBrush b = new SolidBrush(
                    Color.FromArgb(20, Color.CornflowerBlue)))
                {
                }
            }

            Color penColor = Color.LightGray;

            using (Pen p = new Pen(penColor))
            {
                // Draws the separator along the last row of the title strip, at y 13.
                e.Graphics.DrawLine(p, 0, titleBarRect.Bottom - 1, titleBarRect.Width, titleBarRect.Bottom - 1);
            }

            Rectangle r = titleBarRect;
            r.Height = (r.Height) / 2;

            // A holder with no width or no title height returns here, before the title, close
            // glyph and border are drawn.
            if (r.Width == 0 || r.Height == 0)
                return;

            LinearGradientBrush br = new LinearGradientBrush(r,
                Color.Transparent, Color.FromArgb(120, Color.White),
                90f);
            br.SetSigmaBellShape(.37f);

            // Indents the title 3 pixels from the left edge.
            titleBarRect.X += 3;
            DrawTitle(e.Graphics, this.Text, titleBarRect, Color.Black);

            DrawCloseButton(e.Graphics,
                this.CloseButtonBounds, System.Drawing.Pens.Black);

                {
                    Rectangle rect = this.ClientRectangle;
                    // DrawRectangle covers width+1 by height+1 pixels, so shrinking by one keeps
                    // the right and bottom border lines inside the client area.
                    rect.Width -= 1;
                    rect.Height -= 1;
                    using (Pen p = new Pen(penColor))
                    {
                        e.Graphics.DrawRectangle(p, rect);
                    }
                    base.OnPaint(e);
                }
        }

        private Rectangle CloseButtonBounds
        {
            get
            {
                // A 10 by 10 square 5 pixels in from the right and 2 down, inside the 14-pixel
                // strip; at width 300 it spans x 285 to 295.
                return new Rectangle(Width - 15, 2, 10, 10);
            }
        }

        private Rectangle SettingsButtonBounds
        {
            get
            {
                Rectangle rect = this.CloseButtonBounds;
                // Sits just left of the close glyph with a 2-pixel gap, so at width 300 it starts
                // at x 273.
                rect.X -= (rect.Width + 2);
                return rect;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Cursor = Cursors.Default;
            // Each hover flag is cleared and only its own area is repainted; the title flag
            // repaints everything.
            if (_mouseInTitleBounds)
            {
                _mouseInTitleBounds = false;
                Invalidate();
            }
            if (_mouseInSettingsBounds)
            {
                _mouseInSettingsBounds = false;
                Invalidate(SettingsButtonBounds);
            }
            if (_mouseInCloseButton)
            {
                _mouseInCloseButton = false;
                Invalidate(CloseButtonBounds);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While the mouse is captured, every move goes to the drag handler and no hover state
            // changes.
            if (Capture)
            {
                HandleHolderMouseDrag(e);
                return;
            }

            Point pt = new Point(e.X, e.Y);
            
            // Refreshed on every hover move so the cursor below matches the region under the
            // pointer.
            _dragMode = HitTest(pt);

            if (e.Button == MouseButtons.None)
            {
                if (!_mouseInTitleBounds)
                {
                    // Sets the title hover flag the first time the pointer enters anywhere left of
                    // the right border zone; OnMouseLeave clears it.
                    if (e.X < (Width - 2))
                    {
                        _mouseInTitleBounds = !_mouseInTitleBounds;
                        Invalidate();
                    }
                }

                Rectangle r = CloseButtonBounds;

                // Over the close glyph the flag and cursor are set, and the method returns before
                // the resize cursor logic, so no resize cursor shows there.
                if (r.Contains(pt))
                {
                    if (!_mouseInCloseButton)
                    {
                        _mouseInCloseButton = true;
                        Invalidate(CloseButtonBounds);
                        Cursor = Cursors.Default;
                    }
                    return;
                }

                if (_mouseInCloseButton)
                {
                    _mouseInCloseButton = false;
                    Invalidate(CloseButtonBounds);
                }

                // The settings area is handled like the close glyph and also returns early.
                if (SettingsButtonBounds.Contains(pt))
                {
                    if (!_mouseInCloseButton)
                    {
                        _mouseInSettingsBounds = true;
                        Invalidate(SettingsButtonBounds);
                        Cursor = Cursors.Default;
                    }
                    return;
                }

                if (_mouseInSettingsBounds)
                {
                    _mouseInSettingsBounds = false;
                    Invalidate(SettingsButtonBounds);
                }

                // Only resize modes change the cursor, and ResizeE and ResizeW both map to the
                // horizontal arrow.
                switch (_dragMode)
                {
                    case DragMode.Drag:
                    case DragMode.None:
                        Cursor = Cursors.Arrow;
                        break;

                    case DragMode.ResizeE:
                    case DragMode.ResizeW:
                        Cursor = Cursors.SizeWE;
                        break;

                    case DragMode.ResizeS:
                        Cursor = Cursors.SizeNS;
                        break;
                }

            }

        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Rectangle rect = CloseButtonBounds;

            HolderMouseUp(e);
            StopDragging();
            base.OnMouseUp(e);
            // A release of any button inside the close glyph disposes the holder, including one
            // that ends a drag started elsewhere.
            if (rect.Contains(new Point(e.X, e.Y)))
            {
                base.Dispose();
            }
        }

        private void DrawTitle(Graphics g, string s, Rectangle area, Color textColor)
        {
            //more than 100 pixels so the title will show
            if (area.Width > 100)
            {
                // Text is vertically centred in the 14-pixel strip; a new 7-point font is created
                // and disposed on each paint.
                TextFormatFlags flags =
                    TextFormatFlags.VerticalCenter;

                using (Font f = new Font("Tahoma", 7.0f, FontStyle.Regular))
                {
                    TextRenderer.DrawText(g, s, f, area, textColor, Color.Transparent, flags);
                }
            }
        }

        public Rectangle UnDockedBounds
        {
            get { return _unDockedBounds; }
        }

        private void DrawMaximizeButton(Graphics g, Rectangle bounds, Pen pen)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            bounds.Inflate(-2, -2);

            using (Pen p = new Pen(
                (_mouseInSettingsBounds ? Color.Orange : Color.Black), 2.0F))
            {
                // The vertical stroke is drawn only when the holder is not fill-docked, so the
                // glyph reads as a plus when floating and a minus when filling; it turns orange
                // while the settings area is hovered.
                if (Dock != DockStyle.Fill)
                    g.DrawLine(p, bounds.X + bounds.Width / 2, bounds.Y,
                        bounds.X + bounds.Width / 2, bounds.Bottom);

                g.DrawLine(p, bounds.X, bounds.Y + bounds.Height / 2,
                    bounds.Right, bounds.Y + bounds.Height / 2);
            }

            g.SmoothingMode = SmoothingMode.Default;
        }

        private void DrawCloseButton(Graphics g, Rectangle bounds, Pen pen)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (_mouseInCloseButton)
                pen = System.Drawing.Pens.Orange;

            // Shrinks the 10-pixel square to 6 pixels. Each diagonal is drawn three times, once
            // centred and once shifted a pixel each way, to thicken the cross.
            bounds.Inflate(-2, -2);

            g.DrawLine(pen, bounds.X, bounds.Y,
                bounds.Right, bounds.Bottom);
            g.DrawLine(pen, bounds.X + 1, bounds.Y,
                bounds.Right, bounds.Bottom - 1);
            g.DrawLine(pen, bounds.X, bounds.Y + 1,
                bounds.Right - 1, bounds.Bottom);

            g.DrawLine(pen, bounds.Right, bounds.Y,
                bounds.Left, bounds.Bottom);
            g.DrawLine(pen, bounds.Right - 1, bounds.Y,
                bounds.Left, bounds.Bottom - 1);
            g.DrawLine(pen, bounds.Right, bounds.Y + 1,
                bounds.Left + 1, bounds.Bottom);

            g.SmoothingMode = SmoothingMode.Default;
        }

        #region IComparable<ToolViewHolder> Members

        public int CompareTo(ToolViewHolder other)
        {
            // Orders holders by horizontal centre using integer division; Left 100 with Width 201
            // gives a centre of 200. other must not be null.
            return (Left + Width / 2).CompareTo((other.Left + other.Width / 2));
        }
        #endregion

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Capture = false;
            Point pt = new Point(e.X, e.Y);
            // Only a single left click starts a drag; double clicks and other buttons fall
            // through.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                BringToFront();

                if (!Capture)
                {
                    _ptStart = pt;
                    _initialDragSize = this.Size;

                    // Start point, size and mode are recorded before capture, so every captured
                    // move measures from this press.
                    _titleDelta = pt;
                    _dragMode = HitTest(_ptStart);
                    Capture = true;
                }



            }
        }

        private DragMode HitTest(Point location)
        {
            // The order of tests decides corners: the left zone wins, then right, then title, then
            // bottom. With padding 1/14/2/1 and width 300, x 0–1 is ResizeE, x 298 and above is
            // ResizeW, and y up to 14 is Drag.
            if (location.X <= DockPadding.Left)
                return DragMode.ResizeE;
            if (location.X >= Width - DockPadding.Right)
                return DragMode.ResizeW;
            if (location.Y <= DockPadding.Top)
                return DragMode.Drag;
            if (location.Y >= Height - DockPadding.Bottom)
                return DragMode.ResizeS;

            return DragMode.None;

        }

        private void HandleHolderMouseDrag(MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);

            if (_dragMode == DragMode.Drag)
            {
                // Mouse coordinates are relative to the holder, which moves with each step, so the
                // pointer's offset from the grab point is added to the current location. Grabbed
                // at (50,5) with the pointer now at (60,8), the holder moves by (10,3).
                Point currentLocation = this.Location;

                Point newLocation = new Point(currentLocation.X + pt.X - _titleDelta.X,
                    currentLocation.Y + pt.Y - _titleDelta.Y);

                Location = newLocation;
                // Repaints the parent at once so the area the holder left is redrawn during the
                // drag.
                Parent.Update();
            }

            if (_dragMode == DragMode.ResizeS)
            {
                // Height follows the pointer's total travel since the press, with a floor of 200.
                // With an initial height of 300, a press at y 299 and the pointer at 349, the
                // height becomes 350.
                int dragDelta = (_ptStart.Y - pt.Y);
                int height = _initialDragSize.Height - dragDelta;
                this.Height = Math.Max(200, height);
                Parent.Update();
            }

            if (_dragMode == DragMode.ResizeW)
            {
                // Width is set the same way from the right edge, also with a floor of 200.
                int dragDelta = (_ptStart.X - pt.X);
                int width = _initialDragSize.Width - dragDelta;
                this.Width = Math.Max(200, width);
                Parent.Update();
            }
        }

        private void HolderMouseUp(MouseEventArgs e)
        {
            StopDragging();
        }


        private void StopDragging()
        {
            // Releasing capture ends the captured branch of OnMouseMove.
            if (this.Capture) this.Capture = false;
        }

        public IToolViewPlugin Plugin
        {
            get
            {
                // Read from the hosted control's Tag rather than from the plugin passed to the
                // constructor, and null when Tag holds no IToolViewPlugin.
                return _control.Tag as IToolViewPlugin;
            }
        }

    }
}

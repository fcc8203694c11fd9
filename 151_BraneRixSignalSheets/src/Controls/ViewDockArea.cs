/*
 * A strip docked at the top or bottom of a signal sheet that lines up ViewBarHolder children side
 * by side, scrolls them with two arrow controls, and resizes them through a grip just past each
 * holder's right edge, with an add-views control placed after the last holder. Adding a holder
 * opens the strip; removing the last one closes it unless a pinned tool is docked at Top or
 * Bottom. Each open or close raises DockStateChanged, which ViewDockManager relays. OnLayout
 * places holders starting from _startPos, the arrow clicks shift both _startPos and the holders,
 * and UpdateScrollingQues decides which arrows show and can reset _startPos.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using BraneRix.UI.Core;
using Color = System.Drawing.Color;

namespace BraneRix.SignalSheets.Controls
{
    [DesignTimeVisible(false)]
    public class ViewDockArea : UserControl
    {
        readonly ViewDockManager _dockManager;
        private readonly ToolScrollControl _rightToolScrollControl;
        private readonly ToolScrollControl _leftToolScrollControl;
        readonly AddViewsControl _addViewsControl;
        /// <summary>
        /// Left edge of the first holder in layout. It decreases when scrolling right and grows
        /// back when scrolling left; OnLayout starts placement here.
        /// </summary>
        private int _startPos;
        private readonly DockStyle _dockStyle;
        /// <summary>
        /// Height used to open the strip when no holder reports a usable height.
        /// </summary>
        private const int DefaultHeight = 100;

        public event EventHandler<DockStatusChangedEventArgs> DockStateChanged;

        public ViewDockArea(ViewDockManager dockManager, DockStyle dockStyle)
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);

            DoubleBuffered = true;

            _dockManager = dockManager;
            // Fill and None fall back to Top, so the area always sits along one edge.
            if (dockStyle == DockStyle.Fill || dockStyle == DockStyle.None)
            {
                dockStyle = DockStyle.Top;
            }

            SuspendLayout();

            _rightToolScrollControl = new ToolScrollControl();
            _leftToolScrollControl = new ToolScrollControl();
            _rightToolScrollControl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _leftToolScrollControl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            UpdateRightScrollViewLocation();
            UpdateLeftScrollViewLocation();

            _leftToolScrollControl.BackgroundImage = Images.ToolViewScrollLeft;
            _rightToolScrollControl.BackgroundImage = Images.ToolViewScrollRight;

            _leftToolScrollControl.Click += OnLeftScrollClick;
            _rightToolScrollControl.Click += OnRightScrollClick;

            _addViewsControl = new AddViewsControl(dockManager.SignalSheet, dockManager.Workspace) { ShowLabels = true, Parent = this };

            _rightToolScrollControl.Parent = this;

            _leftToolScrollControl.Parent = this;

            // Starting at height 0 keeps the strip closed, because DockOpen treats a height of 0
            // as closed.
            Height = 0;
            Dock = dockStyle;
            _dockStyle = dockStyle;

            ResumeLayout();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {

            // Any holder added opens the strip, which grows to MaxHeight if it is still at its
            // closed height.
            if (e.Control is ViewBarHolder)
                DockOpen = true;

            base.OnControlAdded(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {

            // Once no holder remains, the strip stays open if any pinned tool view is docked at
            // Top or Bottom, whichever area this is; otherwise it closes.
            if (ViewBarCounter == 0)
            {
                var tools = _dockManager.Workspace.ToolViews.PinnedViews.Where(v => v.IsPinned);
                foreach (var tool in tools)
                {
                    if (tool.DockLocation == DockStyle.Top || tool.DockLocation == DockStyle.Bottom)
                        return;
                }

                DockOpen = false;
            }

            base.OnControlRemoved(e);
        }

        public bool DockOpen
        {
            // Open means visible with a real height. Closing only hides the control, so its height
            // is kept for the next opening.
            get { return Visible && Height > 0; }
            set
            {
                if (value)
                {
                    // Mono: the strip made at height 0 reports 1 once it is placed in its parent
                    if (Height <= 1)
                        Height = MaxHeight;

                    Visible = true;
                }
                else
                {
                    Visible = false;
                }

                // Raised on every assignment, including one that leaves the state unchanged.
                DockStateChanged?.Invoke(this, new DockStatusChangedEventArgs(_dockStyle, value));
            }
        }

        void OnRightScrollClick(object sender, EventArgs e)
        {
            SuspendLayout();
            // shift becomes the smallest overflow past the right edge among the holders that stick
            // out. Example: Width 400 and holders ending at 450 and 520 give shift 50, and every
            // holder moves 50 pixels left, so the first one ends exactly at 400. With no overflow,
            // shift stays 0 and nothing moves.
            int shift = 0;
            foreach (Control c in Controls)
            {
                if (c is ViewBarHolder && c.Right > Width)
                {
                    if (shift == 0)
                        shift = c.Right - Width;
                    else
                        shift = Math.Min(shift, c.Right - Width);
                }
            }

            // _startPos moves together with the holders so that the next OnLayout keeps the
            // scrolled position.
            _startPos -= shift;
            foreach (Control c in Controls)
            {
                if (c is ViewBarHolder holder)
                {
                    holder.Location = new Point(holder.Left - shift, holder.Top);
                }
            }
            ResumeLayout();
        }

        void OnLeftScrollClick(object sender, EventArgs e)
        {
            SuspendLayout();
            // Only the first holder in control order with a negative Left sets shift, and moving
            // all holders right by -Left puts that holder's left edge at 0. Example: Left -120
            // gives shift 120.
            int shift = 0;
            foreach (Control c in Controls)
            {
                if (c is ViewBarHolder && c.Left < 0 && shift == 0)
                    shift = -c.Left;
            }

            _startPos += shift;
            foreach (Control c in Controls)
            {
                if (c is ViewBarHolder holder)
                {
                    holder.Location = new Point(holder.Left + shift, holder.Top);
                }
            }
            ResumeLayout();
        }

        /// <summary>
        /// X where the next holder would go: the scroll offset undone plus the summed widths of all
        /// holders. Example: _startPos -50 with widths 100 and 150 gives 50 + 250 = 300.
        /// </summary>
        public int NextControlOffset => -_startPos + Controls.OfType<ViewBarHolder>().Sum(vb => vb.Width);

        public bool Horizontal
        {
            get
            {
                // Left and Right docking count as vertical; every other style, including Top and
                // Bottom, counts as horizontal.
                return _dockStyle != DockStyle.Left && _dockStyle != DockStyle.Right;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            foreach (Control control in Controls)
            {
                if (control is ViewBarHolder)
                {
                    var rect = control.Bounds;
                    // The grip test widens the bounds by 2 pixels on each side and keeps X >=
                    // Right, so only X = Right and Right + 1 within the holder's height qualify,
                    // which is the 2-pixel gap OnLayout leaves after each holder. Example: a
                    // holder with Right 100 shows the resize cursor at X 100 and 101.
                    rect.Inflate(2, 0);
                    if (e.X > rect.Right - 3 && rect.Contains(new Point(e.X, e.Y)))
                    {
                        Cursor = Cursors.SizeWE;
                        return;
                    }
                }
            }

            Cursor = Cursors.Arrow;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            foreach (Control control in Controls)
            {
                if (control is ViewBarHolder holder)
                {
                    var rect = holder.Bounds;
                    rect.Inflate(2, 0);
                    // Uses the same grip test as OnMouseMove; a press inside the grip starts
                    // dragging on that holder at the pressed point.
                    if (e.X > rect.Right - 3 && rect.Contains(new Point(e.X, e.Y)))
                    {
                        holder.StartDragging(new Point(e.X, e.Y));
                        return;
                    }
                }
            }

        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            var viewArea = ClientRectangle;
            // A gradient brush cannot be built for an empty rectangle, and a height of 1 counts as
            // closed under Mono, as noted in DockOpen, so those cases use the default background.
            // Otherwise the 90-degree gradient runs top to bottom, and the bell shape with focus
            // 0.5 puts the strongest CornflowerBlue at mid-height.
            if (viewArea.Width > 0 && viewArea.Height > 1)
            {
                var brush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.AliceBlue, Color.CornflowerBlue, 90f);
                brush.SetSigmaBellShape(0.5f, 0.3f);
                pevent.Graphics.FillRectangle(brush, ClientRectangle);
                brush.Dispose();
            }
            else
            {
                base.OnPaintBackground(pevent);
            }
        }

        /// <summary>
        /// Counts every ViewBarHolder child, whether visible or not.
        /// </summary>
        int ViewBarCounter
        {
            get
            {
                int count = 0;
                foreach (Control control in Controls)
                {
                    if (control is ViewBarHolder)
                        count++;
                }

                return count;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Layout is skipped until the workspace has loaded, and while the strip is hidden.
            if (!_dockManager.Workspace.IsLoaded || !Visible)
                return;

            System.Collections.Generic.List<ViewBarHolder> views = new System.Collections.Generic.List<ViewBarHolder>();
            ViewBarHolder draggedView = null;
            foreach (Control c in Controls)
            {
                if (c is ViewBarHolder holder && holder.Visible)
                {
                    views.Add(holder);
                    // Maximized holders are raised above the others; the holder that has mouse
                    // capture is the one being dragged.
                    if (holder.IsMaximized)
                        holder.BringToFront();

                    if (holder.Capture)
                        draggedView = holder;
                }
            }

            // Sort uses the holders' own ordering, so that ordering sets the placement order
            // rather than the order of the child controls.
            views.Sort();
            var pos = _startPos;
            foreach (var holder in views)
            {
                // The dragged holder keeps its current bounds, but its width still reserves space
                // so the others do not shift under it. Each holder fills the strip's height, with
                // a 2-pixel gap after it. Example: _startPos 0 with widths 100 and 150 gives lefts
                // 0 and 102.
                if (holder != draggedView)
                    holder.Bounds = new Rectangle(pos, 0, holder.Width, Height);
                pos += holder.Width + 2;
            }          

            base.OnLayout(levent);
            UpdateScrollingQues();
        }

        /// <summary>
        /// A visible holder must overhang an edge by more than 20 pixels before any arrow appears;
        /// then the left arrow shows if that holder starts left of 0, and the right arrow shows if
        /// it ends past Width.
        /// </summary>
        public void UpdateScrollingQues()
        {
            var rightShrowEnabled = false;
            var leftShrowEnabled = false;
            var rightEdge = 0;
            var fillArea = false;

            foreach (Control control in Controls)
            {
                if (control is ViewBarHolder)
                {
                    if (control.Dock == DockStyle.Fill)
                    {
                        fillArea = true;
                    }

                    if (control.Visible)
                    {
                        if (control.Right > Width + 20 || control.Left < -20)
                        {
                            if (control.Left < 0)
                                leftShrowEnabled = true;
                            if (control.Right > Width)
                                rightShrowEnabled = true;
                        }
                    }
                    if (control.Visible && control.Right > rightEdge)
                        rightEdge = control.Right;
                }
            }

            // A Fill-docked holder takes the whole strip, so both arrows are hidden and the
            // add-views control is placed at the right edge.
            if (fillArea)
            {
                rightEdge = Width;
                leftShrowEnabled = false;
                rightShrowEnabled = false;
            }

            _leftToolScrollControl.Visible = leftShrowEnabled;
            _rightToolScrollControl.Visible = rightShrowEnabled;
            _rightToolScrollControl.BringToFront();
            _leftToolScrollControl.BringToFront();
            // With no arrow showing, the scroll offset is reset to 0; holders pick it up on the
            // next OnLayout.
            if (!(_leftToolScrollControl.Visible || _rightToolScrollControl.Visible))
                _startPos = 0;

            // With no holders, the add-views control shows its labels and sits centered; otherwise
            // it goes 2 pixels after the rightmost visible holder and is centered vertically.
            _addViewsControl.ShowLabels = ViewBarCounter == 0;
            if (_addViewsControl.ShowLabels)
                _addViewsControl.Location = new Point((Width / 2) - (_addViewsControl.Width / 2), (Height / 2) - (_addViewsControl.Height / 2));
            else
                _addViewsControl.Location = new Point(rightEdge + 2, (Height / 2) - (_addViewsControl.Height / 2));

            UpdateRightScrollViewLocation();
        }

        /// <summary>
        /// Raises the add-views control and both arrows above the holders in z-order.
        /// </summary>
        public void Open()
        {
            _addViewsControl.BringToFront();
            _rightToolScrollControl.BringToFront();
            _leftToolScrollControl.BringToFront();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            SuspendLayout();
            UpdateRightScrollViewLocation();
            UpdateLeftScrollViewLocation();
            // The arrows are repositioned without forcing a layout pass here.
            ResumeLayout(false);
            base.OnSizeChanged(e);
        }

        private void UpdateRightScrollViewLocation()
        {
            if (_rightToolScrollControl != null)
            {
                // The right arrow sits flush with the right edge and is centered vertically.
                _rightToolScrollControl.Location = new Point(Width - _rightToolScrollControl.Width, Height / 2 - _rightToolScrollControl.Height / 2);
            }
        }

        private void UpdateLeftScrollViewLocation()
        {
            if (_leftToolScrollControl != null)
            {
                _leftToolScrollControl.Location = new Point(0, Height / 2 - _leftToolScrollControl.Height / 2);
            }
        }

        /// <summary>
        /// Height of the tallest holder, falling back to DefaultHeight. An area with no holders, or
        /// only holders 1 pixel high, opens at 100.
        /// </summary>
        public int MaxHeight
        {
            get
            {
                int height = 0;
                foreach (Control control in Controls)
                {
                    if(control is ViewBarHolder)
                        height = Math.Max(height, control.Height);
                }

                // Mono: a holder laid out at the closed strip's height 0 reports 1
                if (height > 1)
                    return height;

                return DefaultHeight;
            }
        }
    }
}

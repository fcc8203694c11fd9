/*
 * Shows one TaskWindowEntry of a TaskWindowContainer below a 24-pixel title bar that has a pin
 * button. UpdateEntry chooses the entry: the container's hovered entry first, otherwise the first
 * pinned one. Pressing within 4 pixels of the leading edge starts a resize. The mouse is captured,
 * and a SplitterDragForm strip follows the cursor, clamped by UpdateDiffTrack. Releasing the mouse
 * applies the clamped size, and losing capture disposes the strip. Pinning docks the panel right
 * or bottom and sets the matching TabManager flag; unpinning undocks it and makes the container
 * slide it in. ParentTaskWindow must be assigned before the panel gets a parent or handles mouse
 * input or painting, because those paths dereference it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.Viewer.Properties;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Docking
{
    public class SlidePanel : ScrollableControl
    {
        /// <summary>
        /// Assigned through ParentTaskWindow; it supplies Orientation, HoverEntry, Entries and
        /// DockingContainer.
        /// </summary>
        private TaskWindowContainer _parentTaskWindow;
        /// <summary>
        /// Client point of the press that began a resize; both the move and release handlers
        /// measure diff from it.
        /// </summary>
        private Point _dragStart;
        private int _startSize;
        private TaskWindowEntry _entry;

        /// <summary>
        /// Holds whether the cursor is inside PinBound; it picks the pin image and makes a mouse up
        /// toggle IsPinned.
        /// </summary>
        private bool _isMouseInPinButton = false;
        /// <summary>
        /// Exists only during a resize drag: OnMouseDown creates it and OnMouseCaptureChanged
        /// disposes it.
        /// </summary>
        private SplitterDragForm _dragForm;
        private bool _isActive;

        /// <summary>
        /// Opaque turns off background erasing, so OnPaint clears the whole surface itself; double
        /// buffering keeps repaints during drags from flickering.
        /// </summary>
        public SlidePanel()
            : base()
        {
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Write-only. Besides storing the container, it copies its BackColor and subscribes to
        /// HoverEntryChanged so the panel follows hover changes.
        /// </summary>
        public TaskWindowContainer ParentTaskWindow
        {
            set
            {
                _parentTaskWindow = value;
                this.BackColor = _parentTaskWindow.BackColor;
                _parentTaskWindow.HoverEntryChanged += OnHoverEntryChanged;
            }
        }

        /// <summary>
        /// Picks the entry again and repaints synchronously.
        /// </summary>
        private void OnHoverEntryChanged(object sender, EventArgs e)
        {
            UpdateEntry();
            this.Refresh();
        }

        /// <summary>
        /// Chooses an entry as soon as the panel is placed in a parent.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            UpdateEntry();

        }
        /// <summary>
        /// Precedence is the hovered entry, then the first pinned entry. If neither exists, Entry
        /// is cleared only while the panel is hidden; a visible panel keeps showing its current
        /// entry.
        /// </summary>
        public void UpdateEntry()
        {
            if (_parentTaskWindow.HoverEntry != null)
            {
                this.Entry = _parentTaskWindow.HoverEntry;
                return;
            }

            foreach (TaskWindowEntry entry in _parentTaskWindow.Entries)
            {
                if (entry.IsPinned)
                {
                    this.Entry = entry;
                    return; // There should really only be one, so this is OK.
                }
            }

            if (this.Visible == false)
                this.Entry = null;
        }

        /// <summary>
        /// The setter acts only when the reference changes. For an entry with content, the top
        /// padding becomes the title height (24) so docked content sits below the title bar.
        /// Vertical orientation adds 4 pixels of left padding, which keeps the resize grip
        /// uncovered. Assigning null, or an entry without content, changes neither padding nor
        /// content.
        /// </summary>
        public TaskWindowEntry Entry
        {
            get { return _entry; }
            set
            {
                if (object.ReferenceEquals(_entry, value) == false)
                {
                    _entry = value;

                    if (_entry != null && _entry.Content != null)
                    {
                        Rectangle rect = TitleBounds;
                        if (_parentTaskWindow.Orientation == Orientation.Vertical)
                        {
                            this.Padding = new Padding(4, rect.Height, 1, 1);
                        }
                        else
                        {
                            this.Padding = new Padding(1, rect.Height, 1, 1);
                        }
                        _entry.Content.Dock = DockStyle.Fill;
                        // Content is fill-docked and raised to the front of its parent's z-order.
                        _entry.Content.BringToFront();
                    }
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            _entry = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// OnMouseUp sets Capture to false, which triggers this handler; any other loss of capture
        /// also removes the drag strip.
        /// </summary>
        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            if (_dragForm != null)
            {
                _dragForm.Dispose();
                _dragForm = null;
            }
        }

        /// <summary>
        /// The grip is the top 4 rows in horizontal orientation and the left 4 columns in vertical
        /// orientation. A press elsewhere releases capture, so no drag starts.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_parentTaskWindow.Orientation == Orientation.Horizontal)
            {
                if (e.Y < 4)
                {
                    this.Capture = true;
                    Rectangle r = this.ClientRectangle;
                    r.Height = 4;
                    r.Width = this.Width;
                    // The strip is 4 pixels thick along the whole grip edge, placed at the panel's
                    // screen origin.
                    r.Location = this.PointToScreen(Point.Empty);

                    _dragForm = new SplitterDragForm();
                    _dragForm.Bounds = r;
                    _dragForm.ShowForm();

                    _dragStart = new Point(e.X, e.Y);
                    _startSize = this.Width;
                }
                else
                {
                    this.Capture = false;
                }
            }
            if (_parentTaskWindow.Orientation == Orientation.Vertical)
            {
                if (e.X < 4)
                {
                    this.Capture = true;
                    Rectangle r = this.ClientRectangle;
                    r.Width = 4;
                    r.Height = this.Height;
                    r.Location = this.PointToScreen(Point.Empty);

                    _dragForm = new SplitterDragForm();
                    _dragForm.Bounds = r;
                    _dragForm.ShowForm();

                    _dragStart = new Point(e.X, e.Y);
                    _startSize = this.Width;
                }
                else
                {
                    this.Capture = false;
                }
            }

            
        }

        /// <summary>
        /// dest is the prospective size, kept within 100..600 pixels. When it is out of range, the
        /// returned diff is replaced so that size minus diff hits the limit. Example: Width 300
        /// with dest 704 gives -300, and 300 - (-300) = 600. dest includes the 0..3 pixel press
        /// offset, so the limit can be off by that much.
        /// </summary>
        private int UpdateDiffTrack(int dest, int diff)
        {
            if (_parentTaskWindow.Orientation == Orientation.Vertical)
            {
                if (dest > 600)
                {
                    return (this.Width - 600);
                }
                if (dest < 100)
                {
                    return (this.Width - 100);
                }
                else
                {
                    return diff;
                }
            }
            else // Horizontal
            {
                if (dest > 600)
                {
                    return (this.Height - 600);
                }
                if (dest < 100)
                {
                    return (this.Height - 100);
                }
                else
                {
                    return diff;
                }
            }
        }

        /// <summary>
        /// Moves the leading edge by the clamped diff and shrinks the size by the same amount, so
        /// the opposite edge stays put. Releasing capture afterwards disposes the strip, and a
        /// release over the pin button toggles pinning.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.Capture)
            {
                if (_parentTaskWindow.Orientation == Orientation.Vertical)
                {
                    int diff = e.X - _dragStart.X;

                    int lastWidth = this.Width + _dragStart.X - diff;
                    diff = UpdateDiffTrack(lastWidth, diff);

                    this.SetBounds(this.Left + diff, this.Top, this.Width - diff, this.Height, BoundsSpecified.X | BoundsSpecified.Width);
                }
                else
                {
                    int diff = e.Y - _dragStart.Y;

                    int lastSize = this.Height + _dragStart.Y - diff;

                    diff = UpdateDiffTrack(lastSize, diff);

                    this.SetBounds(this.Left, this.Top + diff, this.Width, this.Height - diff, BoundsSpecified.Y | BoundsSpecified.Height);

                }
            }

            this.Capture = false;

            if (_isMouseInPinButton == true)
            {
                IsPinned = !IsPinned;
            }
        }

        /// <summary>
        /// Without capture, only cursor hints are set, for both edges whatever the orientation.
        /// With capture, the strip moves in screen coordinates by the same clamped diff that a
        /// release would apply, so it previews the new edge.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point location = new Point(e.X, e.Y);

            if (this.Capture == false)
            {
                if (e.X < 4)
                {
                    this.Cursor = Cursors.SizeWE;
                }
                else if (e.Y < 4)
                {
                    this.Cursor = Cursors.SizeNS;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            else if (_parentTaskWindow.Orientation == Orientation.Vertical)
            {

                this.Cursor = Cursors.SizeWE;
                int diff = e.X - _dragStart.X;

                int lastWidth = this.Width + _dragStart.X - diff;

                diff = UpdateDiffTrack(lastWidth, diff);
                Point pt = this.PointToScreen(_dragStart);
                int left = pt.X + diff;
                _dragForm.Left = left;
            }
            else
            {
                this.Cursor = Cursors.SizeNS;
                int diff = e.Y - _dragStart.Y;

                int lastSize = this.Height + _dragStart.Y - diff;
                diff = UpdateDiffTrack(lastSize, diff);

                int top = this.PointToScreen(_dragStart).Y + diff;

                _dragForm.Top = top;

            }
            // Runs on every move, captured or not, so pin hover stays current.
            IsMouseOverPinButton = PinBound.Contains(location);
        }

        /// <summary>
        /// Invalidates only on an actual change, so ordinary mouse moves do not trigger repaints.
        /// </summary>
        private bool IsMouseOverPinButton
        {
            get { return _isMouseInPinButton; }
            set
            {
                if (_isMouseInPinButton != value)
                {
                    _isMouseInPinButton = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Reads false when there is no entry. Setting it writes through to the entry and changes
        /// docking only when the value really changes; with no entry, nothing happens.
        /// </summary>
        internal bool IsPinned
        {
            get
            {
                if (_entry == null)
                    return false;
                return _entry.IsPinned;
            }
            set
            {
                if (_entry != null)
                {
                    if (_entry.IsPinned != value)
                    {
                        _entry.IsPinned = value;

                        if (_entry.IsPinned == true)
                        {
                            // In WinForms, the control at the back of the z-order is docked first,
                            // so sending the panel back gives it the outermost edge.
                            this.SendToBack();

                            if (_parentTaskWindow.Orientation == Orientation.Vertical)
                            {
                                this.SuspendLayout();
                                _parentTaskWindow.DockingContainer.TabManager.RightTaskWindowIsDocked=true;
                                this.Dock = DockStyle.Right;
                                this.ResumeLayout();
                                return;
                            }
                            else
                            {
                                this.SuspendLayout();
                                _parentTaskWindow.DockingContainer.TabManager.BottomTaskWindowIsDocked=true;
                                this.Dock = DockStyle.Bottom;
                                this.ResumeLayout();
                                return;
                            }
                        }
                        else
                        {
                            // Unpinning uses Parent, so the panel must have one. Layout stays
                            // suspended while it comes to the front and undocks, then it repaints
                            // before the container slides it in.
                            this.Parent.SuspendLayout();
                            this.BringToFront();
                            this.Dock = DockStyle.None;
                            this.Parent.ResumeLayout();
                            this.Invalidate();
                            this.Update();

                            _parentTaskWindow.SlideInPanel(true);
                            if (_parentTaskWindow.Orientation == Orientation.Vertical)
                            {
                                _parentTaskWindow.DockingContainer.TabManager.RightTaskWindowIsDocked = false;
                            }
                            else
                            {
                                _parentTaskWindow.DockingContainer.TabManager.BottomTaskWindowIsDocked = false;
                            }
                        }
                    }
                }
            }

        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// Makes the parent handle pending repaints at once after each move, including areas the
        /// panel has just uncovered.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            if (this.Parent != null)
            {
                this.Parent.Update();
            }
        }

        /// <summary>
        /// Clears to WhiteSmoke, which is needed because Opaque skips the background. It then draws
        /// the gradient title, the vertical grip strip, the body border, the title text and the pin
        /// image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

            Rectangle rect = TitleBounds;

            e.Graphics.Clear(Color.WhiteSmoke);

            Color color1 = Color.FromArgb(61, 82, 119);
            Color color2 = Color.FromArgb(77, 96, 130);
            Color border = Color.FromArgb(188, 199, 216);
            Color border2 = Color.LightGray;

            using (LinearGradientBrush lgb = new LinearGradientBrush(rect, color1, color2, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(lgb, rect);
            }
            if (_parentTaskWindow.Orientation == Orientation.Vertical)
            {
                using (Brush b = new SolidBrush(Color.WhiteSmoke))
                {
                    // The grip column covers x 0..3, from the bottom of the title bar to the
                    // bottom of the panel.
                    Rectangle rr = new Rectangle(0, rect.Height, 4, this.Height - rect.Height);
                    e.Graphics.FillRectangle(b, rr);

                }
            }

            using (Pen p = new Pen(border))
            {
                // The body border starts at the bottom of the title bar, y=24, and ends one pixel
                // inside the panel's right and bottom edges.
                e.Graphics.DrawRectangle(p, 0, rect.Height, this.Width - 1, (this.Height - 1 - rect.Height));

            }

            if (_entry != null)
            {
                TextFormatFlags flags = TextFormatFlags.SingleLine |
                            TextFormatFlags.VerticalCenter;
                Rectangle textRect = rect;
                textRect.X += 4;
                string title = _entry.Title;
                // Doubling each ampersand makes TextRenderer show it literally instead of as a
                // mnemonic underline.
                title = title.Replace("&", "&&");
                TextRenderer.DrawText(e.Graphics, title, this.Font, textRect, Color.White, Color.Transparent, flags);
            }

            Rectangle imgBound = PinBound;
            if (_isMouseInPinButton)
            {
                if (this.IsPinned == false)
                {
                    e.Graphics.DrawImage(Resources.pinnedTaskHover, imgBound);
                }
                else
                {
                    e.Graphics.DrawImage(Resources.pinTaskHover, imgBound);
                }
            }
            else
            {
                if (this.IsPinned == false)
                {
                    e.Graphics.DrawImage(Resources.pinnedTask, imgBound);
                }
                else
                {
                    e.Graphics.DrawImage(Resources.pinTask, imgBound);
                }
            }
        }

        /// <summary>
        /// A 16x16 box centred in the title bar with its right edge 2 pixels from the panel edge;
        /// for Width 200 it starts at (182, 4).
        /// </summary>
        private Rectangle PinBound
        {
            get
            {
                Rectangle rect = TitleBounds;
                return new Rectangle(rect.Right - 18, rect.Y + (rect.Height / 2) - (16 / 2), 16, 16);
            }
        }

        /// <summary>
        /// A fixed 24-pixel strip across the top; both Entry's top padding and PinBound are derived
        /// from it.
        /// </summary>
        private Rectangle TitleBounds
        {
            get
            {
                return new Rectangle(0, 0, this.Width, 24);
            }
        }

        /// <summary>
        /// Applies the UI helper to the control, then depth-first to every descendant.
        /// </summary>
        private void SuspendControlDrawing(Control control)
        {
            BraneRix.UI.Forms.UI.SuspendControlPainting(control);
            foreach (Control ctrl in control.Controls)
            {
                SuspendControlDrawing(ctrl);
            }
        }

        private void ResumeControlDrawing(Control control)
        {
            BraneRix.UI.Forms.UI.ResumeControlPainting(control);
            foreach (Control ctrl in control.Controls)
            {
                ResumeControlDrawing(ctrl);
            }



        }

        private void RemoveAllSuspendDrawingReference(Control control)
        {
            BraneRix.UI.Forms.UI.RemoveAllSuspendDrawingReference(control);
            foreach (Control ctrl in control.Controls)
            {
                RemoveAllSuspendDrawingReference(ctrl);
            }
        }

        /// <summary>
        /// Records a mouse activation and still passes the message to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_MOUSEACTIVATE = 0x0021;

            if (m.Msg == WM_MOUSEACTIVATE)
            {
                _isActive = true;
            }
            base.WndProc(ref m);
        }
    }
}

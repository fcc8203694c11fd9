// SlidePanel of this docking, written from its caller (TaskWindowContainer) and the older docking's SlidePanel: the
// panel that slides out of a task window showing the hovered (or pinned) entry under a title bar with a pin button;
// pinning docks it to the container's right or bottom; its inner edge (4 px) drags to resize it between 100 and
// 600 px. This docking has no splitter drag form, so the size changes on release.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvitor.CommonImages;

namespace Lorvitor.Dalbevik.Docking
{
    public class SlidePanel : ScrollableControl
    {
        /// <summary>
        /// The title bar height; the entry's content is padded below it, and the pin button is
        /// centred in it.
        /// </summary>
        private const int TitleHeight = 24;
        /// <summary>
        /// Bounds for the resize drag: the dragged width or height is clamped to this range.
        /// </summary>
        private const int MinimumExtent = 100, MaximumExtent = 600;
        private TaskWindowContainer _parentTaskWindow;
        private TaskWindowEntry _entry;
        /// <summary>
        /// Press point in client coordinates; a release compares against it to find how far the
        /// inner edge moved.
        /// </summary>
        private Point _dragStart;
        private bool _resizing;
        /// <summary>
        /// Tracks whether the pointer is over the pin button, which picks the hover pin image and
        /// makes a release toggle pinning.
        /// </summary>
        private bool _isMouseInPinButton;

        public SlidePanel()
        {
            DoubleBuffered = true;
            // With Opaque and UserPaint no background is painted, so OnPaint must cover every
            // pixel itself, which it does by clearing first.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Write-only. The hover subscription moves from the old container to the new one, and the
        /// value is read at once, so it must not be null.
        /// </summary>
        public TaskWindowContainer ParentTaskWindow
        {
            set
            {
                if (_parentTaskWindow != null)
                    _parentTaskWindow.HoverEntryChanged -= OnHoverEntryChanged;
                _parentTaskWindow = value;
                BackColor = _parentTaskWindow.BackColor;
                _parentTaskWindow.HoverEntryChanged += OnHoverEntryChanged;
            }
        }

        /// <summary>
        /// Picks the entry again and repaints at once rather than waiting for a later paint.
        /// </summary>
        private void OnHoverEntryChanged(object sender, EventArgs e)
        {
            UpdateEntry();
            Refresh();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Guarded because UpdateEntry reads the container without a null check.
            if (_parentTaskWindow != null)
                UpdateEntry();
        }

        /// <summary>The hovered entry wins over a pinned one; with neither, a hidden panel lets its entry go.</summary>
        public void UpdateEntry()
        {
            if (_parentTaskWindow.HoverEntry != null)
            {
                Entry = _parentTaskWindow.HoverEntry;
                return;
            }
            // Reached only with no hovered entry; the first pinned entry in the container's order
            // is shown.
            foreach (TaskWindowEntry entry in _parentTaskWindow.Entries)
            {
                if (entry.IsPinned)
                {
                    Entry = entry;
                    return;
                }
            }
            // With nothing hovered or pinned, a visible panel keeps its entry, so content stays
            // shown while the panel slides away.
            if (!Visible)
                Entry = null;
        }

        public TaskWindowEntry Entry
        {
            get { return _entry; }
            set
            {
                // Setting the same entry again skips the padding and content layout.
                if (ReferenceEquals(_entry, value))
                    return;
                _entry = value;
                // An entry without content still replaces the reference but leaves padding and
                // layout as they were.
                if (_entry?.Content != null)
                {
                    // The top padding keeps the title bar free; a vertical panel keeps its 4 px resize edge on the left.
                    Padding = _parentTaskWindow.Orientation == Orientation.Vertical
                        ? new Padding(4, TitleHeight, 1, 1)
                        : new Padding(1, TitleHeight, 1, 1);
                    _entry.Content.Dock = DockStyle.Fill;
                    _entry.Content.BringToFront();
                }
            }
        }

        /// <summary>Pinning docks the panel (right for a vertical task window, bottom otherwise); unpinning lets it slide in.</summary>
        internal bool IsPinned
        {
            get { return _entry != null && _entry.IsPinned; }
            set
            {
                // Returns when there is no entry or no change, so the tab manager's docked flag is
                // never toggled twice.
                if (_entry == null || _entry.IsPinned == value)
                    return;
                _entry.IsPinned = value;
                bool vertical = _parentTaskWindow.Orientation == Orientation.Vertical;
                TabManager tabManager = _parentTaskWindow.DockingContainer.TabManager;
                if (value)
                {
                    // A docked control at the back of the z-order is laid out first, so it takes
                    // the container's edge before its siblings.
                    SendToBack();
                    SuspendLayout();
                    if (vertical)
                        tabManager.RightTaskWindowIsDocked = true;
                    else
                        tabManager.BottomTaskWindowIsDocked = true;
                    Dock = vertical ? DockStyle.Right : DockStyle.Bottom;
                    ResumeLayout();
                }
                else
                {
                    // Undocked and brought to front, the panel floats over its siblings; the
                    // parent's layout is suspended so both changes apply in one pass.
                    Parent.SuspendLayout();
                    BringToFront();
                    Dock = DockStyle.None;
                    Parent.ResumeLayout();
                    Invalidate();
                    // Paints now, so the panel is drawn before SlideInPanel starts moving it.
                    Update();
                    _parentTaskWindow.SlideInPanel(true);
                    if (vertical)
                        tabManager.RightTaskWindowIsDocked = false;
                    else
                        tabManager.BottomTaskWindowIsDocked = false;
                }
            }
        }

        /// <summary>
        /// The resize edge is the 4 px strip on the left for a vertical task window and along the
        /// top otherwise.
        /// </summary>
        private bool OnResizeEdge(Point location) =>
            _parentTaskWindow.Orientation == Orientation.Vertical ? location.X < 4 : location.Y < 4;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _resizing = OnResizeEdge(e.Location);
            // The mouse is captured only during a resize, so the release still arrives when the
            // pointer has left the panel.
            Capture = _resizing;
            _dragStart = e.Location;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_resizing)
            {
                // The inner edge moves with the pointer; the size stays between 100 and 600 px.
                if (_parentTaskWindow.Orientation == Orientation.Vertical)
                {
                    // Example: width 300, pressed at X=2, released at X=-48: 300 - (-50) = 350;
                    // the X bound moves left by 50 so the right edge stays fixed.
                    int width = Math.Max(MinimumExtent, Math.Min(MaximumExtent, Width - (e.X - _dragStart.X)));
                    SetBounds(Right - width, Top, width, Height, BoundsSpecified.X | BoundsSpecified.Width);
                }
                else
                {
                    // Same rule on the vertical axis: the bottom edge stays fixed while the top
                    // follows the pointer.
                    int height = Math.Max(MinimumExtent, Math.Min(MaximumExtent, Height - (e.Y - _dragStart.Y)));
                    SetBounds(Left, Bottom - height, Width, height, BoundsSpecified.Y | BoundsSpecified.Height);
                }
            }
            _resizing = false;
            Capture = false;
            // Pinning toggles on release only; hover state comes from OnMouseMove, so a release
            // over the pin after a resize toggles too.
            if (_isMouseInPinButton)
                IsPinned = !IsPinned;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The resize cursor stays while a resize runs, even after the pointer leaves the edge.
            if (_resizing || OnResizeEdge(e.Location))
                Cursor = _parentTaskWindow.Orientation == Orientation.Vertical ? Cursors.SizeWE : Cursors.SizeNS;
            else
                Cursor = Cursors.Default;
            bool overPin = PinBounds.Contains(e.Location);
            // Repaints only when the hover state flips, not on every move.
            if (overPin != _isMouseInPinButton)
            {
                _isMouseInPinButton = overPin;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (_isMouseInPinButton)
            {
                _isMouseInPinButton = false;
                Invalidate();
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Paints the parent's pending invalid area at once, so the ground a move uncovers is
            // redrawn without delay.
            Parent?.Update();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle title = TitleBounds;
            e.Graphics.Clear(Color.WhiteSmoke);
            using (var brush = new LinearGradientBrush(title, Color.FromArgb(61, 82, 119), Color.FromArgb(77, 96, 130), LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, title);
            // The border starts under the title; the minus one keeps its right and bottom pixels
            // inside the control.
            using (var pen = new Pen(Color.FromArgb(188, 199, 216)))
                e.Graphics.DrawRectangle(pen, 0, title.Height, Width - 1, Height - 1 - title.Height);
            if (_entry != null)
            {
                Rectangle textBounds = title;
                textBounds.X += 4;
                // Ampersands are doubled so TextRenderer draws them literally instead of as a
                // mnemonic underline.
                TextRenderer.DrawText(e.Graphics, _entry.Title.Replace("&", "&&"), Font, textBounds, Color.White, Color.Transparent,
                    TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
            }
            // One of four images, chosen by hover and pinned state.
            Image pin = _isMouseInPinButton
                ? (IsPinned ? Images.PinTaskHover : Images.PinnedTaskHover)
                : (IsPinned ? Images.PinTask : Images.PinnedTask);
            e.Graphics.DrawImage(pin, PinBounds);
        }

        private Rectangle TitleBounds => new Rectangle(0, 0, Width, TitleHeight);

        /// <summary>
        /// 16 px square, 2 px from the right edge; its Y is 24 / 2 - 8 = 4, which centres it in the
        /// title.
        /// </summary>
        private Rectangle PinBounds => new Rectangle(Width - 18, TitleHeight / 2 - 8, 16, 16);

        protected override void Dispose(bool disposing)
        {
            // The container's event holds a reference to this panel, so the handler is removed
            // when the panel is disposed.
            if (disposing && _parentTaskWindow != null)
                _parentTaskWindow.HoverEntryChanged -= OnHoverEntryChanged;
            _entry = null;
            base.Dispose(disposing);
        }
    }
}

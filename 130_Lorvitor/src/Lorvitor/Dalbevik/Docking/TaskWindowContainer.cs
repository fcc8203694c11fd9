/*
 * Shows task entries, each an image plus a title, as a horizontal or vertical strip, and slides a
 * SlidePanel holding their content controls in and out at the right or bottom edge of the
 * DockingContainer. Painting lays out each entry and stores its Bounds; mouse moves hit-test those
 * Bounds to set HoverEntry. HoverEntry brings that entry's content to the front and arms a
 * one-shot slide timer. On each tick, UpdateHoverEntry polls the cursor over both this strip and
 * the panel, then the panel slides out or back in. While the panel is visible, a one-second timer
 * keeps polling, so leaving both areas clears the hover and eventually slides the panel in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Transitions;
using Docking.Win32;

namespace Lorvitor.Dalbevik.Docking
{
    public class TaskWindowContainer : Control
    {
        /// <summary>
        /// Drawing order and hit-test order both follow this list.
        /// </summary>
        private readonly List<TaskWindowEntry> _entries = new List<TaskWindowEntry>();
        private Orientation _orientation;
        private SlidePanel _slidePanel;
        /// <summary>
        /// One GDI font handle shared by every instance, created lazily the first time a vertical
        /// strip paints.
        /// </summary>
        private static nint _verticalFont = IntPtr.Zero;
        /// <summary>
        /// Used as a one-shot timer: enabled on hover changes and disabled at the start of each
        /// tick.
        /// </summary>
        private readonly Timer _slideTimer;
        /// <summary>
        /// Runs only while the slide panel is visible; see OnSlidePanelVisibleChanged.
        /// </summary>
        private readonly Timer _checkMouseStatusTimer;
        private DockingContainer _container;

        private bool _mouseInSliderPanel;
        private bool _mouseInTaskWindow;
        private TaskWindowEntry _hoverEntry;

        /// <summary>
        /// These GDI calls serve DrawVerticalPanels, which draws rotated titles straight into the
        /// device context.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        public static extern nint CreateFontIndirect(
            [In, MarshalAs(UnmanagedType.LPStruct)] LOGFONT lplf // characteristics
            );

        [DllImport("gdi32.dll", EntryPoint = "ExtTextOutW")]
        public static extern bool ExtTextOut(
            nint hdc,          // handle to DC
            int X,                          // x-coordinate of reference point
            int Y,                          // y-coordinate of reference point
            uint fuOptions,                 // text-output options
            [In] ref RECT lprc, // optional dimensions
            [In, MarshalAs(UnmanagedType.LPWStr)] String lpString, // string
            uint cbCount,                   // number of characters in string
            [In] int[] lpDx                 // array of spacing values
            );
        [DllImport("gdi32.dll")]
        public static extern nint SelectObject(nint hDC, nint hObject);
        [DllImport("gdi32")]
        public static extern uint SetTextColor(nint hDC, uint colorRef);

        [DllImport("gdi32.dll")]
        private static extern uint SetTextAlign(nint hdc, uint fMode);
        [DllImport("gdi32")]
        public static extern int SetBkMode(nint hDC, int mode);

        public TaskWindowContainer()
        {
            // With AllPaintingInWmPaint and the empty OnPaintBackground, OnPaint does all of the
            // clearing itself.
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint,true);

            _slideTimer = new Timer();
            _slideTimer.Enabled = false;
            _slideTimer.Tick += OnSlideTimerTick;

            Orientation = Orientation.Horizontal;

            _checkMouseStatusTimer = new Timer();
            // Polls once a second whether the cursor has left both the strip and the panel.
            _checkMouseStatusTimer.Interval = 1000;
            _checkMouseStatusTimer.Enabled = false;
            _checkMouseStatusTimer.Tick += this.OnCheckMouseStatusTimerTick;
        }

        /// <summary>
        /// Builds a hidden panel for the current orientation: 300 px wide and anchored right for
        /// sliding in from the right, or 300 px tall and anchored bottom for sliding up. It is
        /// parented to _container, which may still be null at this point.
        /// </summary>
        private void CreateSlidePanel()
        {
            if (_orientation == Orientation.Horizontal)
            {
                _slidePanel = new SlidePanel();
                _slidePanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right);
                _slidePanel.Width = 300;
                _slidePanel.ParentTaskWindow = this;
                _slidePanel.Visible = false;
                _slidePanel.Parent = _container;

                _slidePanel.VisibleChanged += this.OnSlidePanelVisibleChanged;
            }
            else
            {
                _slidePanel = new SlidePanel();
                _slidePanel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
                _slidePanel.Height = 300;
                _slidePanel.ParentTaskWindow = this;
                _slidePanel.Visible = false;
                _slidePanel.Parent = _container;

                _slidePanel.VisibleChanged += this.OnSlidePanelVisibleChanged;
            }
        }

        private void OnSlidePanelVisibleChanged(object sender, EventArgs e)
        {
            if (_slidePanel.Visible)
            {
                _checkMouseStatusTimer.Enabled = true;
            }
            else
            {
                _checkMouseStatusTimer.Enabled = false;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Update paints any pending invalid area at once; it does not invalidate anything
            // itself.
            Update();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.FromArgb(252, 252, 252));

            if (this.Orientation == Orientation.Horizontal)
            {
                DrawHorizontalPanels(e.Graphics);
            }
            else
            {
                DrawVerticalPanels(e.Graphics);
            }
        }

        /// <summary>
        /// Lays out entries left to right, starting at x=2 and y=2, with the full control height
        /// less one. Each width is the measured title plus 16 plus 8, with a 10 px gap: a 50 px
        /// title at x=2 gives width 74, right 76, and the next entry at 86. The computed Bounds are
        /// what OnMouseMove hit-tests.
        /// </summary>
        private void DrawHorizontalPanels(Graphics canvas)
        {
            var font = new System.Drawing.Font("Tahoma", 8f);

            int textStart = 2;

            foreach (var entry in _entries)
            {
                var textBounds = canvas.MeasureString(entry.Title, font);

                const int imageSize = 16;
                const int imageBorderSpace = 10;

                var entryBounds = new Rectangle(textStart, 2, (int)textBounds.Width + imageSize + 8, this.Height-1);
                entry.Bounds = entryBounds;
                // In this layout the highlight depends on hover alone, unlike the vertical one.
                var over = _hoverEntry == entry;

                var entryPath = PathTools.CreateRoundRectangle(entryBounds, 3);
                if (over)
                {
                    canvas.FillPath(Brushes.Gainsboro, entryPath);
                }
                else
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(252, 252, 252)))
                    {
                        canvas.FillPath(brush, entryPath);
                    }
                }
                var flags = TextFormatFlags.HorizontalCenter |
                                        TextFormatFlags.VerticalCenter;
                var textColor = Color.DarkSlateGray;
                if (over)
                {
                    textColor = Color.Black;
                }

                var textRect = entryBounds;
                // The text area starts 20 px in, after the 16 px image and a 4 px gap.
                textRect.X = textRect.X + imageSize + 4;
                textRect.Width = textRect.Width - imageSize - 4;
                textRect.Y -= 1;
                TextRenderer.DrawText(canvas, entry.Title, font, textRect, textColor, Color.Transparent, flags);

                using (var pen = new Pen(Color.FromArgb(160, 160, 160)))
                {
                    canvas.DrawPath(pen, entryPath);
                }
                entryPath.Dispose();

                canvas.DrawImage(entry.Image, entryBounds.X + 3, entryBounds.Y + 3, imageSize, imageSize);

                textStart = entryBounds.Right + imageBorderSpace;
            }
        }

        /// <summary>
        /// Marks the cursor as inside and tries to slide out at once instead of waiting for the
        /// timer; SlideOutPanel still needs a hover entry and a hidden panel.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            _mouseInTaskWindow = true;
            SlideOutPanel();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            var mousePoint = new Point(e.X, e.Y);
            foreach (var entry in _entries)
            {
                // Hit-tests each entry with its bounds grown 2 px per side; the first match wins
                // and returns before base.OnMouseMove, so MouseMove is raised only when no entry
                // is hit.
                var bigger = entry.Bounds;
                bigger.Inflate(2, 2);
                if (bigger.Contains(mousePoint))
                {
                    HoverEntry = entry;
                    return;
                }
            }
            HoverEntry = null;
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Disposes the entry's content even when the entry was not in the list, then clears the
        /// panel's Entry.
        /// </summary>
        public void Close(TaskWindowEntry entry)
        {
            _entries.Remove(entry);
            if (entry.Content != null)
            {
                entry.Content.Dispose();
            }
            if (_slidePanel != null)
            {
                _slidePanel.Entry = null;
            }
        }

        /// <summary>
        /// Lays out entries top to bottom at x=2, spanning the control width. Each height is the
        /// measured title width plus 16, with a 4 px gap. Titles are drawn through raw GDI with the
        /// rotated font.
        /// </summary>
        private void DrawVerticalPanels(Graphics canvas)
        {
            var font = new System.Drawing.Font("Tahoma", 9f);
            int textStart = 0;
            foreach (var entry in _entries)
            {
                var textBounds = canvas.MeasureString(entry.Title, font);

                const int imageSize = 16;
                const int imageBorderSpace = 4;

                var entryBounds = new Rectangle(2, textStart, Width, (int)textBounds.Width + imageSize);
                entry.Bounds = entryBounds;
                // While the panel is shown and nothing is hovered, the panel's current entry stays
                // highlighted; while it is hidden, the hovered entry is.
                var over = (_slidePanel.Visible && _hoverEntry == null && _slidePanel.Entry == entry) ||
                           (!_slidePanel.Visible && _hoverEntry == entry);
                var entryPath = PathTools.CreateRoundRectangle(entryBounds, 3);
                if (over)
                {
                    canvas.FillPath(Brushes.Gainsboro, entryPath);
                }
                else
                {
                    using (var brush = new SolidBrush(Color.FromArgb(252, 252, 252)))
                    {
                        canvas.FillPath(brush, entryPath);
                    }
                }

                // The path fill comes before GetHdc and the border after ReleaseHdc, because the
                // Graphics can't be drawn on while its HDC is held.
                CreateVerticalFont(canvas);

                long hOldFont = canvas.GetHdc().ToInt64();
                // The previous font is kept so it can be selected back before the DC is released.
                IntPtr hFontOld = new IntPtr(SelectObject(new System.IntPtr(hOldFont), _verticalFont));

                RECT rect = new RECT();

                uint fuOptions;
                if (over)
                {
                    // Despite its name, this holds the OLE colour value passed to SetTextColor.
                    fuOptions = (uint)System.Drawing.ColorTranslator.ToOle(Color.Black);
                }
                else
                {
                    fuOptions = (uint)System.Drawing.ColorTranslator.ToOle(Color.DarkSlateGray);
                }

                SetTextColor(new System.IntPtr(hOldFont), fuOptions);

                // The text box starts 19 px below the entry top, clearing the 16 px image, and
                // moves 18 px right; the reference point is 2 px in from its left and halfway down
                // it.
                rect = new RECT(entryBounds);
                rect.top = rect.top + imageSize + 3;
                rect.left = rect.left + 18;
                rect.right = rect.right + 18;

                SetTextAlign(new System.IntPtr(hOldFont), 0x00000006);
                SetBkMode(new System.IntPtr(hOldFont), 1);
                ExtTextOut(new System.IntPtr(hOldFont), rect.left + 2, rect.top + (rect.Height / 2), 0, ref rect, entry.Title, (uint)entry.Title.Length, null);

                // Puts the original font back so the DC goes back to the Graphics as it was.
                SelectObject(new System.IntPtr(hOldFont), hFontOld); // select old font into hdc

                canvas.ReleaseHdc(new System.IntPtr(hOldFont));

                using (var pen = new Pen(Color.FromArgb(160, 160, 160)))
                {
                    canvas.DrawPath(pen, entryPath);
                }
                entryPath.Dispose();

                canvas.DrawImage(entry.Image, entryBounds.X + 3, entryBounds.Y + 2, imageSize, imageSize);

                // The next entry starts 4 px below this one.
                textStart = entryBounds.Bottom + imageBorderSpace;
            }
        }

        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                // On a change, builds a panel for the new direction and moves each content control
                // into it before disposing the old panel. Control.Dispose also disposes child
                // controls, so moving them first keeps them alive. Setting the same value does
                // nothing.
                if (_orientation != value)
                {
                    _orientation = value;
                    var oldPanel = _slidePanel;
                    CreateSlidePanel();
                    if (oldPanel != null)
                    {
                        foreach (var entry in _entries)
                        {
                            if (entry.Content != null)
                            {
                                entry.Content.Parent = _slidePanel;
                            }
                        }
                        oldPanel.VisibleChanged -= this.OnSlidePanelVisibleChanged;
                        oldPanel.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Ignores a null content. Otherwise the content fills the slide panel, and its Text
        /// changes feed the entry title, which repaints both the strip and the panel.
        /// </summary>
        public void AddEntry(string title, Image image, Control content)
        {
            if (content == null)
            {
                return;
            }

            var entry = new TaskWindowEntry(title, image, content);
            if (entry.Content != null)
            {
                entry.Content.Dock = DockStyle.Fill;
                entry.Content.Parent = _slidePanel;
                entry.Content.TextChanged += OnContentTextChanged;

                entry.TitleChanged += this.OnEntryTitleChanged;
            }
            _entries.Add(entry);
        }

        private void OnEntryTitleChanged(object sender, EventArgs e)
        {
            // Repaints both the panel and the strip synchronously, since both show the title.
            _slidePanel.Invalidate();
            _slidePanel.Update();

            Invalidate();
            Update();
        }

        private void OnContentTextChanged(object sender, EventArgs e)
        {
            // Updates the first entry whose content raised the event; the Title setter raises
            // TitleChanged only when the text really differs.
            foreach (var entry in _entries)
            {
                if (entry.Content == sender)
                {
                    entry.Title = entry.Content.Text;
                    return;
                }
            }
        }

        public IEnumerable<TaskWindowEntry> Entries
        {
            // Returns an array copy, so callers can call Close while they iterate.
            get { return _entries.ToArray(); }
        }

        private void CreateVerticalFont(Graphics canvas)
        {
            // A handle of zero means the font is not yet created, so a failed CreateFontIndirect,
            // which returns zero, is retried on the next paint.
            if (_verticalFont == IntPtr.Zero)
            {
                var logFont = new LOGFONT
                {
                    lfHeight = -11,
                    lfCharSet = 1, //DEFAULT_CHARSET (1)
                    lfOutPrecision = 0, //OUT_DEFAULT_PRECIS (0)
                    lfClipPrecision = 0, //CLIP_DEFAULT_PRECIS (0)
                    lfQuality = 0, //DEFAULT_QUALITY (0x00000000)
                    lfPitchAndFamily = 0, //DEFAULT_PITCH | FF_DONTCARE (0x00000000)
                    lfFaceName = "Tahoma",
                    lfEscapement = -900,
                    lfOrientation = -900
                };

                _verticalFont = CreateFontIndirect(logFont);
            }
        }

        public TaskWindowEntry HoverEntry
        {
            get
            {
                return _hoverEntry;
            }
            set
            {
                // On a change: bring the hovered content to the front of the panel, repaint,
                // restart the slide timer if the panel is hidden, then raise HoverEntryChanged.
                if (_hoverEntry != value)
                {
                    _hoverEntry = value;
                    if (_hoverEntry != null)
                    {
                        if (_hoverEntry.Content != null)
                        {
                            _hoverEntry.Content.BringToFront();
                        }
                    }

                    Invalidate();
                    Update();

                    if (_hoverEntry != null && !_slidePanel.Visible)
                    {
                        // Disabling before enabling restarts the countdown from the full system
                        // hover time.
                        _slideTimer.Enabled = false;
                        _slideTimer.Interval = SystemInformation.MouseHoverTime;
                        _slideTimer.Enabled = true;
                    }

                    if (HoverEntryChanged != null)
                    {
                        HoverEntryChanged(this, EventArgs.Empty);
                    }
                }

                var isThereAnyEntryPinned = false;

                // Check if there is any TaskEntry pinned
                foreach (var taskWindowEntry in _entries)
                {
                    if (taskWindowEntry.IsPinned)
                    {
                        isThereAnyEntryPinned = true;
                        break;
                    }
                }

                // Runs on every set, changed or not: with no hover, no pinned entry and the timer
                // idle, it arms the timer so the next tick can slide the panel back in.
                if (_hoverEntry == null && !isThereAnyEntryPinned && !_slideTimer.Enabled)
                {
                    _slideTimer.Interval = SystemInformation.MouseHoverTime;
                    _slideTimer.Enabled = true;
                }
            }
        }

        public event EventHandler HoverEntryChanged;

        private void OnSlideTimerTick(object sender, EventArgs e)
        {
            // Refreshes the mouse flags before deciding, so the decision uses the current cursor
            // position.
            UpdateHoverEntry();

            _slideTimer.Enabled = false;

            if (_slidePanel != null)
            {
                // Slides in only when nothing is hovered, the cursor is outside the panel, the
                // panel has a parent and it holds no mouse capture. Otherwise it tries to slide
                // out, which in turn requires the cursor in the strip, a hover entry and a hidden
                // panel.
                if (_hoverEntry == null && !_mouseInSliderPanel && _slidePanel.Parent != null && !_slidePanel.Capture)
                {
                    SlideInPanel(false);
                }
                else
                {
                    SlideOutPanel();
                }
            }
        }

        private void SlideOutPanel()
        {
            if (_mouseInTaskWindow && _hoverEntry != null && !_slidePanel.Visible)
            {
                // Places the panel just outside the container's right or bottom edge at full
                // height or width, then animates Left or Top inward over 150 ms. For Right=800 and
                // width 300, Left goes from 800 to 500.
                var loc = 0;
                string direction = string.Empty;
                if (_orientation == Orientation.Horizontal)
                {
                    _slidePanel.Left = _container.Right;
                    _slidePanel.Top = 0;
                    _slidePanel.Height = _container.Height;
                    loc = _container.Right - _slidePanel.Width;
                    direction = "Left";
                }
                else
                {
                    _slidePanel.Top = _container.Bottom;
                    _slidePanel.Left = 0;
                    _slidePanel.Width = _container.Width;
                    loc = _container.Bottom - _slidePanel.Height;
                    direction = "Top";
                }
                _slidePanel.Visible = true;
                _slidePanel.BringToFront();
                var manager = new TransitionManager();
                var t = new Transition(new TransitionType_EaseInEaseOut(150));
                t.add(_slidePanel, direction, loc);
                // The transition carries its own manager in Tag, so the completion handler can
                // dispose it.
                t.Tag = manager;
                t.TransitionCompletedEvent += this.OnSlideOutTransitionCompletedEvent;
                t.run(manager);
            }
        }

        /// <summary>
        /// Disposes the TransitionManager stored in the transition's Tag once the slide-out ends.
        /// </summary>
        private void OnSlideOutTransitionCompletedEvent(object sender, Transition.Args e)
        {
            var t = (Transition)sender;
            t.TransitionCompletedEvent -= this.OnSlideInTransitionCompleted;
            ((TransitionManager)t.Tag).Dispose();
        }

        /// <summary>
        /// `forceSlide` bypasses the hover and pin checks. The panel animates back to the
        /// container's right or bottom edge over 100 ms and is hidden only when the animation
        /// completes.
        /// </summary>
        public void SlideInPanel(bool forceSlide)
        {
            if (forceSlide || (_hoverEntry == null && !_slidePanel.IsPinned))
            {
                int loc = _container.Right;
                var direction = "Left";

                if (_orientation != Orientation.Horizontal)
                {
                    loc = _container.Bottom;
                    direction = "Top";
                }
                var manager = new TransitionManager();
                var t = new Transition(new TransitionType_EaseInEaseOut(100));
                t.add(_slidePanel, direction, loc);
                t.Tag = manager;
                t.TransitionCompletedEvent += this.OnSlideInTransitionCompleted;
                t.run(manager);
            }
        }

        private void OnSlideInTransitionCompleted(object sender, Transition.Args e)
        {
            // Hiding the panel stops the mouse-check timer, and the repaint refreshes the vertical
            // highlight, which depends on the panel's visibility.
            _slidePanel.Visible = false;
            var t = (Transition)sender;
            t.TransitionCompletedEvent -= this.OnSlideInTransitionCompleted;
            ((TransitionManager)t.Tag).Dispose();

            Invalidate();
            Update();
        }

        public DockingContainer DockingContainer
        {
            get { return _container; }
            set
            {
                _container = value;
                // Reparents the existing panel, so _slidePanel must already exist when this is
                // set.
                _slidePanel.Parent = _container;
            }
        }

        private void OnCheckMouseStatusTimerTick(object sender, EventArgs e)
        {
            UpdateHoverEntry();
        }

        private void UpdateHoverEntry()
        {
            // Cursor.Position is in screen coordinates and is converted to each control's client
            // space before testing. Hover is cleared only when the cursor is in neither the panel
            // nor the strip.
            var mp = Cursor.Position;
            _mouseInSliderPanel = _slidePanel.ClientRectangle.Contains(_slidePanel.PointToClient(mp));
            _mouseInTaskWindow = ClientRectangle.Contains(PointToClient(mp));

            if (!_mouseInSliderPanel && !_mouseInTaskWindow)
            {
                HoverEntry = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Setting the panel to null makes a repeated Dispose skip the panel and the slide
            // timer.
            if (_slidePanel != null)
            {
                _slideTimer.Dispose();
                _slidePanel.Dispose();
                _slidePanel = null;
            }
            if (_checkMouseStatusTimer != null)
            {
                _checkMouseStatusTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            UpdateHoverEntry();
            _slidePanel.UpdateEntry();

            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // While the panel is visible, leaving the strip keeps the hover; the mouse-check timer
            // clears it once the cursor has also left the panel.
            if (!_slidePanel.Visible)
            {
                HoverEntry = null;
            }
        }
    }
}

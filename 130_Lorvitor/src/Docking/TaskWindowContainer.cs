/*
 * Strip of task-window tabs, drawn horizontally or vertically, in which each tab opens a shared
 * slide panel that shows its content over the docking container. AddEntry parents each content
 * control to the slide panel and watches for title changes. Painting lays out the tabs and stores
 * their bounds, and mouse moves hit-test those bounds to set HoverEntry. HoverEntry starts a timer
 * set to the system hover time, and its tick eases the panel out or back in. A one-second timer
 * checks the cursor position, running only while the panel is visible.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using Docking.Win32;
using Transitions;
using System.Drawing.Drawing2D;

namespace Docking
{
    public class TaskWindowContainer : Control
    {
        #region DLLImport

        //Import GDI32.dll's CreateFontIndirect method to create a Font given a LOGFONT.
        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr CreateFontIndirect([In, MarshalAs(UnmanagedType.LPStruct)]
        LOGFONT lplf);

        //Import GDI32.dll's ExtTextOut method to draw our text.
        [DllImportAttribute("gdi32.dll", EntryPoint = "ExtTextOutW")]
        public static extern bool ExtTextOut(
            IntPtr hdc,
            int X,
            int Y,
            uint fuOptions,
            [In] ref RECT lprc,
            [MarshalAsAttribute(UnmanagedType.LPWStr)] string lpString,
            uint cbCount,
            [In] int[] lpDx);

        //Import GDI32.dll's SelectObject method to set our Font to the current DeviceContext.
        [DllImportAttribute("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        //Import GDI32.dll's SetTextColor method so we can reset the text colors after we are done with them.
        [DllImportAttribute("gdi32")]
        public static extern uint SetTextColor(IntPtr hDC, uint colorRef);

        //Import GDI32.dll's SetTextAlign method so we can determine how the string is aligned.
        [DllImport("gdi32.dll")]
        private static extern uint SetTextAlign(IntPtr hdc, uint fMode);

        //Import GDI32.dll's SetBkMode method to set the DeviceContext to transparent mode.  This allows us to
        //not have to worry about setting the background color of the text, allowing for a cleaner display.
        [DllImport("gdi32")]
        public static extern int SetBkMode(IntPtr hDC, int mode);

        #endregion

        /// <summary>
        /// The HoverEntry setter raises this delegate field directly after each change.
        /// </summary>
        private EventHandler _hoverEntryChanged;
        public event EventHandler HoverEntryChanged
        {
            add { _hoverEntryChanged = (EventHandler)Delegate.Combine(_hoverEntryChanged, value); }
            remove { _hoverEntryChanged = (EventHandler)Delegate.Remove(_hoverEntryChanged, value); }
        }

        /// <summary>
        /// Entries in tab order: painting lays them out in this order, and hit-testing takes the
        /// first one whose bounds contain the cursor.
        /// </summary>
        private List<TaskWindowEntry> _entries = new List<TaskWindowEntry>();
        private Orientation _orientation;
        /// <summary>
        /// One slide panel is shared by every entry. Each entry's content sits in it, and
        /// HoverEntry brings the current one to the front.
        /// </summary>
        private SlidePanel _slidePanel;
        /// <summary>
        /// _slideTimer is a one-shot delay set to the system mouse hover time;
        /// _checkMouseStatusTimer polls the cursor once a second while the panel is visible.
        /// </summary>
        private Timer _slideTimer;
        private Timer _checkMouseStatusTimer;
        DockingContainer _container;

        /// <summary>
        /// Cursor flags refreshed by UpdateHoverEntry from the screen position. The slide timer
        /// tick reads _mouseInSliderPanel, and SlideOutPanel requires _mouseInTaskWindow.
        /// </summary>
        bool _mouseInSliderPanel;
        bool _mouseInTaskWindow;
        /// <summary>
        /// Rotated GDI font handle, static so it is created once and shared by every container
        /// instance.
        /// </summary>
        static IntPtr _verticalFont = IntPtr.Zero;
        TaskWindowEntry _hoverEntry;

        public TaskWindowContainer()
        {

            // Double buffering together with AllPaintingInWmPaint and the empty OnPaintBackground
            // makes each repaint happen in a single OnPaint pass.
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            _slideTimer = new Timer();
            _slideTimer.Enabled = false;
            _slideTimer.Tick += OnSlideTimerTick;

            // Goes through the property setter, which builds a slide panel only when the value
            // differs from the field's current value.
            Orientation = Docking.Orientation.Horizontal;

            _checkMouseStatusTimer = new Timer();
            // Polls once a second; OnSlidePanelVisibleChanged enables it only while the slide
            // panel is shown.
            _checkMouseStatusTimer.Interval = 1000;
            _checkMouseStatusTimer.Enabled = false;
            _checkMouseStatusTimer.Tick += OnCheckMouseStatusTimerTick;

        }

        /// <summary>
        /// Builds a hidden slide panel for the side that matches the orientation: 300 px wide and
        /// anchored right when vertical, or 300 px high and anchored bottom when horizontal.
        /// Callers handle any previous panel.
        /// </summary>
        void CreateSlidePanel()
        {
            if (_orientation == Docking.Orientation.Vertical)
            {
                _slidePanel = new SlidePanel();
                _slidePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
                _slidePanel.Width = 300;
                _slidePanel.ParentTaskWindow = this;
                _slidePanel.Visible = false;
                // When called from the constructor, _container is still unset; the
                // DockingContainer setter re-parents the panel later.
                _slidePanel.Parent = _container;

                _slidePanel.VisibleChanged += OnSlidePanelVisibleChanged;
            }
            else
            {
                _slidePanel = new SlidePanel();
                _slidePanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                _slidePanel.Height = 300;
                _slidePanel.ParentTaskWindow = this;
                _slidePanel.Visible = false;
                _slidePanel.Parent = _container;

                _slidePanel.VisibleChanged += OnSlidePanelVisibleChanged;
            }
        }

        /// <summary>
        /// Ties the cursor poll to the panel's visibility, so polling runs only while content is
        /// shown.
        /// </summary>
        void OnSlidePanelVisibleChanged(object sender, EventArgs e)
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

            // Processes pending paint right after a resize, so the tabs are laid out again at the
            // new size.
            Update();
        }

        /// <summary>
        /// Left empty because OnPaint clears the whole client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Clears with the same near-white used for tabs that are not hovered, so those tabs
            // blend into the strip.
            e.Graphics.Clear(Color.FromArgb(252, 252, 252));

            if (Orientation == Orientation.Horizontal)
                DrawHorizontalPanels(e.Graphics);
            else
                DrawVerticalPanels(e.Graphics);
        }

        /// <summary>
        /// Lays tabs out left to right from x=2, each as wide as its measured title plus 24 px,
        /// with a 10 px gap between tabs. For a title measuring 60 px, the tab spans x 2..86 and
        /// the next one starts at 96. Each tab's rectangle is stored on its entry for hit-testing.
        /// </summary>
        void DrawHorizontalPanels(Graphics canvas)
        {
            Font font = new Font("Tahoma", 8.0F);

            int left = 2;
            foreach (TaskWindowEntry entry in _entries)
            {
                SizeF sz = canvas.MeasureString(entry.Title, font);

                int padding = 16;
                int h = 10;

                Rectangle rcTask = new Rectangle(left, 2, (int)sz.Width + padding + 8, Height - 1);
                entry.Bounds = rcTask;

                bool isHot = _hoverEntry == entry;

                GraphicsPath gpBorder = PathTools.CreateRoundRectangle(rcTask, 3);

                if (isHot)
                {
                    canvas.FillPath(Brushes.Gainsboro, gpBorder);
                }
                else
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(252, 252, 252)))
                    {
                        canvas.FillPath(brush, gpBorder);
                    }
                }

                TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

                Color textColor = Color.DarkSlateGray;
                if (isHot)
                    textColor = Color.Black;

                // The text area starts 20 px in, leaving room for the 16 px icon drawn at X+3, and
                // is lifted by one pixel.
                Rectangle rcText = rcTask;
                rcText.X += 20;
                rcText.Width -= 20;
                rcText.Y -= 1;

                TextRenderer.DrawText(canvas, entry.Title, font, rcText, textColor, Color.Transparent, flags);

                using (Pen pen = new Pen(Color.FromArgb(160, 160, 160)))
                {
                    canvas.DrawPath(pen, gpBorder);
                }

                gpBorder.Dispose();

                // The icon is drawn after the border so it stays on top of it.
                canvas.DrawImage(entry.Image, rcTask.X + 3, rcTask.Y + 3, 16, 16);

                left = rcTask.Right + h;
            }
        }

        /// <summary>
        /// A press marks the cursor as inside the strip, which SlideOutPanel requires, so clicking
        /// a hovered tab opens the panel at once without waiting for the timer.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            _mouseInTaskWindow = true;
            SlideOutPanel();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            foreach (TaskWindowEntry entry in _entries)
            {
                Rectangle rc = entry.Bounds;
                // Bounds are inflated by 2 px on every side to widen the hit area. The first entry
                // hit wins, and the method returns before the base handler runs.
                rc.Inflate(2, 2);

                if (rc.Contains(pt))
                {
                    HoverEntry = entry;
                    return;
                }
            }

            // With no tab under the cursor the hover is cleared, which can start the slide-in
            // timer in the setter.
            HoverEntry = null;

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Unlike RemoveEntry, this disposes the content instead of un-parenting it, and it clears
        /// the slide panel's current entry.
        /// </summary>
        public void Close(TaskWindowEntry entry)
        {
            _entries.Remove(entry);
            if (entry.Content != null)
                entry.Content.Dispose();

            if (_slidePanel != null)
                _slidePanel.Entry = null;
        }

        /// <summary>
        /// Stacks tabs top to bottom from y=0, each as wide as the control and as tall as its
        /// title's measured width plus 16 px, with 10 px gaps. For an 80 px title the tab spans y
        /// 0..96 and the next one starts at 106.
        /// </summary>
        void DrawVerticalPanels(Graphics canvas)
        {
            Font font = new Font("Tahoma", 9.0F);

            int top = 0;
            foreach (TaskWindowEntry entry in _entries)
            {
                SizeF sz = canvas.MeasureString(entry.Title, font);

                int padding = 16;
                int h = 10;

                Rectangle rcTask = new Rectangle(2, top, this.Width, (int)sz.Width + padding);
                entry.Bounds = rcTask;

                // While the panel is open and nothing is hovered, the tab whose entry the panel
                // shows stays highlighted; otherwise the hovered tab is highlighted.
                bool isHot = false;
                if (_slidePanel.Visible && _hoverEntry == null)
                {
                    if (_slidePanel.Entry == entry)
                        isHot = true;
                }
                else if (_hoverEntry == entry)
                    isHot = true;

                GraphicsPath gpBorder = PathTools.CreateRoundRectangle(rcTask, 3);

                if (isHot)
                {
                    canvas.FillPath(Brushes.Gainsboro, gpBorder);
                }
                else
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(252, 252, 252)))
                    {
                        canvas.FillPath(brush, gpBorder);
                    }
                }

                // Makes sure the shared rotated font exists before the device context is taken.
                CreateVerticalFont(canvas);

                // The Graphics object must not be drawn on between GetHdc and ReleaseHdc. That is
                // why the path fill comes before this call and the border and icon come after the
                // release.
                IntPtr hDC = canvas.GetHdc();

                // The previous font is kept and selected back in after drawing, so the device
                // context is handed back with its own font.
                IntPtr hOldFont = SelectObject(hDC, _verticalFont);
                Docking.Win32.RECT rect = new Docking.Win32.RECT();
                //tag the RECT with the text and placement we want
                uint textColor;
                if (isHot)
                    textColor = (uint)ColorTranslator.ToOle(Color.Black);
                else
                    textColor = (uint)ColorTranslator.ToOle(Color.DarkSlateGray);

                uint oldColor = SetTextColor(hDC, textColor);

                // The text box starts below the icon area and is shifted 18 px right; with the
                // rotated font, the text runs downward from that point.
                rect = new Docking.Win32.RECT(rcTask);
                rect.top += padding + 3;
                rect.left += 18;
                rect.right += 18;

                SetTextAlign(hDC, (uint)6);
                SetBkMode(hDC, 1);

                //make the GDI call to draw the vertically down text
                ExtTextOut(hDC, rect.left + 2, rect.top + rect.Height / 2, 0, ref rect, entry.Title, (uint)entry.Title.Length, null);

                SelectObject(hDC, hOldFont);

                canvas.ReleaseHdc();

                using (Pen pen = new Pen(Color.FromArgb(160, 160, 160)))
                {
                    canvas.DrawPath(pen, gpBorder);
                }

                gpBorder.Dispose();

                // The icon sits at the top of the tab, above the text, which starts padding + 3 px
                // further down.
                canvas.DrawImage(entry.Image, rcTask.X + 3, rcTask.Y + 2, 16, 16);

                top = rcTask.Bottom + h;
            }
        }

        /// <summary>
        /// Changing orientation builds a new slide panel, moves every entry's content into it, then
        /// unhooks and disposes the old panel. The content has to be moved first, because disposing
        /// a control also disposes its child controls.
        /// </summary>
        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                if (_orientation != value)
                {
                    _orientation = value;
                    SlidePanel oldPanel = _slidePanel;
                    CreateSlidePanel();
                    if (oldPanel != null)
                    {
                        foreach (TaskWindowEntry entry in _entries)
                        {
                            if (entry.Content != null)
                                entry.Content.Parent = _slidePanel;
                        }
                        oldPanel.VisibleChanged -= OnSlidePanelVisibleChanged;
                        oldPanel.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Takes the content out of the panel and unhooks both handlers that AddEntry attached. The
        /// content itself is not disposed.
        /// </summary>
        public void RemoveEntry(TaskWindowEntry entry)
        {
            if (entry != null)
            {
                if (entry.Content != null)
                {
                    entry.Content.Parent = null;
                    entry.Content.TextChanged -= OnContentTextChanged;
                }

                entry.TitleChanged -= OnEntryTitleChanged;
                _entries.Remove(entry);
            }
        }

        /// <summary>
        /// A null content returns at once, so no entry is added for it.
        /// </summary>
        public void AddEntry(string title, Image image, Control content)
        {
            if (content == null)
                return;

            TaskWindowEntry entry = new TaskWindowEntry();
            entry.Title = title;
            entry.Image = image;
            entry.Content = content;

            if (content == null)
            {
                entry.Content = new EmptyContentControl(entry);
                entry.Content.BackColor = Color.AntiqueWhite;
            }

            if (entry.Content != null)
            {
                // Content fills the slide panel, where all entries' contents are stacked;
                // HoverEntry brings the current one to the front.
                entry.Content.Dock = DockStyle.Fill;
                entry.Content.Parent = _slidePanel;
                entry.Content.TextChanged += OnContentTextChanged;
                entry.TitleChanged += OnEntryTitleChanged;
            }

            _entries.Add(entry);
        }

        /// <summary>
        /// Repaints the panel and the strip synchronously, because tab sizes depend on their
        /// titles.
        /// </summary>
        void OnEntryTitleChanged(object sender, EventArgs e)
        {
            _slidePanel.Invalidate();
            _slidePanel.Update();
            Invalidate();
            Update();
        }

        /// <summary>
        /// Copies the changed content's Text into the matching entry's Title; only the first
        /// matching entry is updated.
        /// </summary>
        void OnContentTextChanged(object sender, EventArgs e)
        {
            foreach (TaskWindowEntry entry in _entries)
            {
                if (entry.Content == sender)
                {
                    entry.Title = entry.Content.Text;
                    break;
                }
            }
        }

        public IEnumerable<TaskWindowEntry> Entries
        {
            get
            {
                // Returns a copy, so callers can go on enumerating while entries are added or
                // removed.
                return _entries.ToArray();
            }
        }

        /// <summary>
        /// Creates the font handle only once; later calls, from any instance, reuse it. A negative
        /// lfHeight of -11 asks for an 11-unit character height, and negative escapement and
        /// orientation turn the text so it reads top to bottom.
        /// </summary>
        void CreateVerticalFont(Graphics canvas)
        {
            if (_verticalFont == System.IntPtr.Zero)
            {
                LOGFONT font = new LOGFONT();
                font.lfHeight = -11;
                font.lfCharSet = FontCharSet.DEFAULT_CHARSET;
                font.lfOutPrecision = FontPrecision.OUT_DEFAULT_PRECIS;
                font.lfClipPrecision = FontPrecision.CLIP_DEFAULT_PRECIS;
                font.lfQuality = (byte)FontQuality.DEFAULT_QUALITY;
                font.lfPitchAndFamily = (byte)FontPitchFamily.DEFAULT_PITCH;
                font.lfFaceName = "Tahoma";
                font.lfEscapement = -900; // angle is in tenths of a degree: 900 = 90°
                font.lfOrientation = -900;

                _verticalFont = CreateFontIndirect(font);
            }
        }

        /// <summary>
        /// A new value brings its content to the front and repaints. If the panel is closed, it
        /// restarts the slide timer at the system hover time, so the panel opens only after the
        /// cursor rests on a tab. Then, even when the value is unchanged, the timer is started if
        /// nothing is hovered, no entry is pinned and the timer is idle, so the panel can slide
        /// back in.
        /// </summary>
        public TaskWindowEntry HoverEntry
        {
            get { return _hoverEntry; }
            set
            {
                if (_hoverEntry != value)
                {
                    _hoverEntry = value;
                    if (_hoverEntry != null && _hoverEntry.Content != null)
                        _hoverEntry.Content.BringToFront();

                    Invalidate();
                    Update();

                    if (_hoverEntry != null && !_slidePanel.Visible)
                    {
                        _slideTimer.Enabled = false;
                        _slideTimer.Interval = SystemInformation.MouseHoverTime;
                        _slideTimer.Enabled = true;
                    }

                    if (_hoverEntryChanged != null)
                        _hoverEntryChanged(this, EventArgs.Empty);
                }

                bool hasPinned = false;
                foreach (TaskWindowEntry entry in _entries)
                {
                    if (entry.IsPinned)
                    {
                        hasPinned = true;
                        break;
                    }
                }

                if (_hoverEntry == null && !hasPinned && !_slideTimer.Enabled)
                {
                    _slideTimer.Interval = SystemInformation.MouseHoverTime;
                    _slideTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Refreshes the cursor state and stops the one-shot timer. It slides the panel in when
        /// nothing is hovered, the cursor is outside the panel, and the panel has a parent and does
        /// not hold the mouse capture. Otherwise it calls SlideOutPanel, which acts only when the
        /// cursor is in the strip over a tab and the panel is hidden.
        /// </summary>
        void OnSlideTimerTick(object sender, EventArgs e)
        {
            UpdateHoverEntry();

            _slideTimer.Enabled = false;
            if (_slidePanel != null)
            {
                if (_hoverEntry == null && !_mouseInSliderPanel && _slidePanel.Parent != null && !_slidePanel.Capture)
                    SlideInPanel(false);
                else
                    SlideOutPanel();
            }
        }

        /// <summary>
        /// Places the hidden panel just outside the container's right or bottom edge, then eases
        /// its Left or Top inward over 150 ms. In the vertical case, with container Right 800 and
        /// panel width 300, the panel starts at Left 800 and moves to 500.
        /// </summary>
        void SlideOutPanel()
        {
            if (_mouseInTaskWindow && _hoverEntry != null && !_slidePanel.Visible)
            {
                int left = 0;
                string property = string.Empty;
                if (_orientation == Orientation.Vertical)
                {
                    _slidePanel.Left = _container.Right;
                    _slidePanel.Top = 0;
                    _slidePanel.Height = _container.Height;
                    left = _container.Right - _slidePanel.Width;
                    property = "Left";
                }
                else
                {
                    _slidePanel.Top = _container.Bottom;
                    _slidePanel.Left = 0;
                    _slidePanel.Width = _container.Width;
                    left = _container.Bottom - _slidePanel.Height;
                    property = "Top";
                }

                _slidePanel.Visible = true;
                _slidePanel.BringToFront();

                TransitionManager manager = new TransitionManager();
                Transition transition = new Transition(new TransitionType_EaseInEaseOut(150));
                transition.add(_slidePanel, property, left);
                // The manager travels in Tag so the completion handler can get it back and dispose
                // it.
                transition.Tag = manager;
                transition.TransitionCompletedEvent += OnSlideOutTransitionCompletedEvent;
                transition.run(manager);
            }
        }
        private void OnSlideOutTransitionCompletedEvent(object sender, Transition.Args e)
        {
            Transition transition = (Transition)sender;
            transition.TransitionCompletedEvent -= OnSlideInTransitionCompleted;
            TransitionManager manager = (TransitionManager)transition.Tag;
            manager.Dispose();
        }
        /// <summary>
        /// Eases the panel back to the container's right or bottom edge over 100 ms. Without
        /// forceSlide it moves only when nothing is hovered and the panel is not pinned; the
        /// completion handler then hides it.
        /// </summary>
        public void SlideInPanel(bool forceSlide)
        {
            if (forceSlide || (_hoverEntry == null && !_slidePanel.IsPinned))
            {
                int left = _container.Right;
                string property = "Left";
                if (_orientation == Orientation.Horizontal)
                {
                    left = _container.Bottom;
                    property = "Top";
                }

                TransitionManager manager = new TransitionManager();
                Transition transition = new Transition(new TransitionType_EaseInEaseOut(100));
                transition.add(_slidePanel, property, left);
                transition.Tag = manager;
                transition.run(manager);
                transition.TransitionCompletedEvent += OnSlideInTransitionCompleted;
            }
        }
        private void OnSlideInTransitionCompleted(object sender, Transition.Args e)
        {
            Transition transition = (Transition)sender;
            transition.TransitionCompletedEvent -= OnSlideInTransitionCompleted;
            TransitionManager manager = (TransitionManager)transition.Tag;
            manager.Dispose();
            // The panel is hidden only after the animation ends, which also stops the cursor poll
            // through OnSlidePanelVisibleChanged. The strip then repaints to drop the highlight.
            _slidePanel.Visible = false;

            Invalidate();
            Update();
        }

        /// <summary>
        /// Setting the container re-parents the existing slide panel so that it overlays the new
        /// container.
        /// </summary>
        public DockingContainer DockingContainer
        {
            get { return _container; }
            set
            {
                _container = value;
                _slidePanel.Parent = _container;
            }
        }

        void OnCheckMouseStatusTimerTick(object sender, EventArgs e)
        {
            UpdateHoverEntry();
        }

        /// <summary>
        /// Checks the screen cursor against both the panel and the strip. The hover is cleared only
        /// when the cursor is in neither, and that can start the slide-in timer.
        /// </summary>
        void UpdateHoverEntry()
        {
            Point ptScreen = Cursor.Position;
            _mouseInSliderPanel = _slidePanel.ClientRectangle.Contains(_slidePanel.PointToClient(ptScreen));
            _mouseInTaskWindow = this.ClientRectangle.Contains(PointToClient(ptScreen));

            if (!_mouseInSliderPanel && !_mouseInTaskWindow)
            {
                HoverEntry = null;
            }
        }

        /// <summary>
        /// Disposes both timers and the panel before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_slidePanel != null)
            {
                _slideTimer.Dispose();
                _slidePanel.Dispose();
                _slidePanel = null;
            }

            if (_checkMouseStatusTimer != null)
                _checkMouseStatusTimer.Dispose();

            base.Dispose(disposing);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Refreshes the cursor flags on entry, then calls the panel's UpdateEntry before the
            // base handler runs.
            UpdateHoverEntry();
            _slidePanel.UpdateEntry();

            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // On leave, the hover is cleared only while the panel is hidden; while it is open, the
            // timers decide from the cursor position.
            if (!_slidePanel.Visible)
                HoverEntry = null;
        }
    }
}

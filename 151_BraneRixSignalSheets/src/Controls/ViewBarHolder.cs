/*
 * Hosts one tool view's control, either docked inside a ViewDockArea or floating in a separate
 * tool window, and paints its title strip with pin, maximize and close buttons. The tool view
 * plugin holds the shared state: its DockLocation serves as this holder's DockStyle, and its
 * ParentBounds, IsPinned and IsMaximized values are written back as the user acts. A press starts
 * mouse capture. While captured, a move either widens the holder from its right edge or drags it,
 * floating it once the pointer leaves the preferred area. Moving a floating window by its title
 * near a dock area docks it again. Whether the holder floats is read from which parent the hosted
 * control currently has.
 */
using Lorvitor.CommonImages;

namespace BraneRix.SignalSheets.Controls
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using Lorvitor.ApplicationModel;

    [DesignTimeVisible(false   )]
    public class ViewBarHolder : UserControl, IComparable<ViewBarHolder>
    {
        #region DockLocation enum

        /// <summary>
        /// Result of HitTest: the side of the hosted control a point lies on, or Floating when the
        /// point is inside it. None marks a drag whose side has not yet been tested.
        /// </summary>
        public enum DockLocation : byte
        {
            Top = 0x1,
            Left = 0x2,
            Bottom = 0x3,
            Right = 0x4,
            Floating = 0x5,
            None = 0x6
        }

        #endregion

        /// <summary>
        /// Floating window, created on first use by FloatForm and set back to null when the tool
        /// view closes.
        /// </summary>
        private Form m_form;
        private readonly Control m_control;
        /// <summary>
        /// Area the holder returns to on double-click, and whose bounds decide when a drag floats
        /// it. It starts as the manager's Top or Bottom area.
        /// </summary>
        private ViewDockArea m_preferredDockedArea;

        private bool m_mouseInCloseButton;
        private bool m_mouseInSettingsBounds;
        private bool m_mouseInPinBounds;
        private bool m_mouseInTitleBounds;
        /// <summary>
        /// Bounds kept before maximizing and restored when the maximize button is pressed again.
        /// </summary>
        private Rectangle m_unDockedBounds;
        private readonly bool m_canMaximize;
        private readonly IToolViewPlugin m_plugin;
        private readonly IWorkspace m_workspace;
        /// <summary>
        /// Width when the drag began. A right-edge resize adds the pointer's horizontal travel to
        /// it.
        /// </summary>
        private int m_initialDragSize;
        private Point m_ptStart;
        /// <summary>
        /// Offset of the grab point from the holder's or window's top-left, kept so the dragged
        /// item stays under the pointer without jumping.
        /// </summary>
        private Point m_titleDelta;
        /// <summary>
        /// Region the current drag started in. It stays None until the first move of a drag
        /// computes it.
        /// </summary>
        private DockLocation m_currentHitTest;
        private const string Ellipsis = "…";
        /// <summary>
        /// Width of the ellipsis in the title font, measured once and reserved whenever a title is
        /// cut short.
        /// </summary>
        private readonly float m_ellipsisWidth;

        #region Constructor / Destructor

        private ViewBarHolder()
        {
            using (var f = new Font("Tahoma", 7f, FontStyle.Regular))
            {
                m_ellipsisWidth = CreateGraphics().MeasureString(Ellipsis, f).Width;
            }
        }

        public ViewBarHolder(
            IToolViewPlugin toolView,
            IWorkspace workspace,
            ViewDockManager dm,
            Control dockControl) : this()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);

            m_workspace = workspace;

            m_plugin = toolView;
            toolView.VisibleChanged += OnToolViewVisibilityChanged;
            toolView.Closing += OnToolViewClosing;

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);

            m_control = dockControl;

            m_canMaximize = toolView.CanMaximize;

            // The 14-pixel top pad leaves room for the title strip painted in OnPaint, and the
            // hosted control fills the rest.
            DockPadding.All = 1;
            DockPadding.Top = 14;
            DockPadding.Right = 2;

            // Empty saved bounds mean there is no earlier size, so the dock control's size is used
            // instead.
            if (toolView.ParentBounds.Size == Size.Empty)
            {
                Size = dockControl.Size;
            }
            else
            {
                Size = toolView.ParentBounds.Size;
            }

            // The holder starts filled only when the view can maximize and both flags are set. The
            // current bounds are kept for the later restore.
            if (m_canMaximize && toolView.StartMaximized && toolView.IsMaximized)
            {
                m_unDockedBounds = Bounds;
                Dock = DockStyle.Fill;
            }

            // Only a view docked at the bottom prefers the Bottom area. Every other DockLocation
            // falls back to Top.
            if (toolView.DockLocation == DockStyle.Bottom)
            {
                m_preferredDockedArea = dm.Bottom;
            }
            else
            {
                m_preferredDockedArea = dm.Top;
            }

            Text = m_control.Text;
            Font = new Font("Tahoma", 7f, FontStyle.Bold);
            // Keeps the title in step with the hosted control's text.
            m_control.TextChanged += _control_TextChanged;
            m_control.Dock = DockStyle.Fill;
            Controls.Add(m_control);
        }

        #endregion

        #region overrides - events / dispose / paint

        protected override void OnSizeChanged(EventArgs e)
        {
            // Size changes made while unparented, such as those in the constructor, are neither
            // passed to the base class nor saved in the plugin's ParentBounds.
            if (Parent != null)
            {
                base.OnSizeChanged(e);
                m_plugin.ParentBounds = Bounds;
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Every move updates the plugin's ParentBounds.
            m_plugin.ParentBounds = Bounds;
        }

        public Point TitleDelta => m_titleDelta;

        public Size DockedSize => m_control.Size;

        protected override void OnDoubleClick(EventArgs e)
        {
            // Docked: the holder and its control move into the floating window. Floating: both
            // return to the preferred area.
            if (IsDocked)
            {
                Location = Point.Empty;
                DockStyle = DockStyle.None;

                FloatForm.Visible = true;
                // A window still at its minimum size is given the holder's size.
                if (FloatForm.Size == FloatForm.MinimumSize)
                {
                    FloatForm.Size = Size;
                }

                Form owner = Parent.FindForm();
                // Once the control's parent is the form, IsFloating reports true.
                Parent = FloatForm;
                m_control.Parent = FloatForm;
                m_control.BringToFront();
                FloatForm.Owner = owner;
            }
            else
            {
                ViewDockArea area = PreferredDockedArea;
                // Putting the control back into the holder is what makes IsDocked true again.
                m_control.Parent = this;

                DockStyle = area.Dock;
                FloatForm.Visible = false;

                if (Parent != PreferredDockedArea)
                {
                    Parent = PreferredDockedArea;
                }
                area.Update();
            }
        }

        private void OnToolViewVisibilityChanged(object sender, EventArgs e)
        {
            if (m_form != null && !m_form.IsDisposed)
            {
                // The window is shown only when the view is undocked, visible, and its control
                // currently sits in the window.
                bool val = m_plugin.DockLocation == DockStyle.None && m_plugin.IsVisible;
                if (!IsFloating)
                {
                    val = false;
                }

                m_form.Visible = val;
            }
        }

        private void OnToolViewClosing(object sender, EventArgs e)
        {
            if (m_form != null && !m_form.IsDisposed)
            {
                // A single-instance view's control is moved back into the holder, so it is no
                // longer inside the window being closed.
                if (m_plugin.SingleInstance && m_plugin.Control != null)
                {
                    m_plugin.Control.Parent = this;
                }
                // m_form is cleared before Close, so during the close this window is no longer the
                // holder's window and a later FloatForm call builds a new one.
                Form formToClose = m_form;
                m_form = null;
                formToClose.Close();
            }
        }

        /// <summary>
        /// Floating is decided by the control's parent, not by visibility. While m_form is null, a
        /// control that has a parent counts as docked.
        /// </summary>
        private bool IsFloating => m_control.Parent == m_form;
        private bool IsDocked => !IsFloating;

        private void _control_TextChanged(object sender, EventArgs e)
        {
            Title = m_control.Text;
        }

        /// <summary>
        /// The window starts hidden and is sized to the holder, or to the plugin's DefaultSize when
        /// the holder has no size.
        /// </summary>
        private void CreateFloatForm()
        {
            m_form = new ToolWindowForm
            {
                Visible = false,
                TopLevel = true
            };

            if (Size == Size.Empty)
            {
                m_form.ClientSize = m_plugin.DefaultSize;
            }
            else
            {
                m_form.ClientSize = Size;
            }

            Form owner = FindForm();

            // Doubled ampersands in the title become a single one in the window caption.
            m_form.Text = Title.Replace("&&", "&");
            m_form.Owner = owner;
            m_form.LocationChanged += OnFormLocationChanged;
            m_form.FormClosing += OnFormClosing;
        }

        /// <summary>
        /// Closing the window for any reason removes the view from the workspace.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            m_workspace.ToolViews.RemoveView(m_plugin, true);
        }

        /// <summary>
        /// Docks the view again when the window moves while the pointer is in the window's top 40
        /// pixels and the dock manager finds a closest area.
        /// </summary>
        private void OnFormLocationChanged(object sender, EventArgs e)
        {
            Point screenPoint = Cursor.Position;
            Rectangle formBounds = m_form.Bounds;

            // modify height so that it only considers the title bar
            formBounds.Height = 40;

            // Example: for a window at Y 200, pointer Y values 200 to 239 qualify. A lower pointer
            // leaves the window floating.
            if (!formBounds.Contains(screenPoint))
            {
                return;
            }

            ViewDockManager dm = DockManager;
            if (dm != null)
            {
                Point location = Cursor.Position;
                ViewDockArea area = dm.GetClosestArea(location);
                if (area != null)
                {
                    // The grab offset is taken only while the window is still shown, before it is
                    // hidden below.
                    if (m_form.Visible)
                    {
                        m_titleDelta = new Point(location.X - m_form.Left, location.Y - m_form.Top);
                    }

                    FloatForm.Visible = false;
                    area.Open();
                    DockStyle = area.Dock;
                    m_preferredDockedArea = area;

                    Point clientPoint = area.PointToClient(location);

                    // A zero width or height is replaced by the plugin's default size.
                    if (Width == 0 || Height == 0)
                    {
                        Size = m_plugin.DefaultSize;
                    }

                    m_control.Parent = this;
                    Parent = area;
                    Parent.Parent.Update();
                    m_workspace.ToolViews.AddView(m_workspace.ActiveSignalSheet, m_plugin, false, false);
                    // Places the holder so the grab point stays under the pointer horizontally, at
                    // the pointer's height.
                    Location = new Point(clientPoint.X - m_titleDelta.X, clientPoint.Y);
                    // Marks the drag as a title drag and captures the mouse, so later moves go
                    // through OnMouseMove and HandleHolderMouseDrag as a docked drag.
                    m_currentHitTest = DockLocation.Top;
                    m_ptStart = area.PointToClient(location);
                    m_initialDragSize = DockedSize.Width;

                    BringToFront();
                    area.PerformLayout();
                    Capture = true;
                }
            }
        }

        public Control Control => m_control;

        public int DockPosition => Left;

        public ViewDockArea PreferredDockedArea => m_preferredDockedArea;

        public Form FloatForm
        {
            get
            {
                if (m_form == null)
                {
                    CreateFloatForm();
                }
                return m_form;
            }
        }

        public string Title
        {
            get { return Text; }
            set
            {
                Text = value;
                if (m_form != null)
                {
                    m_form.Text = value;
                }
                Invalidate();
            }
        }

        public DockStyle DockStyle
        {
            // Reads and writes the plugin stored in the hosted control's Tag, so that Tag must
            // hold an IToolViewPlugin.
            get => (m_control.Tag as IToolViewPlugin).DockLocation;
            set => (m_control.Tag as IToolViewPlugin).DockLocation = value;
        }

        /// <summary>
        /// Looked up from the active signal sheet on every call. It is null when no sheet is active
        /// or the sheet's control is not a SignalSheetContainer.
        /// </summary>
        public ViewDockManager DockManager
        {
            get
            {
                ISignalSheet selectedSignalSheet = m_workspace.ActiveSignalSheet;

                if (selectedSignalSheet != null)
                {
                    if (selectedSignalSheet.Control is SignalSheetContainer container)
                    {
                        return container.DockManger;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Checks run in order: inside the control, above it, below it, left of it; anything else
        /// is Right. Example: with padding of 1 on the left, 14 on top and 2 on the right, a point
        /// at Y 5 is Top, and a point below the title in the rightmost two pixels is Right.
        /// </summary>
        public DockLocation HitTest(Point point)
        {
            if (m_control.Bounds.Contains(point))
            {
                return DockLocation.Floating;
            }

            if (point.Y <= m_control.Bounds.Top)
            {
                return DockLocation.Top;
            }

            if (point.Y >= m_control.Bounds.Bottom)
            {
                return DockLocation.Bottom;
            }

            if (point.X < m_control.Bounds.Left)
            {
                return DockLocation.Left;
            }

            return DockLocation.Right;
        }

        protected override void Dispose(bool disposing)
        {
            // The floating window is disposed here as well, because it is not a child of this
            // control.
            if (m_form != null)
            {
                m_form.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            // While the floating window is visible, the title strip is not painted here.
            if (m_form == null || !m_form.Visible)
            {
                e.Graphics.SetClip(e.ClipRectangle);
                // Title strip 14 pixels high, matching the top padding.
                var rect = new Rectangle(0, 0, Width - 2, 14);

                e.Graphics.FillRectangle(SystemBrushes.Control, rect);
                if (m_mouseInTitleBounds)
                {
                    using (Brush backgroundBrush = new SolidBrush(Color.FromArgb(20, Color.CornflowerBlue)))
                    {
                        e.Graphics.FillRectangle(backgroundBrush, rect);
                    }
                }

                Color lineColor = Color.LightGray;
                using (var pen = new Pen(lineColor))
                {
                    e.Graphics.DrawLine(pen, 0, rect.Bottom - 1, rect.Width, rect.Bottom - 1);
                }

                Rectangle topRect = rect;
                // The gloss gradient covers the top half, 7 pixels. LinearGradientBrush throws on
                // an empty rectangle, so painting stops there instead.
                topRect.Height = topRect.Height / 2;
                if (topRect.Width == 0 || topRect.Height == 0)
                {
                    return;
                }

                var brush = new LinearGradientBrush(topRect, Color.Transparent, Color.FromArgb(120, Color.White), 90f);
                brush.SetSigmaBellShape(0.37f);
                e.Graphics.FillRectangle(brush, topRect);

                rect.X += 3;
                // The title runs from 3 pixels in up to the pin button.
                rect.Width = PinButtonBounds.X - rect.X;
                DrawTitle(e.Graphics, Text, rect, Color.Black);
                DrawCloseButton(e.Graphics, CloseButtonBounds, Pens.Black);

                if (m_canMaximize)
                {
                    DrawMaximizeButton(e.Graphics, SettingsButtonBounds);
                }

                if (m_plugin.IsPinned)
                {
                    e.Graphics.DrawImageUnscaled(Images.Pinned_Hover, PinButtonBounds);
                }
                else if (m_mouseInPinBounds)
                {
                    e.Graphics.DrawImageUnscaled(Images.Unpinned_Hover, PinButtonBounds);
                }
                else
                {
                    e.Graphics.DrawImageUnscaled(Images.Unpinned, PinButtonBounds);
                }

                // Draw rectangle
                Rectangle rect2 = ClientRectangle;
                rect2.Width--;
                rect2.Height--;
                using (var pen = new Pen(lineColor))
                {
                    e.Graphics.DrawRectangle(pen, rect2);
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Buttons are laid out right to left: close at Width − 15, maximize 12 pixels left of it,
        /// and pin 11 pixels further left and 2 lower. Example: Width 200 puts close at X 185,
        /// maximize at 173 and pin at 162, or pin at 174 when there is no maximize button.
        /// </summary>
        private Rectangle CloseButtonBounds => new Rectangle(Width - 15, 2, 10, 10);

        private Rectangle SettingsButtonBounds
        {
            get
            {
                Rectangle result = CloseButtonBounds;
                result.X -= result.Width + 2;
                return result;
            }
        }

        private Rectangle PinButtonBounds
        {
            get
            {
                Rectangle result = m_canMaximize ? SettingsButtonBounds : CloseButtonBounds;
                result.Y += 2;
                result.X -= result.Width + 1;
                return result;
            }
        }

        /// <summary>
        /// Maximized means the holder fills its parent.
        /// </summary>
        public bool IsMaximized => Dock == DockStyle.Fill;

        protected override void OnMouseLeave(EventArgs e)
        {
            Cursor = Cursors.Default;
            if (m_mouseInTitleBounds)
            {
                m_mouseInTitleBounds = false;
                Invalidate();
            }
            if (m_mouseInPinBounds)
            {
                m_mouseInPinBounds = false;
                Invalidate(PinButtonBounds);
            }

            if (m_mouseInSettingsBounds)
            {
                m_mouseInSettingsBounds = false;
                Invalidate(SettingsButtonBounds);
            }
            if (m_mouseInCloseButton)
            {
                m_mouseInCloseButton = false;
                Invalidate(CloseButtonBounds);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While captured, a move is a drag. Its side is fixed on the first move after
            // StartDragging reset it to None.
            if (Capture && !IsMaximized)
            {
                if (m_currentHitTest == DockLocation.None)
                {
                    m_currentHitTest = HitTest(new Point(e.X, e.Y));
                }

                HandleHolderMouseDrag(e);
            }
            else if ((e.Button == MouseButtons.None))
            {
                // Repaints the whole holder once when the pointer first moves anywhere except the
                // right two pixels.
                if (!m_mouseInTitleBounds && e.X < Width - 2)
                {
                    m_mouseInTitleBounds = true;
                    Invalidate();
                }

                Point point = new Point(e.X, e.Y);

                // Each button check returns early, so the hit test and cursor logic below run only
                // when the pointer is over no button.
                if (CloseButtonBounds.Contains(point))
                {
                    if (!m_mouseInCloseButton)
                    {
                        m_mouseInCloseButton = true;
                        Invalidate(CloseButtonBounds);
                        Cursor = Cursors.Default;
                    }
                    return;
                }
                else
                {
                    if (m_mouseInCloseButton)
                    {
                        m_mouseInCloseButton = false;
                        Invalidate(CloseButtonBounds);
                    }
                }
                if (PinButtonBounds.Contains(point))
                {
                    if (!m_mouseInPinBounds)
                    {
                        m_mouseInPinBounds = true;
                        Invalidate(PinButtonBounds);
                        Cursor = Cursors.Default;
                    }
                    return;
                }
                else
                {
                    if (m_mouseInPinBounds)
                    {
                        m_mouseInPinBounds = false;
                        Invalidate(PinButtonBounds);
                    }
                }

                if (SettingsButtonBounds.Contains(point))
                {
                    if (!m_mouseInSettingsBounds)
                    {
                        m_mouseInSettingsBounds = true;
                        Invalidate(SettingsButtonBounds);
                        Cursor = Cursors.Default;
                    }
                    return;
                }
                else
                {
                    if (m_mouseInSettingsBounds)
                    {
                        m_mouseInSettingsBounds = false;
                        Invalidate(SettingsButtonBounds);
                    }
                }

                m_currentHitTest = HitTest(point);

                if (m_currentHitTest == DockLocation.Top)
                {
                    if ((DockStyle == DockStyle.None) || (DockStyle == DockStyle.Top) || (DockStyle == DockStyle.Bottom) )
                    {
                        Cursor = Cursors.Arrow;
                    }
                }

                // Only the right edge shows the horizontal resize cursor, and never while
                // maximized.
                if (!IsMaximized)
                {
                    if (m_currentHitTest == DockLocation.Right ||
                        m_currentHitTest == DockLocation.Right)
                    {
                        Cursor = Cursors.SizeWE;
                    }
                    else
                    {
                        Cursor = Cursors.Arrow;
                    }
                }
                else
                {
                    Cursor = Cursors.Arrow;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Button actions are decided by where the button is released. The press only started a
            // drag.
            if (CloseButtonBounds.Contains(new Point(e.X, e.Y)))
            {
                m_workspace.ToolViews.RemoveView(m_plugin, true);
            }

            if (PinButtonBounds.Contains(new Point(e.X, e.Y)))
            {
                m_plugin.IsPinned = !m_plugin.IsPinned;
                Invalidate();
            }

            if (m_canMaximize)
            {
                if (SettingsButtonBounds.Contains(new Point(e.X, e.Y)))
                {
                    // The plugin flag is cleared first and set again only in the branch that
                    // maximizes.
                    m_plugin.IsMaximized = false;
                    if (Dock == DockStyle.Fill)
                    {
                        Dock = DockStyle.None;
                        SendToBack();
                        // Restores the saved size and X position. The Y position is left as it is.
                        Size = m_unDockedBounds.Size;
                        Left = m_unDockedBounds.X;
                    }
                    else
                    {
                        m_plugin.IsMaximized = true;
                        // The current bounds go into both the field and the plugin before the
                        // holder fills its parent.
                        m_unDockedBounds = Bounds;
                        m_plugin.ParentBounds = m_unDockedBounds;
                        Dock = DockStyle.Fill;
                    }
                }
            }
            // Any release ends the drag, releasing capture and laying out the preferred area
            // again.
            HolderMouseUp();
            StopDragging();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Draws the title in full when the area is wider than the measured text. Otherwise the
        /// text is clipped short by the ellipsis width and the ellipsis is drawn after it. Example:
        /// a 50-pixel area, 80-pixel text and 8-pixel ellipsis give text in 42 pixels and the
        /// ellipsis at X + 42.
        /// </summary>
        private void DrawTitle(Graphics g, string s, Rectangle area, Color textColor)
        {
            using (var titleFont = new Font("Tahoma", 7f, FontStyle.Regular))
            {
                SizeF sizeString = g.MeasureString(s, titleFont);
                int textWidth = (int)sizeString.Width;

                TextFormatFlags flags = TextFormatFlags.VerticalCenter;

                if (area.Width > textWidth)
                {
                    TextRenderer.DrawText(g, s, titleFont, area, textColor, Color.Transparent, flags);
                }
                else
                {
                    area.Width -= (int)m_ellipsisWidth;
                    TextRenderer.DrawText(g, s, titleFont, area, textColor, Color.Transparent, flags);
                    area = new Rectangle(area.X + area.Width, area.Y, (int)m_ellipsisWidth, area.Height);
                    TextRenderer.DrawText(g, Ellipsis, titleFont, area, textColor, Color.Transparent, flags);
                }
            }
        }

        public Rectangle UnDockedBounds => m_unDockedBounds;

        private void DrawMaximizeButton(Graphics g, Rectangle bounds)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            bounds.Inflate(-2, -2);
            Color color = Color.Black;

            if (m_mouseInSettingsBounds)
            {
                color = Color.Orange;
            }

            using (var inPen = new Pen(color, 2f))
            {
                if (Dock != DockStyle.Fill)
                {
                    // The vertical stroke appears only while not maximized, giving a plus to
                    // maximize and a minus to restore.
                    g.DrawLine(inPen, bounds.X + (bounds.Width / 2), bounds.Y, bounds.X + (bounds.Width / 2), bounds.Bottom);
                }

                g.DrawLine(inPen, bounds.X, bounds.Y + (bounds.Height / 2), bounds.Right, bounds.Y + (bounds.Height / 2));
            }
            g.SmoothingMode = SmoothingMode.Default;
        }

        private void DrawCloseButton(Graphics g, Rectangle bounds, Pen pen)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (m_mouseInCloseButton)
            {
                pen = Pens.Orange;
            }
            bounds.Inflate(-2, -2);
            // Each diagonal is drawn as three lines one pixel apart, which makes the cross
            // thicker.
            g.DrawLine(pen, bounds.X, bounds.Y, bounds.Right, bounds.Bottom);
            g.DrawLine(pen, bounds.X + 1, bounds.Y, bounds.Right, bounds.Bottom - 1);
            g.DrawLine(pen, bounds.X, bounds.Y + 1, bounds.Right - 1, bounds.Bottom);

            g.DrawLine(pen, bounds.Right, bounds.Y, bounds.Left, bounds.Bottom);
            g.DrawLine(pen, bounds.Right - 1, bounds.Y, bounds.Left, bounds.Bottom - 1);
            g.DrawLine(pen, bounds.Right, bounds.Y + 1, bounds.Left + 1, bounds.Bottom);

            g.SmoothingMode = SmoothingMode.Default;
        }

        #endregion

        public int CompareTo(ViewBarHolder other)
        {
            // Orders holders by the X of their horizontal centre. Example: Left 0 with Width 100
            // gives 50, ahead of Left 40 with Width 40, which gives 60.
            return (Left + Width / 2).CompareTo(other.Left + other.Width / 2);
        }

        #endregion

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Capture is dropped first, so StartDragging, which acts only when not captured,
            // always begins a new drag.
            Capture = false;
            Point mousePoint = new Point(e.X, e.Y);
            // Only a single left click starts a drag. The second click of a double-click does not.
            if ((e.Button == MouseButtons.Left) && (e.Clicks == 1))
            {
                BringToFront();
                StartDragging(mousePoint);
            }
        }

        #region Drag / Drop

        /// <summary>
        /// Returns the area this holder sits in, but only when its parent is the Top or Bottom area
        /// of the active sheet's manager.
        /// </summary>
        private ViewDockArea GetDockedArea()
        {
            if (DockManager == null)
            {
                return null;
            }

            if (Parent == DockManager.Top)
            {
                return DockManager.Top;
            }

            if (Parent == DockManager.Bottom)
            {
                return DockManager.Bottom;
            }

            return null;
        }

        public void StartDragging(Point location)
        {
            if (!Capture)
            {
                m_currentHitTest = DockLocation.None;

                // Uses the live cursor position, not the event point, and the same point becomes
                // the grab offset.
                m_ptStart = PointToClient(Cursor.Position);
                m_initialDragSize = Width;
                m_titleDelta = m_ptStart;
                Capture = true;
            }
        }

        private void HandleHolderMouseDrag(MouseEventArgs e)
        {
            // Right-edge resize: the new width is the start width plus the horizontal travel, at
            // least 140 and not past the parent's right edge. Example: a start of 200 with +50
            // travel gives 250. If Right would then pass Parent.Width, the width is cut to Width +
            // Parent.Width − Right.
            if (m_currentHitTest == DockLocation.Right)
            {
                int val = m_initialDragSize + (e.X - m_ptStart.X);
                val = Math.Max(140, val);

                int delta = val - Width;
                if (Right + delta > Parent.Width)
                {
                    val = Math.Min(val, Width + Parent.Width - Right);
                }

                if (Width != val)
                {
                    Width = val;
                    Update();
                }
            }
            else
            {
                var clientPoint = new Point(e.X, e.Y);
                Point screenPoint = PointToScreen(clientPoint);
                ViewDockArea dockedArea = GetDockedArea();
                ViewDockArea hotArea = dockedArea;

                // buffer the docked hotbounds a little
                var tempBounds = new Rectangle(0, 0, m_preferredDockedArea.Width, m_preferredDockedArea.Height);
                tempBounds.Inflate(16, 16);

                if (!tempBounds.Contains(m_preferredDockedArea.PointToClient(screenPoint)))
                {
                    hotArea = null;
                }

                // Converts the pointer position into the top-left corner where a floating window
                // should go.
                screenPoint.X -= m_titleDelta.X;
                screenPoint.Y -= m_titleDelta.Y;

                // Holding Control alone, with no other modifier, forces floating.
                if (Control.ModifierKeys == Keys.Control)
                {
                    hotArea = null;
                }

                if (dockedArea != null) // we are docked
                {
                    // Leaving the preferred area while docked and not maximized floats the view at
                    // the adjusted point.
                    if (hotArea == null && !IsMaximized)
                    {
                        FloatToolView(FindForm(), screenPoint);
                    }

                    if (hotArea == dockedArea) // if we move back to the same area, fix the offset
                    {
                        screenPoint = hotArea.PointToClient(Cursor.Position);
                        Location = new Point(screenPoint.X - m_titleDelta.X, 0);
                    }
                }
                else if (hotArea == null)
                {
                    // Already floating and away from the area, the window follows the pointer.
                    FloatForm.Location = screenPoint;
                }
            }
        }

        public void FloatToolView(Form ownerForm, Point location)
        {
            // Moves the control into the window, marks the plugin undocked and detaches the
            // holder. The window is shown only while a signal sheet is active.
            m_control.Parent = FloatForm;
            m_plugin.DockLocation = DockStyle.None;

            FloatForm.Owner = ownerForm;
            FloatForm.Location = location;
            FloatForm.Text = m_control.Text.Replace("&&", "&");
            FloatForm.Visible = m_workspace.ActiveSignalSheet != null;
            Parent = null;
        }

        private void HolderMouseUp()
        {
            StopDragging();
        }

        private void StopDragging()
        {
            if (Capture)
            {
                Capture = false;
                // Lays out the preferred area again once the drag ends.
                m_preferredDockedArea.PerformLayout();
            }
        }

        #endregion

        public ViewDockArea PreferredDockArea => m_preferredDockedArea;

        /// <summary>
        /// Read from the hosted control's Tag, the same source DockStyle uses, not from the
        /// constructor's tool view argument.
        /// </summary>
        public IToolViewPlugin Plugin => m_control.Tag as IToolViewPlugin;
    }
}

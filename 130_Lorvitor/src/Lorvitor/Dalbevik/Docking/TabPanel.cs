using Lorvitor.ApplicationModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Docking
{
    /// <summary>
    /// TabPanel
    /// </summary>
    public class TabPanel : Control
    {
        private TabManager _manager;
        private TabHitTest _hoverTabHitTest;
        private readonly TabPanelRenderer _renderer = new TabPanelRenderer();
        private readonly BufferedGraphicsContext _bufferContext = new BufferedGraphicsContext();
        private DockingContainer _container;
        private bool _updateNeeded;
        private bool _updatePending;
        private bool _suspendAnimation;
        private NewTabDropDownButton _newTabButton;

        /// <summary>
        /// Updates the needed.
        /// </summary>
        private void UpdateNeeded()
        {
            // Repaints are merged into one: while a paint is queued, further requests only set the
            // flag, and BeginInvoke needs a window handle.
            if (!_updateNeeded && IsHandleCreated)
            {
                _updateNeeded = true;
                if (!_updatePending)
                {
                    _updatePending = true;
                    // Painting is deferred to the message loop, so many changes within one event
                    // cost a single repaint.
                    BeginInvoke(new MethodInvoker(PaintContents));
                }
            }
        }

        /// <summary>
        /// Handles the SizeChanged event of the newTabButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnNewTabButtonSizeChanged(object sender, EventArgs e)
        {
            UpdateLayoutCore(true);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _newTabButton.Dispose();
                _newTabButton = null;
                // Setting Manager to null unsubscribes this panel from the manager's events and
                // clears the manager's TabPanel back-reference.
                Manager = null;
                AllowDrop = false;
                DragHandler.SetDragContainer(null);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TabPanel"/> class.
        /// </summary>
        public TabPanel()
        {
            Manager = new TabManager();
            Font = new Font("Seoge UI", 8);

            AllowDrop = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;

            _newTabButton = new NewTabDropDownButton(this)
            {
                AutoSize = false,
                Dock = DockStyle.None,
                BackColor = Color.Transparent
            };
            Controls.Add(_newTabButton);

            _newTabButton.SizeChanged += OnNewTabButtonSizeChanged;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.SizeChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The size is cached so layout and paint run only when the size really changes. A zero
            // width or height still updates the cache but skips layout.
            if (IsHandleCreated && _lastSize != Size)
            {
                _lastSize = Size;
                if (Width == 0 || Height == 0) return;
                UpdateLayoutCore(false);
                PaintContents();
                Update();
                _newTabButton.UpdateSize();
            }
        }

        /// <summary>
        /// Paints the contents.
        /// </summary>
        private void PaintContents()
        {
            // The pending flag is cleared first so that changes made during this paint can queue
            // another repaint.
            _updatePending = false;
            Graphics graphics = CreateGraphics();

            Rectangle rect = ClientRectangle;
            if (rect.Width > 0 && rect.Height > 0)
            {
                // An off-screen buffer is drawn and copied in one step. This avoids flicker
                // because the background paint is suppressed.
                using (BufferedGraphics buffer = _bufferContext.Allocate(graphics, rect))
                {
                    PaintTabPanel(buffer.Graphics);
                    buffer.Render(graphics);
                }
            }

            graphics.Dispose();
        }

        /// <summary>
        /// Gets or sets the manager.
        /// </summary>
        /// <value>The manager.</value>
        public TabManager Manager
        {
            get
            {
                return _manager;
            }

            set
            {
                if (_manager != value)
                {
                    if (_manager != null)
                    {
                        _manager.TabAdded -= OnTabAdded;
                        _manager.TabRemoved -= OnTabRemoved;
                        _manager.ActiveTabChanged -= OnActiveTabChanged;
                        _manager.TabChanged -= TabChanged;
                        _manager.TabPanel = null;
                    }

                    _manager = value;
                    if (_manager != null)
                    {
                        // The back-reference is set before the handlers are attached, so code that
                        // runs on those events can already reach this panel.
                        _manager.TabPanel = this;
                        _manager.TabAdded += OnTabAdded;
                        _manager.TabRemoved += OnTabRemoved;
                        _manager.ActiveTabChanged += OnActiveTabChanged;
                        _manager.TabChanged += TabChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Handles tab changed event
        /// </summary>
        /// <param name="tab">Tab</param>
        /// <param name="property">Changed property</param>
        private void TabChanged(DockingTab tab, string property)
        {
            if (property == "Category")
                UpdateLayoutCore(true);
            UpdateNeeded();
        }

        /// <summary>
        /// Handles the ActiveTabChanged event of the manager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnActiveTabChanged(object sender, EventArgs e)
        {
            PaintContents();
        }

        /// <summary>
        /// Handles the TabRemoved event of the manager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnTabRemoved(object sender, EventArgs e)
        {
            var tab = (DockingTab)sender;
            StopAnimation(tab);
            UpdateLayoutCore(true);
        }

        /// <summary>
        /// Handles the TabAdded event of the manager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnTabAdded(object sender, EventArgs e)
        {
            // calculate tab bounds in layout
            UpdateLayoutCore(true);
        }

        /// <summary>
        /// Overrider of OnPaintBackground, do nothing!
        /// </summary>
        /// <param name="pevent">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        /// <summary>
        /// Paints the tab panel.
        /// </summary>
        /// <param name="e">Provides data for the <see cref="System.Windows.Forms.Control.Paint"/> event.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            PaintTabPanel(e.Graphics);
        }

        /// <summary>
        /// Paints the tab panel.
        /// </summary>
        /// <param name="canvas">The canvas.</param>
        private void PaintTabPanel(Graphics canvas)
        {
            _updateNeeded = false;

            canvas.CompositingQuality = CompositingQuality.AssumeLinear;

            _renderer.DrawTabPanelBackground(canvas);

            var painted = new List<DockingTab>();
            if (_manager != null)
            {
                DockingTab linkTab = null;
                // A linked partner that directly follows its tab is skipped and not painted
                // separately. The renderer is given isLink for the pair instead.
                foreach (var tab in _manager.Tabs.Where(a => a.Sheet != null && a.Sheet.ShowTab))
                    if (linkTab == tab)
                        linkTab = null;
                    else
                    {
                        // The active tab is held back and drawn last, so it appears on top of
                        // overlapping neighbours.
                        if (tab != _manager.ActiveTab)
                            painted.Add(tab);

                        if (tab.LinkedTab != null)
                            linkTab = tab.LinkedTab;
                    }
            }
            var activeTab = _manager == null ? null : _manager.ActiveTab;
            // Inactive tabs are drawn right to left, so each tab's left edge covers its right-hand
            // neighbour where they overlap.
            painted.Reverse();
            foreach (var tab in painted)
            {
                var hitTest = TabHitTest.None;
                var isLink = false;
                if (tab == HoverTab)
                    hitTest = HoverTabHitTest;
                // A tab also takes the hover state of its linked partner, so a linked pair
                // highlights as one.
                if (tab.LinkedTab != null && tab.LinkedTab == HoverTab)
                {
                    hitTest = HoverTabHitTest;
                    isLink = true;
                }
                _renderer.DrawTab(canvas, tab, false, hitTest, isLink, Font);
            }
            if (activeTab?.Sheet != null && activeTab.Sheet.ShowTab)
            {
                DockingTabColors colors = activeTab.Colors;

                var hitTest = TabHitTest.None;
                var isLink = false;
                if (activeTab == HoverTab)
                    hitTest = HoverTabHitTest;
                if (activeTab.LinkedTab != null && activeTab.LinkedTab == HoverTab)
                {
                    hitTest = HoverTabHitTest;
                    isLink = true;
                }
                _renderer.DrawTab(canvas, activeTab, true, hitTest, isLink, Font);
                var tabBounds = activeTab.Bounds;
                if (activeTab.LinkedTab != null)
                    tabBounds = Rectangle.Union(activeTab.Bounds, activeTab.LinkedTab.Bounds);
                using (var selectedPen = new Pen(colors.ActiveBorderColor))
                {
                    // The border line runs along the bottom on both sides of the selected tab but
                    // not under it, which joins the tab to the content below.
                    canvas.DrawLine(selectedPen, 0, tabBounds.Bottom - 1, tabBounds.Left + 2, tabBounds.Bottom - 1);
                    canvas.DrawLine(selectedPen, tabBounds.Right - 2, tabBounds.Bottom - 1, Right, tabBounds.Bottom - 1);
                }
            }
        }

        /// <summary>
        /// Sets the mouse hover tab.
        /// </summary>
        /// <param name="tab">The tab.</param>
        /// <param name="hitTest">The hit test.</param>
        internal void SetMouseHoverTab(DockingTab tab, TabHitTest hitTest)
        {
            if (HoverTab != tab || hitTest != HoverTabHitTest)
            {
                HoverTab = tab;
                HoverTabHitTest = hitTest;
                if (tab != null)
                {
                    // The repaint request goes to the panel of the hovered tab's manager, which
                    // may not be this panel.
                    tab.Manager.TabPanel.RaiseUpdatedNeeded();
                }
            }
        }

        /// <summary>
        /// Gets the tab close hit bounds.
        /// </summary>
        /// <param name="tab">The tab.</param>
        private Rectangle GetTabCloseHitBounds(DockingTab tab)
        {
            var rect = GetTabCloseBounds(tab);
            // The hit area grows 4 pixels on each side, so the 7×7 button takes clicks in a 15×15
            // area.
            rect.Inflate(4, 4);
            return rect;
        }

        /// <summary>
        /// Gets the tab close bounds.
        /// </summary>
        /// <param name="tab">The tab.</param>
        private Rectangle GetTabCloseBounds(DockingTab tab)
        {
            var tabBounds = tab.Bounds;
            var buttonRect = tabBounds;
            // The button sits 21 pixels in from the tab's right edge and is centred vertically,
            // offset by 4 for its 7-pixel height.
            buttonRect.X = buttonRect.Right - 21;
            buttonRect.Width = 7;
            buttonRect.Height = 7;
            buttonRect.Y = tabBounds.Y + tabBounds.Height / 2 - 4;
            return buttonRect;
        }

        /// <summary>
        /// Hits the test.
        /// </summary>
        /// <param name="mousePos">The mouse pos.</param>
        /// <param name="hitTab">The hit tab.</param>
        /// <param name="hitTest">The hit test.</param>
        internal void HitTest(Point mousePos, out DockingTab hitTab, out TabHitTest hitTest)
        {
            foreach (var tab in _manager.Tabs)
            {
                if (tab.Bounds.Contains(mousePos))
                {
                    // Tabs are checked in list order, so where overlapping tabs both contain the
                    // point, the earlier tab wins.
                    if (GetTabCloseHitBounds(tab).Contains(mousePos))
                    {
                        hitTab = tab;
                        hitTest = TabHitTest.CloseButton;
                        return;
                    }
                    hitTab = tab;
                    hitTest = TabHitTest.Content;
                    return;
                }
            }
            hitTab = null;
            hitTest = TabHitTest.None;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            DragHandler.SetDragContainer(DockingContainer);
            DragHandler.MouseMoveInTabStrip(this, new Point(e.X, e.Y));
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseLeave"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            DragHandler.SetDragContainer(null);
            HoverTab = null;
            HoverTabHitTest = TabHitTest.None;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            DragHandler.MouseDownInTabStrip(this, e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            DragHandler.MouseUpInTabStrip(this, e);
        }

        /// <summary>
        /// Tabs the index from point.
        /// </summary>
        /// <param name="pos">The pos.</param>
        internal int TabIndexFromPoint(Point pos)
        {
            // Only the first TabCount list entries are checked, and a point past all of them
            // returns TabCount, meaning "append".
            for (int i = 0; i < _manager.TabCount; i++)
            {
                var tabRect = _manager.GetTab(i).Bounds;
                if (pos.X >= tabRect.X && pos.X <= tabRect.Right)
                    return i;
            }
            return _manager.TabCount;
        }

        private Size _lastSize;

        /// <summary>
        /// Updates the layout.
        /// </summary>
        internal void UpdateLayoutCore(bool animate)
        {
            if (_suspendAnimation) animate = false;
            Rectangle clientRect = ClientRectangle;

            int rightOffset = 0;
            // The new-tab button's right edge plus a 5-pixel gap is where the first tab starts.
            if (_newTabButton.Visible)
            {
                rightOffset = _newTabButton.Right + 5;
            }

            clientRect.X = rightOffset;

            int tabCount = _manager.TabCount;
            if (tabCount == 0)
            {
                UpdateNeeded();
                return;
            }

            if (tabCount == 1)
            {
                UpdateNeeded();
            }

            int defaultWidth = _renderer.DefaultTabWidth;
            int overlap = _renderer.TabOverlap;
            int groupOffset = _renderer.GroupOffset;

            int lastCategory = -1;
            int groupCount = _manager.Tabs.Select(l => l.Category).Distinct().Count();
            // calculate normal width, when to big, to overlap an other tab
            if (tabCount > 1)
            {
                // Width is shared equally after a 10-pixel margin and 15 pixels per group gap. For
                // example, width 1010 with no button, 2 groups and 4 tabs gives (1010-10-15)/4 =
                // 246.
                var tw = (int)((Width - rightOffset - 10 - (groupCount - 1) * 15) / (float)_manager.TabCount);
                // Tabs shrink below the renderer's default only when the shared width can't fit
                // it. Overlap is subtracted so that overlapping tabs still fit.
                if (tw + overlap < defaultWidth)
                    defaultWidth = tw - overlap;
            }
            // First tab should default to non-selected state so reserve some room:
            clientRect.Y += 3;
            clientRect.Height -= 3;
            clientRect.Width = defaultWidth;
            // One transition is shared by all tabs changed in this pass, so they animate together
            // and can be found again by reference when it ends.
            var groupSizeTransitions = new Transitions.Transition(new Transitions.TransitionType_CriticalDamping(300));
            var willAnimate = false;
            foreach (var tab in _manager.Tabs.Where(a => a.Sheet != null && a.Sheet.ShowTab))
            {
                if (lastCategory != tab.Category && lastCategory != -1)
                    clientRect.X += groupOffset;
                // A tab that has never been laid out starts at its target bounds, so it does not
                // animate in from the origin.
                if (tab.Bounds == Rectangle.Empty)
                {
                    tab.Bounds = clientRect;
                }
                if (tab.Bounds.Height != clientRect.Size.Height)
                {
                    tab.Height = clientRect.Size.Height;
                }
                if (tab.Bounds.Width != clientRect.Size.Width)
                {
                    if (!animate || !Visible)
                    {
                        tab.Width = clientRect.Size.Width;
                    }
                    else
                    {
                        willAnimate = true;
                        tab.Transition = groupSizeTransitions;
                        groupSizeTransitions.add(tab, "Width", clientRect.Size.Width);
                    }
                }
                if (tab.Bounds.Size != clientRect.Size)
                {
                    tab.Bounds = new Rectangle(tab.Bounds.Location, clientRect.Size);
                }
                if (!animate || !Visible)
                {
                    tab.Left = clientRect.Left;
                }
                else
                {
                    // During a drag the dragged tab keeps its position, and tabs already animating
                    // are not restarted.
                    if (DragHandler.DraggedTab != null)
                    {
                        if (tab.Left != clientRect.Left && tab != DragHandler.DraggedTab && tab.Transition == null)
                        {
                            willAnimate = true;
                            tab.Transition = groupSizeTransitions;
                            groupSizeTransitions.add(tab, "Left", clientRect.Left);
                        }
                    }
                    else if (tab.Left != clientRect.Left)
                    {
                        willAnimate = true;
                        tab.Transition = groupSizeTransitions;
                        groupSizeTransitions.add(tab, "Left", clientRect.Left);
                    }
                    else tab.Left = clientRect.Left;
                }

                // The next tab starts at this tab's right edge plus overlap. The renderer's
                // overlap value is added as it stands.
                clientRect.X = clientRect.Right + overlap;
                lastCategory = tab.Category;
            }

            if (willAnimate)
            {
                // The completion handler is attached only when a transition will run. It then
                // unhooks itself and clears the tab references.
                groupSizeTransitions.TransitionCompletedEvent += OnTransactionComplete;
                groupSizeTransitions.run(_manager.TransitionManager);
            }
        }

        bool _inLayout = false;

        /// <summary>
        /// Updates the layout.
        /// </summary>
        internal void UpdateLayout(bool animate)
        {
            // This guard stops re-entry: layout changes that fire events during UpdateLayoutCore
            // don't start a nested layout.
            if (!_inLayout && _manager != null)
            {
                _inLayout = true;
                UpdateLayoutCore(animate);
                _inLayout = false;
            }
        }

        /// <summary>
        /// Handles the TransactionComplete event of the groupSizeTransitions control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Transitions.Transition.Args"/> instance containing the event data.</param>
        private void OnTransactionComplete(object sender, Transitions.Transition.Args e)
        {
            var transition = (Transitions.Transition)sender;
            transition.TransitionCompletedEvent -= OnTransactionComplete;

            foreach (var tab in _manager.Tabs)
            {
                if (tab.Transition == transition)
                    tab.Transition = null;
            }
        }

        /// <summary>
        /// Gets or sets the docking container.
        /// </summary>
        /// <value>The docking container.</value>
        public DockingContainer DockingContainer
        {
            get
            {
                return _container;
            }

            set
            {
                if (_container != value)
                {
                    _container = value;
                }
            }
        }

        /// <summary>
        /// Gets the drag handler.
        /// </summary>
        /// <value>The drag handler.</value>
        private TabDragHandler DragHandler => TabDragHandler.Handler;

        /// <summary>
        /// Gets or sets a value indicating whether [show new tab sheet button].
        /// </summary>
        /// <value><c>true</c> if [show new tab sheet button]; otherwise, <c>false</c>.</value>
        public bool ShowNewSheetButton
        {
            get
            {
                return _newTabButton.Visible;
            }

            set
            {
                if (_newTabButton.Visible != value)
                {
                    _newTabButton.Visible = value;
                    UpdateLayout(false);
                    RaiseUpdatedNeeded();
                }
            }
        }

        /// <summary>
        /// Raises the updated needed.
        /// </summary>
        internal void RaiseUpdatedNeeded()
        {
            UpdateNeeded();
        }

        /// <summary>
        /// Containses the screen pos.
        /// </summary>
        /// <param name="screenPos">The screen pos.</param>
        /// <returns>True if the position is in the panel</returns>
        internal bool ContainsScreenPos(Point screenPos)
        {
            return ClientRectangle.Contains(PointToClient(screenPos));
        }

        /// <summary>
        /// Stops the animation.
        /// </summary>
        /// <param name="tab">The tab.</param>
        private void StopAnimation(DockingTab tab)
        {
            if (tab.Transition != null)
            {
                _manager.TransitionManager.RemoveAll(tab.Transition, tab);
            }
        }

        /// <summary>
        /// Handles DragEnter events.
        /// </summary>
        /// <param name="drgevent">A DragEventArgs containing the
        /// event data.</param>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // check if this panel in the drag container (tab window)
            TabDragHandler.Handler.SetDragContainer(DockingContainer);
        }

        /// <summary>
        /// Handles DragLeave events.
        /// </summary>
        /// <param name="e">An EventArgs containing the event data.</param>
        protected override void OnDragLeave(EventArgs e)
        {
            // check if this panel in the drag container (tab window)
            TabDragHandler.Handler.SetDragContainer(null);
        }

        /// <summary>
        /// Gets or sets the hover tab.
        /// </summary>
        /// <value>The hover tab.</value>
        private DockingTab HoverTab { get; set; }

        /// <summary>
        /// Gets or sets the hover tab hit test.
        /// </summary>
        /// <value>The hover tab hit test.</value>
        private TabHitTest HoverTabHitTest
        {
            get
            {
                return _hoverTabHitTest;
            }
            set
            {
                if (_hoverTabHitTest != value)
                {
                    _hoverTabHitTest = value;
                    RaiseUpdatedNeeded();
                }
            }
        }

        /// <summary>
        /// Gets the new tab button.
        /// </summary>
        public NewTabDropDownButton NewTabButton => _newTabButton;

        /// <summary>
        /// Suspends the animation.
        /// </summary>
        private void SuspendAnimation()
        {
            this._suspendAnimation = true;
        }

        /// <summary>
        /// Resumes the animation.
        /// </summary>
        private void ResumeAnimation()
        {
            this._suspendAnimation = false;
        }

        /// <summary>
        /// Updates the links.
        /// </summary>
        public void UpdateLinks(IWorkspace workspace)
        {
            // Links are rebuilt with animation off, so tabs jump straight to their linked
            // positions.
            SuspendAnimation();

            var addedSheets = new List<ISheet>();

            foreach (var sheet in workspace.Sheets.ToArray())
            {
                if (addedSheets.Contains(sheet)) continue;
                if (sheet is ISignalSheet signalSheet)
                {
                    var link = signalSheet.SheetLink;
                    if (link != null && !string.IsNullOrEmpty(link.SheetId))
                    {
                        var linkedSheet = workspace.Sheets.FirstOrDefault(x => x.SheetGuid.ToString() == link.SheetId);
                        if (linkedSheet is ISignalSheet linkedSig && linkedSig.SheetLink != null)
                        {
                            // A link is kept only when both sheets point at each other. A
                            // one-sided link is cleared on this sheet.
                            if (linkedSig.SheetLink.SheetId != signalSheet.SheetGuid.ToString())
                            {
                                signalSheet.SheetLink = null;
                                continue;
                            }
                        }
                        // The partner is recorded so the outer loop does not process the same pair
                        // again from the other side.
                        addedSheets.Add(linkedSheet);
                        var linkTab = _manager.Tabs.FirstOrDefault(x => x.Sheet == linkedSheet);
                        var signalTab = _manager.Tabs.FirstOrDefault(x => x.Sheet == signalSheet);
                        DockingContainer.SuspendLayout();
                        try
                        {
                            if (linkTab is null || signalTab is null)
                            {
                                // When either tab is missing, the remaining side's link is
                                // cleared and processing moves on to the next sheet.
                                linkTab?.SetLink(null, false, false);
                                signalTab?.SetLink(null, false, false);
                                continue;
                            }
                            else
                            {
                                var index = _manager.IndexOfTab(signalTab);
                                // The partner tab is moved directly after the signal tab.
                                // InsertTab resets its old link and removes it from its current
                                // manager first.
                                _manager.InsertTab(linkTab, index + 1);
                                if (link.Right)
                                {
                                    // Both sides get the same side flag from link.Right. The third
                                    // argument is true only for the signal tab.
                                    linkTab.SetLink(signalTab, true, false);
                                    signalTab.SetLink(linkTab, true, true);
                                }
                                else
                                {
                                    linkTab.SetLink(signalTab, false, false);
                                    signalTab.SetLink(linkTab, false, true);
                                }
                            }
                        }
                        finally
                        {
                            DockingContainer.ResumeLayout();
                        }
                    }
                }
            }

            ResumeAnimation();
        }
    }
}

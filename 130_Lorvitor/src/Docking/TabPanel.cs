/*
 * A WinForms control that draws a row of docking tabs for a TabManager, lays them out with
 * optional animation, and passes mouse and drag input to the shared TabDragHandler. Manager events
 * (add, remove, active change, property change) lead to UpdateLayoutCore, which computes each
 * tab's bounds. UpdateLayoutCore either sets the bounds at once or queues Width/Left animations on
 * one Transition. Repaints are merged through UpdateNeeded, which queues a single PaintContents
 * pass. PaintContents renders PaintTabPanel into an off-screen buffer. Hover state and the
 * _suspendAnimation flag are shared between painting, layout and UpdateLinks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BraneRix.ComponentModel;

namespace Docking
{
    public class TabPanel : Control
    {
        /// <summary>
        /// The manager is assigned through the Manager setter, so its events are wired and its
        /// TabPanel back-reference points here. UserPaint plus AllPaintingInWmPaint, with an empty
        /// OnPaintBackground, means all drawing goes through PaintTabPanel. The new-tab button is a
        /// child placed by hand (Dock None). Layout starts the tabs to its right, so any change to
        /// its size triggers an animated relayout.
        /// </summary>
        public TabPanel()
        {
            this.Manager = new TabManager();

            this.Font = new Font("Seoge UI", 8.0f);
            this.AllowDrop = true;

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;

            _newTabButton = new NewTabDropDownButton(this);
            _newTabButton.AutoSize = false;
            _newTabButton.Dock = DockStyle.None;
            _newTabButton.BackColor = Color.Transparent;
            this.Controls.Add(_newTabButton);
            _newTabButton.SizeChanged += OnNewTabButtonSizeChanged;

        }

        #region Update Settings

        private TabPanelRenderer _renderer = new TabPanelRenderer();

        private BufferedGraphicsContext _bufferContext = new BufferedGraphicsContext();

        /// <summary>
        /// Merges repaint requests. _updateNeeded stays set until PaintTabPanel clears it, and
        /// _updatePending allows at most one queued PaintContents at a time. BeginInvoke needs a
        /// window handle, so requests made before the handle exists are dropped rather than queued.
        /// </summary>
        private void UpdateNeeded()
        {
            //deal with the fact that the TabPanel is a Control now
            if (!this._updateNeeded && IsHandleCreated)
            {
                _updateNeeded = true;
                if (!_updatePending)
                {
                    _updatePending = true;
                    this.BeginInvoke(new Action(PaintContents));
                }
            }
        }

        /// <summary>
        /// Set by UpdateNeeded and cleared at the start of PaintTabPanel, so a paint request
        /// arriving mid-paint is not lost.
        /// </summary>
        private bool _updateNeeded;

        /// <summary>
        /// True while a PaintContents call is queued through BeginInvoke and not yet run.
        /// </summary>
        private bool _updatePending;

        /// <summary>
        /// While true, UpdateLayoutCore ignores its animate argument and places tabs immediately.
        /// </summary>
        private bool _suspendAnimation;

        /// <summary>
        /// Setting Manager to null goes through the setter, which unsubscribes every manager event
        /// and clears the manager's TabPanel reference. The shared drag handler also loses its
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _newTabButton.Dispose();
                _newTabButton = null;
                Manager = null;
                AllowDrop = false;
                DragHandler.SetDragContainer(null);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reacts only to a real change from the last seen size. A zero width or height is still
        /// recorded, but layout and paint are skipped. Layout runs without animation, then the
        /// buffer is painted and Update is called synchronously, so resizing shows no stale frame.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (IsHandleCreated && _lastSize != this.Size)
            {
                _lastSize = this.Size;
                if (Width == 0 || Height == 0)
                    return;

                UpdateLayoutCore(false);
                PaintContents();
                Update();
                _newTabButton.UpdateSize();
            }
        }

        /// <summary>
        /// Draws outside WM_PAINT into a buffer and then blits it, which avoids flicker.
        /// _updatePending is cleared first, so an UpdateNeeded raised while painting can queue
        /// another pass.
        /// </summary>
        private void PaintContents()
        {
            _updatePending = false;
            Graphics canvas = this.CreateGraphics();
            Rectangle bounds = this.ClientRectangle;
            if (bounds.Width > 0 && bounds.Height > 0)
            {
                using (BufferedGraphics buffer = _bufferContext.Allocate(canvas, bounds))
                {
                    PaintTabPanel(buffer.Graphics);
                    buffer.Render(canvas);
                }
            }
            canvas.Dispose();
        }

        #region NewTabDropDownButton
        private NewTabDropDownButton _newTabButton;

        /// <summary>
        /// Size seen by the last handled OnSizeChanged; it filters out repeated notifications with
        /// the same size.
        /// </summary>
        private Size _lastSize;

        /// <summary>
        /// The tabs start just right of the button, so its resizing shifts them all.
        /// </summary>
        private void OnNewTabButtonSizeChanged(object sender, EventArgs e)
        {
            UpdateLayoutCore(true);
        }

        #endregion NewTabDropDownButton


        #endregion

        #region Members

        private TabManager _manager;

        #endregion

        #region Properties

        /// <summary>
        /// Swapping managers unsubscribes from the old one and clears its TabPanel before wiring
        /// the new one. Assigning the same instance does nothing, so handlers are never attached
        /// twice.
        /// </summary>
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
        /// Only "Category" changes the layout, because tabs of different categories are separated
        /// by a group gap. Every other property just schedules a repaint.
        /// </summary>
        private void TabChanged(DockingTab tab, string property)
        {
            if (property == "Category")
                UpdateLayoutCore(true);
            UpdateNeeded();
        }

        /// <summary>
        /// The active tab changes how tabs are drawn, not where they are, so this repaints
        /// immediately with no relayout.
        /// </summary>
        private void OnActiveTabChanged(object sender, EventArgs e)
        {
            PaintContents();
        }

        /// <summary>
        /// Any running animation on the removed tab is cancelled first, so the transition manager
        /// stops driving it, and the remaining tabs then move into place.
        /// </summary>
        private void OnTabRemoved(object sender, EventArgs e)
        {
            DockingTab tab = (DockingTab)sender;

            StopAnimation(tab);

            UpdateLayoutCore(true);
        }

        private void OnTabAdded(object sender, EventArgs e)
        {
            UpdateLayoutCore(true);
        }

        #endregion

        #region Methods

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //do not paint until all is loaded
            //TabPanel calls paint internally
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintTabPanel(e.Graphics);
        }

        /// <summary>
        /// Clears _updateNeeded so that requests raised after this point schedule a new paint.
        /// </summary>
        private void PaintTabPanel(Graphics canvas)
        {
            _updateNeeded = false;

            canvas.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.AssumeLinear;

            _renderer.DrawTabPanelBackground(canvas);

            // Draw the tabs, other then the active one

            var unselectedTabs = new List<DockingTab>();

            if (_manager != null)
            {
                DockingTab prevTab = null;

                // A tab is skipped when it equals the LinkedTab remembered from an earlier tab,
                // and the skip clears that memory. Only the first tab of such a pair enters the
                // list, and the active tab is never added.
                for (int i = 0; i < _manager.TabCount; i++)
                {
                    DockingTab tab = _manager.GetTab(i);
                    if (prevTab == tab)
                        prevTab = null;
                    else
                    {
                        if (tab != _manager.ActiveTab)
                            unselectedTabs.Add(tab);
                        if (tab.LinkedTab != null)
                            prevTab = tab.LinkedTab;
                    }
                }
            }
            DockingTab selectedTab = _manager.ActiveTab;

            // Tabs are drawn last to first, so where neighbours overlap each earlier tab paints
            // over the later one. The active tab is drawn after all of them and covers everything.
            unselectedTabs.Reverse();

            // Draw bottom border
            if (unselectedTabs.Count == 0)
            {
                // With no unselected tabs, a gray baseline is drawn across the full width.
                canvas.DrawLine(Pens.Gray, 0, this.Bottom - 1, this.Width, this.Bottom - 1);
            }


            // Draw unselected tabs
            foreach (DockingTab tab in unselectedTabs)
            {
                TabHitTest hitTest = TabHitTest.None;
                bool linked = false;
                if (tab == HoverTab)
                    hitTest = HoverTabHitTest;

                // Hovering a tab's linked partner also highlights this tab, with the linked flag
                // set so the renderer can tell the two cases apart.
                if (tab.LinkedTab != null && tab.LinkedTab == HoverTab)
                {
                    hitTest = HoverTabHitTest;
                    linked = true;
                }

                _renderer.DrawTab(canvas, tab, false, hitTest, linked, this.Font);
            }


            // Draw selected tab
            if (selectedTab != null)
            {
                DockingTabColors colors = selectedTab.Colors;

                TabHitTest hitTest = TabHitTest.None;
                bool linked = false;

                if (selectedTab == HoverTab)
                    hitTest = HoverTabHitTest;

                if (selectedTab.LinkedTab != null && selectedTab.LinkedTab == HoverTab)
                {
                    hitTest = HoverTabHitTest;
                    linked = true;
                }

                _renderer.DrawTab(canvas, selectedTab, true, hitTest, linked, this.Font);

                // For a linked pair, the gap in the baseline spans both tabs.
                var rect = selectedTab.Bounds;
                if (selectedTab.LinkedTab != null)
                {
                    rect = Rectangle.Union(selectedTab.Bounds, selectedTab.LinkedTab.Bounds);
                }

                // Draw border before active tab
                using (Pen borderPen = new Pen(colors.ActiveBorderColor))
                {
                    // The baseline is drawn on both sides of the active tab, leaving a gap 4 px
                    // narrower than it. For example, with rect Left 100 and Right 200, lines run
                    // from 0 to 102 and from 198 to the right edge.
                    canvas.DrawLine(borderPen, 0, rect.Bottom - 1, rect.Left + 2, rect.Bottom - 1);
                    canvas.DrawLine(borderPen, rect.Right - 2, rect.Bottom - 1, this.Right, rect.Bottom - 1);
                }
            }
        }

        /// <summary>
        /// Stores hover state only when the tab or hit part changes. The repaint goes to the panel
        /// of the tab's own manager. When tab is null, the repaint instead comes from the
        /// HoverTabHitTest setter, if the hit test changed.
        /// </summary>
        internal void SetMouseHoverTab(DockingTab tab, TabHitTest hitTest)
        {
            if (this.HoverTab != tab || hitTest != this.HoverTabHitTest)
            {
                this.HoverTab = tab;
                this.HoverTabHitTest = hitTest;
                if (tab != null)
                    tab.Manager.TabPanel.RaiseUpdatedNeeded();
            }

        }


        /// <summary>
        /// Inflating by 4 on each side turns the 7x7 close box into a 15x15 target starting 4 px up
        /// and left.
        /// </summary>
        private Rectangle GetTabCloseHitBounds(DockingTab tab)
        {
            Rectangle hitBounds = GetTabCloseBounds(tab);
            hitBounds.Inflate(4, 4);
            return hitBounds;
        }

        /// <summary>
        /// The close box is a 7x7 square whose left edge is 21 px left of the tab's right edge. For
        /// a tab at Y=3 with height 27: 27/2 = 13, so Y = 3 + 13 - 4 = 12.
        /// </summary>
        private Rectangle GetTabCloseBounds(DockingTab tab)
        {
            Rectangle tabBounds = tab.Bounds;
            Rectangle bounds = tabBounds;
            bounds.X = bounds.Right - (21);
            bounds.Width = 7;
            bounds.Height = 7;
            bounds.Y = tabBounds.Y + tabBounds.Height / 2 - 4;
            return bounds;
        }

        private DockingTab _hoverTab;

        private TabHitTest _hoverTabHitTest;

        /// <summary>
        /// The first tab in manager order whose bounds contain the point wins. The close area is
        /// tested before the content, so a point in both counts as CloseButton.
        /// </summary>
        internal void HitTest(Point mousePos, out DockingTab hitTab, out TabHitTest hitTest)
        {
            // Find tab item

            foreach (DockingTab tab in _manager.Tabs)
            {
                Rectangle tabBounds = tab.Bounds;
                if (tabBounds.Contains(mousePos))
                {
                    if (this.GetTabCloseHitBounds(tab).Contains(mousePos))
                    {
                        hitTab = tab;
                        hitTest = TabHitTest.CloseButton;
                    }
                    else
                    {
                        hitTab = tab;
                        hitTest = TabHitTest.Content;
                    }

                    return;
                }
            }

            hitTab = null;
            hitTest = TabHitTest.None;
        }

        #endregion

        #region Events

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Registers this panel's docking container as the drop target on the shared handler,
            // then passes on the position for hover and drag handling.
            DragHandler.SetDragContainer(this.DockingContainer);
            DragHandler.MouseMoveInTabStrip(this, new Point(e.X, e.Y));

        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clears the drop target and hover state. If the hit test was not None, setting it
            // repaints without the highlight.
            DragHandler.SetDragContainer(null);
            HoverTab = null;
            HoverTabHitTest = TabHitTest.None;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            DragHandler.MouseDownInTabStrip(this, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            DragHandler.MouseUpInTabStrip(this, e);
        }
        #endregion


        /// <summary>
        /// Only X is compared, inclusive at both edges, and the first match in order is returned. A
        /// point past every tab returns TabCount, the append position. For example, with three tabs
        /// and a point right of the last one, the result is 3.
        /// </summary>
        internal int TabIndexFromPoint(Point pos)
        {
            for (int i = 0; i < _manager.TabCount; i++)
            {
                Rectangle tabBounds = _manager.GetTab(i).Bounds;
                if (pos.X >= tabBounds.X && pos.X <= tabBounds.Right)
                {
                    return i;
                }
            }
            return _manager.TabCount;
        }

        #region Layout

        private bool _animateLayoutPending;
        private bool _inLayout;

        /// <summary>
        /// Computes each tab's target rectangle from left to right. When animating and visible,
        /// width and left changes are queued on one shared transition; otherwise they are assigned
        /// directly.
        /// </summary>
        internal void UpdateLayoutCore(bool animate)
        {
            if (_suspendAnimation)
                animate = false;

            var bounds = this.ClientRectangle;

            // Tabs begin 5 px right of the new-tab button when it is shown, or at 0 when it is
            // hidden.
            if (_newTabButton.Visible)
            {
                bounds.X = _newTabButton.Right + 5;
            }
            else
            {
                bounds.X = 0;
            }

            int tabCount = _manager.TabCount;

            if (tabCount == 0)
            {
                UpdateNeeded();
                return;
            }

            if (tabCount == 1)
                UpdateNeeded();

            int defaultWidth = _renderer.DefaultTabWidth;
            int overlap = _renderer.TabOverlap;
            int groupOfs = _renderer.GroupOffset;

            int lastUsedCategory = -1;

            // The number of distinct categories; each category after the first adds a gap to the
            // width budget.
            int groupCount = this.Manager.Tabs.Select(l => l.Category).Distinct().Count();


            if (tabCount > 1)
            {
                // Shrinks tabs when they don't fit. The budget is width minus start X, minus a 10
                // px margin, minus 15 per extra group, divided by the tab count. Example: Width
                // 600, X 30, 2 groups, 4 tabs gives (600-30-10-15)/4 = 136.25, which becomes 136.
                // If 136 + overlap is below the default, the width becomes 136 - overlap.
                int curTabWidth = (int)((Width - bounds.X - 10 - (groupCount - 1) * 15) / (float)_manager.TabCount);

                if (curTabWidth + overlap < defaultWidth)
                    defaultWidth = curTabWidth - overlap;
            }

            // A 3 px top margin, taken from the height so the bottom edge stays put.
            bounds.Y += 3;
            bounds.Height -= 3;
            bounds.Width = defaultWidth;

            // One critically damped 300 ms transition carries every change in this pass, and it is
            // run only if something was added to it.
            Transitions.Transition t = new Transitions.Transition(new Transitions.TransitionType_CriticalDamping(300));

            bool HasChanged = false;
            foreach (DockingTab tab in _manager.Tabs)
            {
                // A change of category inserts the group gap. The -1 start value keeps a gap from
                // being put before the first tab.
                if (lastUsedCategory != tab.Category && lastUsedCategory != -1)
                    bounds.X += groupOfs;

                // A new tab with empty bounds is placed at its target, so it does not animate in
                // from the origin.
                if (tab.Bounds == Rectangle.Empty)
                {
                    tab.Bounds = bounds;
                }

                if (tab.Bounds.Height != bounds.Size.Height)
                {
                    tab.Height = bounds.Size.Height;
                }

                if (tab.Bounds.Width != bounds.Size.Width)
                {
                    if (!animate || !this.Visible)
                        tab.Width = bounds.Size.Width;
                    else
                    {
                        HasChanged = true;
                        tab.Transition = t;
                        t.add(tab, "Width", bounds.Size.Width);
                    }
                }

                if (tab.Bounds.Size != bounds.Size)
                {

                    tab.Bounds = new Rectangle(tab.Bounds.Location, bounds.Size);
                }


                // While a drag is in progress, the dragged tab is never animated, and a tab
                // already in a transition is not given a new target; its position finishes on the
                // old transition.
                if (!animate || !this.Visible)
                    tab.Left = bounds.Left;
                else if (DragHandler.DraggedTab != null)
                {
                    if (tab.Left != bounds.Left && tab != DragHandler.DraggedTab && tab.Transition == null)
                    {
                        HasChanged = true;
                        tab.Transition = t;
                        t.add(tab, "Left", bounds.Left);
                    }
                }
                else if (tab.Left != bounds.Left)
                {
                    HasChanged = true;
                    tab.Transition = t;
                    t.add(tab, "Left", bounds.Left);
                }
                else
                    tab.Left = bounds.Left;

                // Advances to the next slot; overlap is added after each tab's right edge.
                bounds.X = bounds.Right + overlap;
                lastUsedCategory = tab.Category;
            }
            if (HasChanged)
            {

                t.TransitionCompletedEvent += OnTransactionComplete;
                t.run(_manager.TransitionManager);
            }


        }

        /// <summary>
        /// Guards against re-entry and a missing manager. UpdateLayoutCore itself checks neither.
        /// </summary>
        internal void UpdateLayout(bool animate)
        {
            if (!_inLayout && _manager != null)
            {
                _inLayout = true;
                UpdateLayoutCore(animate);
                _inLayout = false;
            }
        }

        /// <summary>
        /// Detaches itself and clears Transition only on tabs still tied to this transition. A tab
        /// moved to a newer transition keeps it, and the null check in layout keeps working.
        /// </summary>
        private void OnTransactionComplete(object sender, Transitions.Transition.Args e)
        {
            Transitions.Transition pt = (Transitions.Transition)sender;
            pt.TransitionCompletedEvent -= OnTransactionComplete;

            foreach (DockingTab item in _manager.Tabs)
            {
                if (item.Transition == pt)
                    item.Transition = null;
            }
        }

        #endregion


        private DockingContainer _container;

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
        /// A single handler shared by all panels; the panel registers itself through
        /// SetDragContainer.
        /// </summary>
        private TabDragHandler DragHandler
        {
            get
            {
                return TabDragHandler.Handler;
            }
        }

        /// <summary>
        /// Changes only visibility; layout reads Visible the next time it runs.
        /// </summary>
        public bool ShowNewSheetButton
        {
            get
            {
                return _newTabButton.Visible;
            }
            set
            {
                this._newTabButton.Visible = value;
            }
        }

        internal void RaiseUpdatedNeeded()
        {
            UpdateNeeded();
        }

        /// <summary>
        /// Converts a screen point to client coordinates and tests it against the client area.
        /// </summary>
        internal bool ContainsScreenPos(Point screenPos)
        {
            return this.ClientRectangle.Contains(this.PointToClient(screenPos));
        }

        #region Transitions

        /// <summary>
        /// Removes the tab from its transition in the manager's TransitionManager; the Transition
        /// reference on the tab is left as is.
        /// </summary>
        private void StopAnimation(DockingTab tab)
        {

            if (tab.Transition != null)
                _manager.TransitionManager.RemoveAll(tab.Transition, tab);
        }

        #endregion

        #region Overrides - Drag Handling
        /// <summary>
        /// During OLE drags, the container's registration on the shared handler follows the pointer
        /// entering and leaving this panel.
        /// </summary>
        protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
        {
            TabDragHandler.Handler.SetDragContainer(this.DockingContainer);
        }
        protected override void OnDragLeave(EventArgs e)
        {
            TabDragHandler.Handler.SetDragContainer(null);
        }

        #endregion

        private DockingTab HoverTab
        {
            get { return _hoverTab; }
            set
            {
                if (_hoverTab != value)
                {
                    _hoverTab = value;
                }
            }
        }

        /// <summary>
        /// The transition's Tag is taken as the tab; when it ends, the staged TempColors become the
        /// tab's Colors and the staging copy is cleared.
        /// </summary>
        private void OnHoverTabTransitionCompleted(object sender, Transitions.Transition.Args e)
        {
            Transitions.Transition pt = (Transitions.Transition)sender;
            pt.TransitionCompletedEvent -= OnHoverTabTransitionCompleted;
            var tab = (DockingTab)pt.Tag;
            tab.Colors = tab.TempColors;
            tab.TempColors = null;
        }

        /// <summary>
        /// Setting a different value repaints, which is how hover changes become visible.
        /// </summary>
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

        public NewTabDropDownButton NewTabButton
        {
            get { return _newTabButton; }
        }


        /// <summary>
        /// Makes every following UpdateLayoutCore lay out without animation until ResumeAnimation.
        /// </summary>
        private void SuspendAnimation()
        {
            _suspendAnimation = true;
        }

        private void ResumeAnimation()
        {
            _suspendAnimation = false;
        }

        /// <summary>
        /// Updates the split view links
        /// </summary>
        public void UpdateLinks(IWorkspace workspace)
        {
            //Disable Animation
            SuspendAnimation();
            // Records the partner of each handled link, so a pair is processed once, from
            // whichever sheet comes first.
            List<ISheet> processedSheets = new List<ISheet>();
            foreach (ISheet item in workspace.Sheets.ToArray())
            {
                if (processedSheets.Contains(item))
                    continue;
                if (item is ISignalSheet)
                {
                    SheetLink link = ((ISignalSheet)item).SheetLink;
                    if (link != null)
                    {
                        // The partner is found by comparing its SheetGuid text with link.SheetId;
                        // if none matches, null is recorded.
                        var linkedSheet = workspace.Sheets.FirstOrDefault(x => x.SheetGuid.ToString() == link.SheetId);
                        processedSheets.Add(linkedSheet);
                        DockingTab tabLinked = Manager.Tabs.FirstOrDefault(x => x.Sheet == linkedSheet);
                        DockingTab tab = Manager.Tabs.FirstOrDefault(x => x.Sheet == item);
                        // If either sheet has no tab, the link on the other side is cleared and
                        // the update goes on with the next sheet.
                        if (tab == null || tabLinked == null)
                        {
                            if (tabLinked != null)
                                tabLinked.SetLink(tab, false);
                            if (tab != null)
                                tab.SetLink(tabLinked, false);
                            continue;
                        }

                        //Insert the linked tab after its tab, thus removes old tab and reinserts
                        var tabOldPosition = Manager.IndexOfTab(tab);
                        Manager.InsertTab(tabLinked, tabOldPosition + 1);
                        // Both sides get the same link.Right flag, so the two tabs always agree on
                        // it.
                        if (link.Right)
                        {
                            tabLinked.SetLink(tab, true);
                            tab.SetLink(tabLinked, true);
                        }
                        else
                        {
                            tabLinked.SetLink(tab, false);
                            tab.SetLink(tabLinked, false);
                        }
                    }
                }
            }
            //Enable Animation
            ResumeAnimation();
        }
    }

}

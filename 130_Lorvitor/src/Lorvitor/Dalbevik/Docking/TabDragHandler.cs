// TabDragHandler of this docking (Lorvitor.Dalbevik.Docking): in no part here; written from its callers
// (TabPanel, DockingContainer) and the older docking's handler (Docking/TabDragHandler.cs), over this
// docking's types: a press activates a tab, a release on the close button closes it, a right release
// asks for the context menu; dragging a tab reorders it in the strip, and dropping it on the right or
// bottom edge of the container (hinted by a NotifyDockForm) splits it beside the active tab. This docking
// has no floating tab window, so a tab dropped outside the strip goes back where it was.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Docking
{
    internal class TabDragHandler
    {
        /// <summary>A single shared handler holds drag state across all tab strips.</summary>
        public static TabDragHandler Handler = new TabDragHandler();
        /// <summary>The main window the tabs are dragged in (set by WorkspaceWindow).</summary>
        public static Form WorkspaceWindow;

        private Point _currentPos;
        private DockingTab _draggedTab;
        private TabHitTest _hitTest = TabHitTest.None;
        private Point _clickedPos;
        private Point _dragOffset = Point.Empty;
        private TabManager _initialManager;
        private int _tabIndex = -1;
        private DockingContainer _container;
        private DockingTab _savedActiveTab;
        private NotifyDockForm _bottomDockNotifyForm;
        private NotifyDockForm _rightDockNotifyForm;

        public DockingTab DraggedTab
        {
            get { return _draggedTab; }
            private set
            {
                if (_draggedTab == value)
                    return;
                DockingTab oldTab = _draggedTab;
                _draggedTab = value;
                // The strip is laid out anew when a drag ends, so the released tab snaps into place.
                if (_draggedTab == null && oldTab?.Manager?.TabPanel != null)
                    oldTab.Manager.TabPanel.UpdateLayout(true);
            }
        }

        internal void MouseMoveInTabStrip(TabPanel panel, Point mousePosition)
        {
            _currentPos = mousePosition;
            panel.HitTest(_currentPos, out DockingTab tab, out TabHitTest hitTest);
            panel.SetMouseHoverTab(tab, hitTest);
            if (DraggedTab == null || _container == null)
                return;
            // A drag starts only once the pointer leaves a box of 6 px each way around the press point.
            Rectangle bounds = new Rectangle(_clickedPos, Size.Empty);
            bounds.Inflate(6, 6);
            if (_hitTest == TabHitTest.Content && !bounds.Contains(_currentPos) && DraggedTab.CanMove)
            {
                _initialManager = panel.Manager;
                _tabIndex = panel.Manager.IndexOfTab(DraggedTab);
                _container.DoDragDrop(this, DragDropEffects.All);
            }
        }

        internal void MouseDownInTabStrip(TabPanel panel, MouseEventArgs args)
        {
            _savedActiveTab = panel.Manager.ActiveTab;
            _clickedPos = args.Location;
            panel.HitTest(_clickedPos, out DockingTab tab, out TabHitTest hitTest);
            if (args.Button != MouseButtons.Left)
            {
                panel.Manager.ActiveTab = tab;
                return;
            }
            DraggedTab = tab;
            _hitTest = hitTest;
            if (DraggedTab == null)
                return;
            if (_hitTest != TabHitTest.CloseButton)
                panel.Manager.ActiveTab = DraggedTab;
            if (_hitTest == TabHitTest.Content)
                _dragOffset = new Point(DraggedTab.Bounds.Left - _clickedPos.X, _clickedPos.Y - DraggedTab.Bounds.Y);
        }

        internal void MouseUpInTabStrip(TabPanel panel, MouseEventArgs args)
        {
            if (args.Button == MouseButtons.Right)
                panel.Manager.RaiseShowTabContextMenu(panel, args.Location);
            if (DraggedTab != null)
            {
                DockingTab oldDragTab = DraggedTab;
                DraggedTab = null;
                // The tab is closed only if the press began on its close button.
                if (_hitTest == TabHitTest.CloseButton)
                    oldDragTab.TryToClose();
                _hitTest = TabHitTest.None;
            }
        }

        /// <summary>Called while a drag runs (QueryContinueDrag): follows the pointer, ends on drop or cancel.</summary>
        internal void HandleDrag(QueryContinueDragEventArgs e)
        {
            Cursor.Current = Cursors.Arrow;
            Point screenPos = Cursor.Position;
            if (DraggedTab == null)
                return;
            if (e.Action == DragAction.Drop || e.Action == DragAction.Cancel)
            {
                HandleDrop(e.Action);
                return;
            }
            if (_container == null)
            {
                RemoveDockHints();
                return;
            }
            TabManager manager = _container.TabManager;
            TabPanel panel = manager.TabPanel;
            Point panelPos = panel.PointToClient(screenPos);
            if (panelPos == _currentPos)
                return;
            _currentPos = panelPos;
            Rectangle rectangle = panel.ClientRectangle;
            // While the tab is in this strip the hit area grows 15 px above and below, so small
            // vertical moves keep reordering.
            rectangle.Inflate(0, 15);
            if (rectangle.Contains(_currentPos) && panel.Visible && manager.ContainsTab(DraggedTab.Id))
            {
                RemoveDockHints();
                DraggedTab.Left = _currentPos.X + _dragOffset.X;
                UpdateTrackingLayout(manager);
                panel.UpdateLayout(true);
            }
            else
            {
                DragFormMoved(_container.PointToClient(screenPos));
            }
        }

        private void HandleDrop(DragAction action)
        {
            bool rightDock = _rightDockNotifyForm != null && _rightDockNotifyForm.Visible;
            bool bottomDock = _bottomDockNotifyForm != null && _bottomDockNotifyForm.Visible;
            if (_container != null && action == DragAction.Drop && (rightDock || bottomDock))
            {
                DockingTab destTab = _container.TabManager.ActiveTab;
                if (destTab != null && destTab != DraggedTab)
                {
                    // Links are cleared first, so a tab is never left linked to its old partner.
                    _container.TabManager.RemoveTabLinks(DraggedTab);
                    _container.TabManager.RemoveTabLinks(destTab);
                    // Right: side by side (vertical split); bottom: one above the other.
                    DraggedTab.SetLink(destTab, rightDock, false);
                    destTab.SetLink(DraggedTab, rightDock, true);
                }
            }
            else if (action == DragAction.Cancel && _initialManager != null && _tabIndex >= 0 && _initialManager.ContainsTab(DraggedTab.Id))
            {
                _initialManager.SetTabIndex(DraggedTab, _tabIndex);
                _initialManager.ActiveTab = DraggedTab;
            }
            _tabIndex = -1;
            DraggedTab = null;
            _hitTest = TabHitTest.None;
            _initialManager = null;
            RemoveDockHints();
        }

        private Rectangle RightDockArea => new Rectangle(_container.Right - 200, _container.Top + 4, 200, _container.Height - _container.Top - 4);

        private Rectangle BottomDockArea => new Rectangle(0, _container.Bottom - 200, _container.Width, 200);

        private void DragFormMoved(Point containerCursorPos)
        {
            DockingTab activeTab = _container.TabManager.ActiveTab;
            bool canSplit = activeTab != null && activeTab != DraggedTab && _container.ActiveContentPanel != null &&
                            !_container.ActiveContentPanel.IsInSplit && DraggedTab.CanSplitWith(activeTab);
            bool rightDockVisible = canSplit && RightDockArea.Contains(containerCursorPos);
            // The right hint wins when both areas contain the cursor.
            bool bottomDockVisible = canSplit && !rightDockVisible && BottomDockArea.Contains(containerCursorPos);
            _rightDockNotifyForm = ShowHint(_rightDockNotifyForm, rightDockVisible, RightDockArea);
            _bottomDockNotifyForm = ShowHint(_bottomDockNotifyForm, bottomDockVisible, BottomDockArea);
        }

        private NotifyDockForm ShowHint(NotifyDockForm form, bool visible, Rectangle area)
        {
            if (!visible)
            {
                form?.Dispose();
                return null;
            }
            if (form == null)
            {
                form = new NotifyDockForm { Bounds = _container.RectangleToScreen(area) };
                form.Show();
            }
            return form;
        }

        private void RemoveDockHints()
        {
            _rightDockNotifyForm?.Dispose();
            _rightDockNotifyForm = null;
            _bottomDockNotifyForm?.Dispose();
            _bottomDockNotifyForm = null;
        }

        public void SetDragContainer(DockingContainer container)
        {
            if (container == null || _container == container)
                return;
            if (_container != null)
                _container.Disposed -= OnContainerDisposed;
            _container = container;
            _container.Disposed += OnContainerDisposed;
        }

        private void OnContainerDisposed(object sender, EventArgs e)
        {
            _container.Disposed -= OnContainerDisposed;
            _container = null;
        }

        /// <summary>Swaps the dragged tab with a movable tab of its category under the pointer.</summary>
        private void UpdateTrackingLayout(TabManager manager)
        {
            Point point = new Point(_currentPos.X, DraggedTab.Bounds.Y);
            foreach (DockingTab tab in manager.Tabs)
            {
                // Tabs still animating are not used as swap targets.
                if (tab == DraggedTab || tab.Transition != null || !tab.Bounds.Contains(point))
                    continue;
                if (tab.Category == DraggedTab.Category && tab.CanMove)
                {
                    int index = manager.IndexOfTab(tab);
                    if (tab.LinkedTab != null)
                        manager.RemoveTabLinks(tab);
                    manager.SetTabIndex(DraggedTab, index);
                }
                break;
            }
        }
    }
}

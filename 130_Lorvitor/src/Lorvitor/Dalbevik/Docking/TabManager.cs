using Lorvitor.ApplicationModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Docking
{
    public class TabManager
    {
        /// <summary>
        /// Tabs are kept in display order, sorted by Category; each visible tab's sheet gets its
        /// index here as ViewIndex.
        /// </summary>
        private readonly List<DockingTab> _tabs = new List<DockingTab>();
        private DockingTab _activeTab;
        /// <summary>
        /// Only set from the ActiveTab setter: the tab that was active before the latest change, or
        /// null when just one tab remains.
        /// </summary>
        private DockingTab _lastActiveTab;
        private bool _rightTaskWindowIsDocked;
        private bool _bottomTaskWindowIsDocked;

        /// <summary>
        /// Occurs when [tab added].
        /// </summary>
        public event EventHandler TabAdded;

        /// <summary>
        /// Raises the <see cref="E:TabAdded"/> event.
        /// </summary>
        /// <param name="tab">The tab.</param>
        private void RaiseTabAdded(DockingTab tab)
        {
            TabAdded?.Invoke(tab, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when [tab removed].
        /// </summary>
        public event EventHandler TabRemoved;

        /// <summary>
        /// Raises the <see cref="E:TabRemoved"/> event.
        /// </summary>
        /// <param name="tab">The tab.</param>
        private void RaiseTabRemoved(DockingTab tab)
        {
            TabRemoved?.Invoke(tab, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when [tab closed].
        /// </summary>
        public event EventHandler TabClosed;

        /// <summary>
        /// Occurs when [active tab changed].
        /// </summary>
        public event EventHandler ActiveTabChanged;

        /// <summary>
        /// Occurs when [tab link added].
        /// </summary>
        public event EventHandler TabLinkAdded;

        /// <summary>
        /// Occurs when [tab link removed].
        /// </summary>
        public event EventHandler TabLinkRemoved;

        /// <summary>
        /// Occurs when [tab changed].
        /// </summary>
        public event TabChangedHandler TabChanged;

        /// <summary>
        /// Occurs when [task window state changed].
        /// </summary>
        public event EventHandler TaskWindowStateChanged;

        /// <summary>
        /// Occurs when [show context menu].
        /// </summary>
        public event TabContextHandler ShowContextMenu;

        /// <summary>
        /// Adds the tab.
        /// </summary>
        /// <param name="tab">The tab.</param>
        /// <param name="activate">if set to <c>true</c> [activate].</param>
        public void AddTab(DockingTab tab, bool activate)
        {
            // A tab with an empty Id gets a fresh Guid so that ContainsTab, TabFromGuid and
            // RemoveTab can find it by Id.
            if (tab.Id == Guid.Empty) tab.Id = Guid.NewGuid();

            tab.TabChanged += OnTabChanged;
            tab.TabClosed += OnTabClosed;
            tab.TabLinkAdded += OnTabLinkAdded;
            tab.TabLinkRemoved += OnTabLinkRemoved;
            tab.Manager = this;
            // The tab is appended first and then moved into its category group, so it ends up
            // after the tabs already in that group.
            _tabs.Add(tab);
            PlaceTabInRightCategory(tab);
            RaiseTabAdded(tab);
            // The first tab ever added becomes active even when activate is false, so a non-empty
            // strip always has an active tab.
            if (activate || _tabs.Count == 1) ActiveTab = tab;
            CollectionModified();
        }

        /// <summary>
        /// Handles the TabLinkRemoved event of the tab control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnTabLinkRemoved(object sender, EventArgs e)
        {
            if (TabLinkRemoved != null) TabLinkRemoved(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Handles the TabLinkAdded event of the tab control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnTabLinkAdded(object sender, EventArgs e)
        {
            if (TabLinkAdded != null) TabLinkAdded(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Inserts the tab.
        /// </summary>
        /// <param name="tab">The tab.</param>
        /// <param name="idx">The idx.</param>
        public void InsertTab(DockingTab tab, int idx)
        {
            // A tab moved in from elsewhere drops its link first and is then detached from its
            // current manager; that manager may be this one.
            if (tab.LinkedTab != null) tab.SilentlyResetLink();
            if (tab.Manager != null) tab.Manager.RemoveTab(tab.Id);
            // A tab still present after the removal above is a duplicate, which would break the
            // one-entry-per-Id rule that RemoveTab depends on.
            if (_tabs.Contains(tab)) throw new ArgumentException();
            if (idx < 0 || idx > _tabs.Count)
                _tabs.Add(tab);
            else
            {
                // Non-movable tabs keep their slots. The index moves right past them and can reach
                // Count, which appends the tab.
                while (_tabs.Count != 0 && idx < _tabs.Count && !_tabs[idx].CanMove)
                    idx++;
                _tabs.Insert(idx, tab);
            }

            tab.Manager = this;

            tab.TabChanged += OnTabChanged;
            tab.TabClosed += OnTabClosed;
            tab.TabLinkAdded += OnTabLinkAdded;
            tab.TabLinkRemoved += OnTabLinkRemoved;

            // Placement by category runs after insertion, so the requested index holds only within
            // the tab's category group.
            PlaceTabInRightCategory(tab);
            RaiseTabAdded(tab);
            if (ActiveTab == null) ActiveTab = tab;
            CollectionModified();
        }

        /// <summary>
        /// Gets the tab count.
        /// </summary>
        /// <value>The tab count.</value>
        public int TabCount => _tabs.Count(a => a.Sheet.ShowTab);

        /// <summary>
        /// Handles the TabClosed event of the tab.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnTabClosed(object sender, EventArgs e)
        {
            // forward this to the user of the library
            var tab = sender as DockingTab;
            if (tab != null)
            {
                // Removal comes first, so the tab is already detached and unsubscribed when its
                // content is disposed and TabClosed goes out.
                RemoveTab(tab.Id);
                tab.ContentControl.Dispose();
            }
            if (TabClosed != null) TabClosed(tab, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the tab.
        /// </summary>
        /// <param name="id">The id.</param>
        public void RemoveTab(Guid id)
        {
            if (!ContainsTab(id))
                throw new InvalidOperationException();

            var tab = TabFromGuid(id);
            if (tab.LinkedTab != null)
            {
                // Links are cleared only when both tabs' content sits under the same grandparent
                // control. Otherwise both sides keep the link.
                if (tab.ContentControl.Parent?.Parent == tab.LinkedTab.ContentControl.Parent?.Parent)
                {
                    tab.LinkedTab.SetLink(null, false, false);
                    tab.SetLink(null, false, false);
                }
            }

            // remove event bindings (stop forwarding)
            tab.TabChanged -= OnTabChanged;
            tab.TabClosed -= OnTabClosed;
            tab.TabLinkAdded -= OnTabLinkAdded;
            tab.TabLinkRemoved -= OnTabLinkRemoved;

            var removedActiveTab = -1;
            // The old position is kept so that the tab now sliding into that slot, or the new last
            // tab, can be activated.
            if (_activeTab != null && id == _activeTab.Id) removedActiveTab = _tabs.IndexOf(tab);

            _tabs.RemoveAll(x => x.Id == id);

            // contained active tab -> select another one
            if (removedActiveTab != -1)
            {
                if (_tabs.Count == 0)
                    ActiveTab = null;
                else if (removedActiveTab == _tabs.Count)
                    ActiveTab = _tabs.Last();
                else
                    ActiveTab = _tabs[removedActiveTab];
            }

            // The tab is detached only after reactivation, so ActiveTab changes run while the
            // removed tab still points to this manager.
            tab.Manager = null;
            if (_tabs.Count == 0)
                _activeTab = null;
            RaiseTabRemoved(tab);
            CollectionModified();
        }

        /// <summary>
        /// Tabs from GUID.
        /// </summary>
        /// <param name="id">The id.</param>
        public DockingTab TabFromGuid(Guid id)
        {
            return _tabs.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Gets or sets the active tab.
        /// </summary>
        /// <value>The active tab.</value>
        public DockingTab ActiveTab
        {
            get
            {
                return _activeTab;
            }

            set
            {
                if (_activeTab != value)
                {
                    // Assigning null or a tab this manager does not hold clears both the active
                    // and last-active tab and still raises ActiveTabChanged.
                    if (!_tabs.Contains(value))
                    {
                        _activeTab = null;
                        _lastActiveTab = null;
                        if (ActiveTabChanged != null) ActiveTabChanged(this, EventArgs.Empty);
                        return;
                    }

                    _lastActiveTab = _activeTab;
                    _activeTab = value;

                    // With a single tab the previous active tab is no longer in the list, so it is
                    // not hidden or deactivated.
                    if (_tabs.Count == 1)
                        _lastActiveTab = null;
                    if (_lastActiveTab != null)
                    {
                        _lastActiveTab.Visible = false;
                        _lastActiveTab.Deactivate();
                    }
                    // Listeners run after the old tab is hidden but before the new one is shown
                    // and activated.
                    if (ActiveTabChanged != null) ActiveTabChanged(this, EventArgs.Empty);
                    if (_activeTab != null)
                    {
                        _activeTab.Visible = true;
                        _activeTab.Activate();
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether [contains tab] [the specified id].
        /// </summary>
        /// <param name="id">The id.</param>
        public bool ContainsTab(Guid id)
        {
            return _tabs.Any(x => x.Id == id);
        }

        /// <summary>
        /// Handles the TabChanged event of the tab control.
        /// </summary>
        /// <param name="tab">The tab.</param>
        /// <param name="property">The property.</param>
        private void OnTabChanged(DockingTab tab, string property)
        {
            if (property == "Category")
                PlaceTabInRightCategory(tab);
            if (TabChanged != null) TabChanged(tab, property);
        }

        /// <summary>
        /// Indexes the of tab.
        /// </summary>
        /// <param name="tab">The tab.</param>
        public int IndexOfTab(DockingTab tab)
        {
            return _tabs.IndexOf(tab);
        }

        /// <summary>
        /// Places the tab in right category.
        /// </summary>
        /// <param name="tab">The tab.</param>
        private void PlaceTabInRightCategory(DockingTab tab)
        {
            // This is a single insertion step. It assumes every other tab is already in category
            // order, and moves the tab left to the end of the tabs with a lower or equal category,
            // or right to the start of the tabs with a higher or equal category. For example,
            // categories [1,3,2] with the 2 at index 2 move it to index 1.
            var currentIdx = _tabs.IndexOf(tab);

            // check left
            var left = currentIdx;
            // The left scan stops at the first earlier tab whose category is not greater, so the
            // tab lands after tabs of equal category.
            for (; left != 0; left--)
                if (_tabs[left - 1].Category <= tab.Category)
                    break;
            if (left != currentIdx)
            {
                _tabs.Remove(tab);
                _tabs.Insert(left, tab);
            }
            else
            {
                // check right if not moved left
                var right = currentIdx;
                // Right is checked only when the tab did not move left, which keeps the tab from
                // being shifted twice in one call.
                for (; right != _tabs.Count - 1; right++)
                    if (_tabs[right + 1].Category >= tab.Category)
                        break;
                if (right != currentIdx)
                {
                    _tabs.Remove(tab);
                    // Removing the tab shifts later tabs left by one, so inserting at right puts
                    // the tab just after the last tab with a smaller category.
                    _tabs.Insert(right, tab);
                }
            }

            CollectionModified();
        }

        /// <summary>
        /// Removes the tab links.
        /// </summary>
        /// <param name="tab">The tab.</param>
        public void RemoveTabLinks(DockingTab tab)
        {
            if (tab.LinkedTab != null)
            {
                if (tab.ContentControl.Parent?.Parent == tab.LinkedTab.ContentControl.Parent?.Parent)
                {
                    tab.LinkedTab.SetLink(null, false, false);
                    tab.SetLink(null, false, false);
                }
            }
        }

        /// <summary>
        /// Sets the index of the tab.
        /// </summary>
        /// <param name="tab">The tab.</param>
        /// <param name="newIndex">The new index.</param>
        public void SetTabIndex(DockingTab tab, int newIndex)
        {
            // Out-of-range indexes leave the order unchanged, but ViewIndex values are still
            // refreshed.
            if (newIndex >= 0 && newIndex < _tabs.Count)
            {
                // A link survives the move only if the linked tab stays next to the new position,
                // within one index of it.
                if (tab.LinkedTab != null && Math.Abs(IndexOfTab(tab.LinkedTab) - newIndex) > 1)
                {
                    RemoveTabLinks(tab);
                }

                _tabs.Remove(tab);
                _tabs.Insert(newIndex, tab);
            }

            CollectionModified();
        }

        /// <summary>
        /// Raises the show tab context menu.
        /// </summary>
        /// <param name="tabControl">The tab control.</param>
        /// <param name="location">The location.</param>
        public void RaiseShowTabContextMenu(TabPanel tabControl, System.Drawing.Point location)
        {
            if (ShowContextMenu != null) ShowContextMenu(tabControl, location);
        }

        /// <summary>
        /// Gets the tab.
        /// </summary>
        /// <param name="idx">The idx.</param>
        public DockingTab GetTab(int idx)
        {
            return _tabs[idx];
        }

        /// <summary>
        /// Gets the tabs.
        /// </summary>
        /// <value>The tabs.</value>
        public IEnumerable<DockingTab> Tabs => _tabs.ToArray();

        /// <summary>
        /// Gets or sets the tab panel.
        /// </summary>
        /// <value>The tab panel.</value>
        public TabPanel TabPanel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [bottom task window is docked].
        /// </summary>
        /// <value><c>true</c> if [bottom task window is docked]; otherwise, <c>false</c>.</value>
        public bool BottomTaskWindowIsDocked
        {
            get
            {
                return _bottomTaskWindowIsDocked;
            }

            set
            {
                if (_bottomTaskWindowIsDocked != value)
                {
                    _bottomTaskWindowIsDocked = value;
                    if (TaskWindowStateChanged != null) TaskWindowStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [right task window is docked].
        /// </summary>
        /// <value><c>true</c> if [right task window is docked]; otherwise, <c>false</c>.</value>
        public bool RightTaskWindowIsDocked
        {
            get
            {
                return _rightTaskWindowIsDocked;
            }

            set
            {
                if (_rightTaskWindowIsDocked != value)
                {
                    _rightTaskWindowIsDocked = value;
                    if (TaskWindowStateChanged != null) TaskWindowStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Collections the modified.
        /// </summary>
        private void CollectionModified()
        {
            // Every tab, hidden or not, gets ViewIndex equal to its list position, so this must
            // run after any change to the order.
            for (int idx = 0; idx < _tabs.Count; idx++)
            {
                ISheet sh = _tabs[idx].Sheet;
                if (sh != null)
                    sh.ViewIndex = idx;
            }
        }

        /// <summary>
        /// Transition manager for our panel
        /// </summary>
        public Transitions.TransitionManager TransitionManager
        {
            get;
        }

        /// <summary> 
        ///  Initializes all resources r this component.
        /// </summary>
        public TabManager()
        {
            TransitionManager = new Transitions.TransitionManager();
        }
        /// <summary>
        /// Closes all tabs.
        /// </summary>
        public void CloseAllTabs()
        {
            // The loop runs over a copy because each Close call can end in RemoveTab, which
            // changes _tabs.
            var tabs = _tabs.ToArray();
            foreach (DockingTab tab in tabs)
                tab.Close();
        }
    }
}

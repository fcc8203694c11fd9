using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Transitions;

namespace Docking
{
    public class TabManager
    {
        private bool _rightTaskWindowIsDocked;
        private bool _bottomTaskWindowIsDocked;

        #region Events

        public event EventHandler TabAdded;
        public event EventHandler TabRemoved;
        public event EventHandler TabClosed;

        public event NewTabHandler NewTabClicked;

        public event EventHandler ActiveTabChanged;

        public event EventHandler TabLinkAdded;
        public event EventHandler TabLinkRemoved;

        public event TabChangedHandler TabChanged;

        public event EventHandler TaskWindowStateChanged;

        #endregion

        public event TabContextHandler ShowContextMenu;

        /// <summary>
        /// The list of tabs governed by this TabManager.
        /// </summary>
        private List<DockingTab> _tabs = new List<DockingTab>();

        public TabManager()
        {
            _transitionManager = new TransitionManager();
        }

        /// <summary>
        /// Gets the manager object responsible for tracking and updating
        /// transitions added to the tabs controlled by this manager.
        /// </summary>
        public TransitionManager TransitionManager
        {
            get { return _transitionManager; }
        }

        /// <summary>
        /// Creates a new tab with a given title.
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public DockingTab AddTab(string title, bool activate = false)
        {
            DockingTab tab = new DockingTab();
            tab.Title = title;

            AddTab(tab, activate);
            return tab;
        }

        /// <summary>
        /// Adds an existing DockingTab to this tabset, and optionally
        /// makes it the active tab.
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="activate"></param>
        public void AddTab(DockingTab tab, bool activate = false)
        {
            // A tab without an id gets a new Guid, because RemoveTab, ContainsTab and TabFromGuid
            // look tabs up only by Id.
            if (tab.Id == Guid.Empty)
                tab.Id = Guid.NewGuid();

            tab.TabChanged += OnTabChanged;
            tab.TabClosed += OnTabClosed;
            tab.TabLinkAdded += OnTabLinkAdded;
            tab.TabLinkRemoved += OnTabLinkRemoved;

            tab.Manager = this;
            _tabs.Add(tab);

            // Category ordering is applied before TabAdded is raised, so handlers see the tab at
            // its final position.
            PlaceTabInRightCategory(tab);

            RaiseTabAdded(tab);

            // The first tab added always becomes active, even when activate is false.
            if (activate || _tabs.Count == 1)
                ActiveTab = tab;

            CollectionModified();
        }

        private void OnTabLinkRemoved(object sender, EventArgs e)
        {
            if (TabLinkRemoved != null)
                TabLinkRemoved(sender, EventArgs.Empty);
        }

        private void OnTabLinkAdded(object sender, EventArgs e)
        {
            if (TabLinkAdded != null)
                TabLinkAdded(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Inserts a tab that already exists at a particular position in
        /// this manager's set of tabs.  This mainly applies to
        /// drag & drop tab repositioning.
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="idx"></param>
        public void InsertTab(DockingTab tab, int idx)
        {
            // The link and the previous manager are cleared first, so a tab dragged from another
            // manager (or within this one) is removed there and fires its removed event before
            // being inserted here. After that, finding it still in _tabs means it was listed
            // without its manager being set.
            if (tab.LinkedTab != null)
                tab.SilentlyResetLink();

            if (tab.Manager != null)
                tab.Manager.RemoveTab(tab.Id);

            if (_tabs.Contains(tab))
                throw new ArgumentException();
            // An index below zero or beyond the count appends instead of throwing, so any negative
            // value means "add at end".
            if (idx < 0 || idx > _tabs.Count)
                _tabs.Add(tab);
            else
            {
                // skip tabs that cannot be moved
                while (_tabs.Count != 0 && idx < _tabs.Count && !_tabs[idx].CanMove)
                    idx++;
                _tabs.Insert(idx, tab);
            }

            tab.Manager = this;
            tab.TabChanged += OnTabChanged;
            tab.TabClosed += OnTabClosed;
            tab.TabLinkAdded += OnTabLinkAdded;
            tab.TabLinkRemoved += OnTabLinkRemoved;

            PlaceTabInRightCategory(tab);
            RaiseTabAdded(tab);

            if (ActiveTab == null)
                ActiveTab = tab;

            CollectionModified();
        }

        /// <summary>
        /// Gets the number of tabs currently managed by this manager.
        /// </summary>
        public int TabCount
        {
            get { return _tabs.Count(); }
        }

        private void OnTabClosed(object sender, EventArgs e)
        {
            DockingTab tab = sender as DockingTab;
            if (tab != null)
                RemoveTab(tab.Id);

            // ContentControl is disposed after removal, so the control is never disposed while the
            // tab is still listed. The tab is gone before TabClosed subscribers run.
            tab.ContentControl.Dispose();

            if (TabClosed != null)
                TabClosed(tab, EventArgs.Empty);
        }

        /// <summary>
        /// Removes a tab managed by this manager and control (if there is one).
        /// </summary>
        /// <param name="id"></param>
        public void RemoveTab(Guid id)
        {
            if (!ContainsTab(id))
                throw new InvalidOperationException();

            DockingTab tab = TabFromGuid(id);
            // The link is broken only when both tabs' content controls share a parent. Both sides
            // are cleared so that neither one points at a tab that has left the list.
            if (tab.LinkedTab != null && tab.ContentControl.Parent == tab.LinkedTab.ContentControl.Parent)
            {
                tab.LinkedTab.SetLink(null, false);
                tab.SetLink(null, false);
            }

            tab.TabChanged -= OnTabChanged;
            tab.TabClosed -= OnTabClosed;
            tab.TabLinkAdded -= OnTabLinkAdded;
            tab.TabLinkRemoved -= OnTabLinkRemoved;

            int idx = -1;
            // The position is recorded only for the active tab, so a replacement can be chosen
            // after removal. The tab that now holds the same index becomes active, or the new last
            // tab when the removed one was last. For example, removing active index 2 of 3
            // activates the new index 1.
            if (_activeTab != null && id == _activeTab.Id)
            {
                idx = _tabs.IndexOf(tab);
            }

            _tabs.RemoveAll(x => x.Id == id);

            if (idx != -1)
            {
                if (_tabs.Count == 0)
                    ActiveTab = null;
                else if (idx == _tabs.Count)
                    ActiveTab = _tabs.Last();
                else
                    ActiveTab = _tabs[idx];
            }

            tab.Manager = null;
            // ActiveTab is set again here because its setter returns early while the lock is on.
            // With an empty list, no tab may stay active even when locked.
            if (_tabs.Count == 0)
                _activeTab = null;

            RaiseTabRemoved(tab);
            CollectionModified();
        }

        /// <summary>
        /// Returns DockingTab object matching given Guid id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DockingTab TabFromGuid(Guid id)
        {
            return _tabs.FirstOrDefault(x => x.Id == id);
        }

        private DockingTab _activeTab;
        private DockingTab _lastActiveTab;

        private bool _activeTabLocked = false;

        public DockingTab ActiveTab
        {
            get { return _activeTab; }
            set
            {
                if (_activeTabLocked)
                    return;

                if (_activeTab == value)
                    return;

                // A value that is not in the list, null included, clears both the active tab and
                // the previous active tab and raises the change event. No tab is activated or
                // deactivated on this path.
                if (!_tabs.Contains(value))
                {
                    _activeTab = null;
                    _lastActiveTab = null;
                    if (ActiveTabChanged != null)
                        ActiveTabChanged(this, EventArgs.Empty);
                    return;
                }

                _lastActiveTab = _activeTab;
                _activeTab = value;

                // With a single tab there is no other tab to hide, so the previous reference is
                // dropped.
                if (_tabs.Count == 1)
                    _lastActiveTab = null;

                if (_lastActiveTab != null)
                {
                    _lastActiveTab.Visible = false;
                    _lastActiveTab.Deactivate();
                }

                // Subscribers are notified after the old tab is hidden and deactivated, but before
                // the new tab becomes visible and is activated.
                if (ActiveTabChanged != null)
                    ActiveTabChanged(this, EventArgs.Empty);

                if (_activeTab != null)
                    _activeTab.Visible = true;

                if (_activeTab != null)
                    _activeTab.Activate();
            }
        }

        /// <summary>
        /// Determines if a tab referenced by a given Guid is managed
        /// by this manager.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ContainsTab(Guid id)
        {
            return _tabs.Where(x => x.Id == id).Any();
        }

        private void RaiseTabAdded(DockingTab tab)
        {
            if (TabAdded != null)
                TabAdded(tab, EventArgs.Empty);
        }

        private void RaiseTabRemoved(DockingTab tab)
        {
            if (TabRemoved != null)
                TabRemoved(tab, EventArgs.Empty);
        }

        private void OnTabChanged(DockingTab tab, string property)
        {
            // A Category change moves the tab to its sorted position before the change is passed
            // on.
            if (property == "Category")
                PlaceTabInRightCategory(tab);

            if (TabChanged != null)
                TabChanged(tab, property);
        }

        /// <summary>
        /// Gets the index of a tab currently managed by this manager.
        /// </summary>
        /// <param name="tab"></param>
        /// <returns></returns>
        public int IndexOfTab(DockingTab tab)
        {
            return _tabs.IndexOf(tab);
        }

        private void PlaceTabInRightCategory(DockingTab tab)
        {
            // first try to find tabs that should be moved to right
            int idx = _tabs.IndexOf(tab);

            int idx2 = idx;

            // Moves the tab left past every earlier neighbour whose Category is greater, so the
            // list stays sorted by Category. With categories [1,3,3,2] and the tab at index 3,
            // idx2 ends at 1 and the result is [1,2,3,3].
            for (int i = idx; i != 0; i--)
            {
                DockingTab era = _tabs[i - 1];
                if (era.Category > tab.Category)
                    idx2 = i - 1;
                else
                    break;
            }

            if (idx2 != idx)
            {
                _tabs.Remove(tab);
                _tabs.Insert(idx2, tab);
            }
            else
            {
                // tab is not moved to left, so try to find tabs that should be moved to left
                for (int i = idx; i != _tabs.Count - 1; i++)
                {
                    DockingTab era = _tabs[i + 1];
                    if (era.Category < tab.Category)
                        idx2 = i + 1;
                    else
                        break;
                }

                if (idx2 != idx)
                {
                    _tabs.Remove(tab);
                    _tabs.Insert(idx2, tab);
                }
            }

            CollectionModified();
        }

        public void RemoveTabLinks(DockingTab tab)
        {
            if (tab.LinkedTab != null && tab.ContentControl.Parent == tab.LinkedTab.ContentControl.Parent)
            {
                tab.LinkedTab.SetLink(null, false);
                tab.SetLink(null, false);
            }
        }

        public void SetTabIndex(DockingTab tab, int newIndex)
        {
            // An index out of range leaves the order unchanged but still renumbers the sheets. The
            // link is kept only while the linked tab sits no more than one position away from the
            // new index.
            if (newIndex >= 0 && newIndex < _tabs.Count)
            {
                if (tab.LinkedTab != null)
                {
                    int linkedTabIndex = IndexOfTab(tab.LinkedTab);
                    if (Math.Abs(linkedTabIndex - newIndex) > 1)
                        RemoveTabLinks(tab);
                }

                _tabs.Remove(tab);
                _tabs.Insert(newIndex, tab);
            }

            CollectionModified();
        }

        /// <summary>
        /// Called by a TabPanel when its plus sign where
        /// new tabs can be added is clicked.  This method
        /// in turn raises the NewTabClicked event.
        /// </summary>
        /// <param name="panel"></param>
        public void RaiseNewTabClicked(TabPanel panel)
        {
            if (NewTabClicked != null)
                NewTabClicked(panel);
        }

        /// <summary>
        /// Called by a TabPanel when it needs a context menu to be shown.  This
        /// method raises the ShowContextMenu event.
        /// </summary>
        /// <param name="tabControl"></param>
        /// <param name="location"></param>
        public void RaiseShowTabContextMenu(TabPanel tabControl, System.Drawing.Point location)
        {
            if (ShowContextMenu != null)
                ShowContextMenu(tabControl, location);
        }

        /// <summary>
        /// Gets a tab by its index in this manager.  Indexes
        /// are zero-based.
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public DockingTab GetTab(int idx)
        {
            return _tabs[idx];
        }

        /// <summary>
        /// Gets all tabs in this manager.
        /// </summary>
        public IEnumerable<DockingTab> Tabs
        {
            // Returns a copy, so callers may add or remove tabs while enumerating it.
            get { return _tabs.ToArray(); }
        }

        private TabPanel _tabPanel;
        private TransitionManager _transitionManager;

        /// <summary>
        /// Gets or sets a reference (back pointer) to the parent
        /// TabPanel object managing this TabManager.
        /// </summary>
        public TabPanel TabPanel
        {
            get { return _tabPanel; }
            set { _tabPanel = value; }
        }

        #region dockable window docking

        public bool BottomTaskWindowIsDocked
        {
            get { return _bottomTaskWindowIsDocked; }
            set
            {
                // The event fires only when the value actually changes. Setting the same value
                // again raises nothing.
                if (_bottomTaskWindowIsDocked != value)
                {
                    _bottomTaskWindowIsDocked = value;
                    if (TaskWindowStateChanged != null)
                        TaskWindowStateChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool RightTaskWindowIsDocked
        {
            get { return _rightTaskWindowIsDocked; }
            set
            {
                if (_rightTaskWindowIsDocked != value)
                {
                    _rightTaskWindowIsDocked = value;
                    if (TaskWindowStateChanged != null)
                        TaskWindowStateChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        public void SortTabs()
        {
            // Reorders by the tabs' Left position. Category order is not applied again, and sheet
            // view indexes are not updated here.
            _tabs = _tabs.OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// To be called whenever the underlying collection of tabs gets modified.
        /// This will force updating indexes in all tabs.
        /// </summary>
        private void CollectionModified()
        {
            // Each sheet's ViewIndex is set to its tab's current position. Any method that
            // reorders _tabs must call this afterwards, or the indexes go stale.
            for (int i = 0; i < _tabs.Count; i++)
                if (_tabs[i].Sheet != null) 
                    _tabs[i].Sheet.ViewIndex = i;
        }

        /// <summary>
        /// While locked, ActiveTab assignments are ignored. The exception is removal of the last
        /// tab, which still clears the active tab.
        /// </summary>
        public bool ActiveTabLocked
        {
            get { return _activeTabLocked; }
            set { _activeTabLocked = value; }
        }
    }
}

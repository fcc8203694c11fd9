/*
 * Menu command whose drop-down lists tool view plugins and adds a clone of the chosen one to the
 * active signal sheet. Each time the drop-down opens, its entries are rebuilt in name order,
 * skipping restricted and dashboard-only views, and every entry is disabled unless a non-overview
 * signal sheet is active. A click only stores the item in _clickItem; OnDropDownClosed then acts
 * on it and clears it. Close detaches the handlers attached in the constructor.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class NewToolViewCommand : MenuCommand
    {
        private ToolStripItem _clickItem;

        public NewToolViewCommand (ToolStripMenuItem item) : base (item)
        {
            item.DropDownItemClicked += OnDropDownItemClicked;
            item.DropDownClosed += OnDropDownClosed;
            item.DropDownOpening += OnDropDownOpening;
        }

        public override void Close ()
        {
            _menuItem.DropDownItemClicked -= OnDropDownItemClicked;
            _menuItem.DropDownClosed -= OnDropDownClosed;
            _menuItem.DropDownOpening -= OnDropDownOpening;
            base.Close ();
        }

        private void OnDropDownClosed (object sender, EventArgs e)
        {
            if (_clickItem != null)
            {
                IToolViewPlugin plugin = _clickItem.Tag as IToolViewPlugin;

                if (plugin != null)
                {
                    ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
                    IToolViewPlugin[] views = Manager.Workspace.ToolViews.GetViews(sheet);

                    // A single-instance plugin is not added again when the active sheet already
                    // has a view with the same ID; in that case the stored click is discarded.
                    if (plugin.SingleInstance)
                    {
                        foreach (IToolViewPlugin view in views)
                        {
                            if (view.ID == plugin.ID)
                            {
                                _clickItem = null;
                                return;
                            }
                        }
                    }

                    // Adds a clone rather than the plugin instance held in the menu, and flips the
                    // item's check mark.
                    plugin = plugin.Clone() as IToolViewPlugin;
                    ((ToolStripMenuItem)_clickItem).Checked = !((ToolStripMenuItem)_clickItem).Checked;
                    Manager.Workspace.ToolViews.AddView(sheet, plugin, true, true);
                   
                }

                _clickItem = null;
            }
        }

        
        /// <summary>
        /// Walks the workspace sheets and skips any that are not signal sheets. On the first signal
        /// sheet where ToolViews.Find(plugin.ID) returns a view, it makes that sheet active and
        /// returns true; otherwise it returns false.
        /// </summary>
        private bool ViewExists(IToolViewPlugin plugin)
        {
            
            foreach (ISheet sheet in Manager.Workspace.Sheets)
            {
                ISignalSheet s = sheet as ISignalSheet;
                if (s == null) continue;

                if (Manager.Workspace.ToolViews.Find(plugin.ID) != null)
                {
                    Manager.Workspace.ActiveSheet = s;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Acts only on a pending click, and clears the click afterwards whether or not a view was
        /// added.
        /// </summary>
        protected override void Execute (IWorkspace workspace)
        {
            if (_clickItem != null)
            {
                Application.DoEvents();
                IToolViewPlugin plugin = _clickItem as IToolViewPlugin;

                if (plugin != null)
                {
                    plugin = plugin.Clone() as IToolViewPlugin;
                    ((ToolStripMenuItem)_clickItem).Checked = 
                        !((ToolStripMenuItem)_clickItem).Checked;

                    Manager.Workspace.ToolViews.AddView (
                        Manager.Workspace.ActiveSignalSheet, plugin, true, true);
                }

                _clickItem = null;
            }
        }

        private void OnDropDownOpening (object sender, EventArgs e)
        {
            int index = 0;

            while (index < _menuItem.DropDownItems.Count)
            {
                if (_menuItem.DropDownItems[index].Tag is IToolViewPlugin)
                {
                    _menuItem.DropDownItems.RemoveAt (index);
                }
                else index++;
            }

            // The active sheet only decides whether entries are enabled; the list itself is built
            // either way.
            var sheet = Manager.Workspace.ActiveSignalSheet;

            // Keyed by view name, so entries come out in alphabetical order; two views with the
            // same name make SortedList.Add throw ArgumentException.
            var items = new SortedList<string, ToolStripItem>();

            foreach (IToolViewPlugin view in Manager.Workspace.Application.ToolViews)
            {
                if (view.Licensing == LicensingStatus.Restricted ||
                    view.DashboardOnly) continue;

                ToolStripMenuItem item = new ToolStripMenuItem (view.Name);

                if (sheet != null && !sheet.IsOverviewSheet)
                {
                    item.Enabled = true;
                }
                else item.Enabled = false;

                item.Tag = view;
                items.Add (view.Name, item);
            }

            foreach (ToolStripItem item in items.Values)
            {
                _menuItem.DropDownItems.Add(item);
            }
        }

        private void OnDropDownItemClicked (object sender, ToolStripItemClickedEventArgs e)
        {
            _clickItem = e.ClickedItem;
        }
    }
}

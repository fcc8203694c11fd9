/*
 * Rebuilds the menu item's drop-down from the licensed tool view plugins, sorted by name, each
 * time it opens, and adds a view to the active signal sheet for the entry picked. The click
 * handler only stores the clicked item; OnDropDownClosed then clones that item's plugin, flips the
 * item's check mark and adds the clone as a view, clearing the stored item afterwards. Close
 * removes the handlers attached in the constructor.
 */
using BraneRix.ComponentModel;
using BraneRix.Viewer;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
    public class NewToolViewCommand : MenuCommand
    {
        private ToolStripItem _clickItem;

        public NewToolViewCommand(ToolStripMenuItem item)
            : base(item)
        {
            item.DropDownItemClicked += OnDropDownItemClicked;
            item.DropDownClosed += OnDropDownClosed;
            item.DropDownOpening += OnDropDownOpening;
        }

        public override void Close()
        {
            _menuItem.DropDownItemClicked -= OnDropDownItemClicked;
            _menuItem.DropDownClosed -= OnDropDownClosed;
            _menuItem.DropDownOpening -= OnDropDownOpening;
            base.Close();
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            if (_clickItem != null)
            {
                IToolViewPlugin plugin = _clickItem.Tag as IToolViewPlugin;
                if (plugin != null)
                {
                    // A clone is added rather than the registered plugin, so each pick gives the
                    // sheet its own instance.
                    plugin = plugin.Clone() as IToolViewPlugin;

                    ToolStripMenuItem item = (ToolStripMenuItem)_clickItem;
                    // The entry is rebuilt unchecked on the next opening, so this mark does not
                    // carry over.
                    item.Checked = !item.Checked;
                    Manager.Workspace.ActiveSignalSheet.ToolViews.AddView(plugin);
                }
                _clickItem = null;
            }
        }

        protected override void Execute(IWorkspace workspace)
        {
            if (_clickItem != null)
            {
                Application.DoEvents();

                IToolViewPlugin plugin = _clickItem as IToolViewPlugin;
                if (plugin != null)
                {
                    // Create new instance of plugin
                    plugin = plugin.Clone() as IToolViewPlugin;

                    // Add new view with the toolview
                    ToolStripMenuItem item = (ToolStripMenuItem)_clickItem;
                    item.Checked = !item.Checked;
                    Manager.Workspace.ActiveSignalSheet.ToolViews.AddView(plugin);
                }

                _clickItem = null;
            }
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            // Entries with a plugin Tag are removed and fixed entries kept; i advances only past
            // kept items.
            int i = 0;
            while (i < _menuItem.DropDownItems.Count)
            {
                if (_menuItem.DropDownItems[i].Tag is IToolViewPlugin)
                {
                    _menuItem.DropDownItems.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            // Keyed by plugin name so entries come out alphabetically; Add throws if two licensed
            // plugins share a name.
            SortedList<string, ToolStripItem> items = new SortedList<string, ToolStripItem>();
            foreach (IToolViewPlugin plugin in Manager.Workspace.Application.ToolViews.Views)
            {
                // Only plugins whose Licensing is NotLicensed get no entry; every other status is
                // listed.
                if (plugin.Licensing != LicensingStatus.NotLicensed)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(plugin.Name);

                    // Entries are disabled with no active signal sheet or an overview sheet, since
                    // views are added to ActiveSignalSheet.
                    if ((sheet != null) && !sheet.IsOverviewSheet)
                    {
                        item.Enabled = true;
                    }
                    else
                    {
                        item.Enabled = false;
                    }

                    item.Tag = plugin;
                    items.Add(plugin.Name, item);
                }
            }

            // Appended after any kept fixed entries, in key order.
            foreach (ToolStripItem item in items.Values)
            {
                _menuItem.DropDownItems.Add(item);
            }
        }

        private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            _clickItem = e.ClickedItem;
        }
    }
}

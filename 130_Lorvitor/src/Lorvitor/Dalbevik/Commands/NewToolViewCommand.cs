/*
 * Lists tool-view plugins in a menu, sorted by name, and adds a copy of the chosen one as a view
 * on the active signal sheet. Entries are rebuilt on each DropDownOpening. A click is recorded in
 * _clickItem and handled in OnDropDownClosed, which respects plugins marked SingleInstance. The
 * MenuCommand base supplies the click and parent-menu refresh hooks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.Dalbevik.Commands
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
            if (_clickItem == null)
            {
                return;
            }

            // Entries are enabled only while a non-overview signal sheet is active, and disabled
            // entries cannot be clicked, so a handled click implies signalSheet was set when the
            // menu opened.
            if (_clickItem.Tag is IToolViewPlugin plugin)
            {
                var signalSheet = Manager.Workspace.ActiveSignalSheet;
                var views = Manager.Workspace.ToolViews.GetViews(signalSheet);
                // For a single-instance view that is already on the active sheet, the click does
                // nothing and _clickItem is cleared.
                if (plugin.SingleInstance)
                {
                    foreach (var toolViewPlugin in views)
                    {
                        if (toolViewPlugin.ID == plugin.ID)
                        {
                            _clickItem = null;
                            return;
                        }
                    }
                }

                // The view receives a clone rather than the object held in the menu's Tag and in
                // the application's plugin list.
                plugin = plugin.Clone() as IToolViewPlugin;
                var ownerItem = _clickItem as ToolStripMenuItem;
                ownerItem.Checked = !ownerItem.Checked; // restore check toggled by clicking
                Manager.Workspace.ToolViews.AddView(signalSheet, plugin, true, true);
            }

            _clickItem = null;
        }

        private bool ViewExists(IToolViewPlugin plugin)
        {
            foreach (ISheet sheet in Manager.Workspace.Sheets)
            {
                if (sheet is ISignalSheet signalSheet)
                {
                    if (Manager.Workspace.ToolViews.Find(plugin.ID) != null)
                    {
                        Manager.Workspace.ActiveSheet = signalSheet;
                        return true;
                    }
                }
            }

            return false;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            // Acts only on a click still recorded in _clickItem and clears it afterwards.
            if (_clickItem != null)
            {
                Application.DoEvents();

                // Insert new plugin instance
                if (_clickItem is IToolViewPlugin plugin)
                {
                    plugin = plugin.Clone() as IToolViewPlugin;
                    ToolStripMenuItem ownerItem = _clickItem as ToolStripMenuItem;
                    ownerItem.Checked = !ownerItem.Checked; // restore check toggled by clicking
                    Manager.Workspace.ToolViews.AddView(Manager.Workspace.ActiveSignalSheet, plugin, true, true);
                }

                _clickItem = null;
            }

#pragma warning disable VSTHRD103 // Call async methods when in an async method
            return Task.CompletedTask;
#pragma warning restore VSTHRD103 // Call async methods when in an async method
        }

        private void OnDropDownOpening(object sender, System.EventArgs e)
        {
            var i = 0;
            // The index advances only when the current entry is kept, so consecutive plugin
            // entries are all removed.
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

            var signalSheet = Manager.Workspace.ActiveSignalSheet;
            // SortedList orders the entries by plugin Name; Add throws ArgumentException if two
            // listed plugins share a name.
            var sortedList = new SortedList<string, ToolStripItem>();
            foreach (IToolViewPlugin toolView in Manager.Workspace.Application.ToolViews)
            {
                // Plugins with an invalid license or marked dashboard-only get no entry.
                if (toolView.Licensing != LicensingStatus.LicenseIsInvalid && !toolView.DashboardOnly)
                {
                    var menuItem = new ToolStripMenuItem(toolView.Name);

                    // For example, with an overview sheet active or no signal sheet at all, every
                    // entry is listed but disabled.
                    if (signalSheet != null && !signalSheet.IsOverviewSheet)
                    {
                        menuItem.Enabled = true;
                    }
                    else
                    {
                        menuItem.Enabled = false;
                    }

                    menuItem.Tag = toolView;
                    sortedList.Add(toolView.Name, menuItem);
                }
            }

            // Sorted entries are appended after any non-plugin entries that survived the removal
            // loop.
            foreach (ToolStripItem item in sortedList.Values)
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

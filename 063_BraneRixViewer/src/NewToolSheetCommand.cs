/*
 * Fills the menu item's drop-down with one entry per report or document sheet plugin each time it
 * opens, and adds a new sheet for the chosen plugin. A click only records the item; the sheet is
 * created in OnDropDownClosed, after which the record is cleared. Close detaches the three
 * handlers attached in the constructor.
 */
using BraneRix.ComponentModel;
using BraneRix.Viewer;
using System;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
    public class NewToolSheetCommand : MenuCommand
    {
        private ToolStripItem _clickItem;

        public NewToolSheetCommand(ToolStripMenuItem item)
            : base(item)
        {
            item.DropDownItemClicked += OnDropDownItemClicked;
            item.DropDownOpening += OnDropDownOpening;
            item.DropDownClosed += OnDropDownClosed;
        }

        public override void Close()
        {
            _menuItem.DropDownItemClicked -= OnDropDownItemClicked;
            _menuItem.DropDownOpening -= OnDropDownOpening;
            _menuItem.DropDownClosed -= OnDropDownClosed;
            base.Close();
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            if (_clickItem != null)
            {
                // Pumps pending window messages before the new sheet is created.
                Application.DoEvents();

                ISheetPlugin plugin = _clickItem.Tag as ISheetPlugin;
                if (plugin != null)
                {
                    Manager.Workspace.AddNewSheet(plugin, true);
                }

                // Cleared whether or not the Tag held a plugin, so a later close without a click
                // adds nothing.
                _clickItem = null;
            }
        }

        protected override void Execute(IWorkspace workspace)
        {
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            // Removes entries built on the previous opening, recognised by a plugin Tag; i
            // advances only past kept items so the item shifted into slot i is not skipped.
            int i = 0;
            while (i < _menuItem.DropDownItems.Count)
            {
                if (_menuItem.DropDownItems[i].Tag is ISheetPlugin)
                {
                    _menuItem.DropDownItems.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            foreach (ISheetPlugin plugin in Manager.Workspace.Application.SheetPlugins.Sheets)
            {
                if ((plugin.Category == SheetCategory.ReportSheet) || (plugin.Category == SheetCategory.DocumentSheet))
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(plugin.Name);
                    item.Tag = plugin;
                    // Document sheet entries are listed but disabled while the workspace has
                    // nothing loaded; report sheet entries stay enabled.
                    if ((plugin.Category == SheetCategory.DocumentSheet) && (!Manager.Workspace.IsLoaded))
                    {
                        item.Enabled = false;
                    }
                    // Inserts above the last two entries, so the drop-down needs at least two
                    // items; with 5 items the new entry goes to index 3.
                    _menuItem.DropDownItems.Insert(_menuItem.DropDownItems.Count - 2, item);
                }
            }
        }

        private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            _clickItem = e.ClickedItem;
        }
    }
}

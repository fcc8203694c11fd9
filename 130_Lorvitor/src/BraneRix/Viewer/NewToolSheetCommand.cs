/*
 * Menu command whose drop-down lists the tool and map sheet plugins and opens a new sheet of the
 * chosen kind. The plugin entries are rebuilt each time the drop-down opens. A click only records
 * the item, and the sheet is created once the drop-down has closed. Close detaches the three
 * handlers attached in the constructor.
 */
using System;

using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class NewToolSheetCommand : MenuCommand
    {
        /// <summary>
        /// Item clicked in the drop-down, kept from the click until OnDropDownClosed uses it and
        /// resets it to null.
        /// </summary>
        private ToolStripItem _clickItem;

        public NewToolSheetCommand (ToolStripMenuItem item) : base (item)
        {
            item.DropDownItemClicked += OnDropDownItemClicked;
            item.DropDownOpening += OnDropDownOpening;
            item.DropDownClosed += OnDropDownClosed;
        }

        public override void Close ()
        {
            _menuItem.DropDownItemClicked -= OnDropDownItemClicked;
            _menuItem.DropDownOpening -= OnDropDownOpening;
            _menuItem.DropDownClosed -= OnDropDownClosed;
            base.Close ();
        }

        private void OnDropDownClosed (object sender, EventArgs e)
        {
            if (_clickItem != null)
            {
                // Processes pending window messages, so the closing menu is handled before the new
                // sheet is added.
                Application.DoEvents();
                ISheetPlugin plugin = _clickItem.Tag as ISheetPlugin;

                if (plugin != null)
                {
                    Manager.Workspace.AddNewSheet(plugin, true);
                }

                _clickItem = null;
            }
        }

        protected override void Execute (IWorkspace workspace)
        {
            
        }

        private void OnDropDownOpening (object sender, EventArgs e)
        {
            int index = 0;

            // Removes only entries tagged with a sheet plugin and keeps the fixed items. The index
            // advances only when nothing was removed, because RemoveAt shifts later items down.
            while (index < _menuItem.DropDownItems.Count)
            {
                if (_menuItem.DropDownItems[index].Tag is ISheetPlugin)
                {
                    _menuItem.DropDownItems.RemoveAt (index);
                }
                else index++;
            }

            foreach (ISheetPlugin sheet in Manager.Workspace.Application.SheetPlugins.Sheets)
            {
                if (sheet.Category == SheetCategory.Tool || sheet.Category == SheetCategory.Map)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem (sheet.Name);
                    item.Tag = sheet;

                    if (sheet.Category == SheetCategory.Map && !Manager.Workspace.IsLoaded)
                    {
                        item.Enabled = false;
                    }
                    
                    // Inserts above the last two entries, so plugin items stay ahead of them. With
                    // two fixed items, for example, the first plugin goes to index 0. This needs
                    // at least two items in the drop-down.
                    _menuItem.DropDownItems.Insert (_menuItem.DropDownItems.Count - 2, item);
                }
            }
        }

        private void OnDropDownItemClicked (object sender, ToolStripItemClickedEventArgs e)
        {
            _clickItem = e.ClickedItem;
        }
    }
}

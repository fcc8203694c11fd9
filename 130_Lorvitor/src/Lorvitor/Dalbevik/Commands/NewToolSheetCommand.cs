/*
 * Lists tool-sheet plugins in a menu and adds the chosen one as a new sheet. The MenuCommand base
 * supplies the click and refresh hooks. Plugin entries are rebuilt on each opening, a click is
 * recorded in _clickItem, and the sheet is created in OnDropDownClosed.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.Dalbevik.Commands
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
            if (_clickItem == null)
            {
                return;
            }

            Application.DoEvents();
            if (_clickItem.Tag is ISheetPlugin insert)
            {
                Manager.Workspace.AddNewSheet(insert, true);
            }

            _clickItem = null;
        }

        protected override Task Execute(IWorkspace workspace)
        {
#pragma warning disable VSTHRD103 // Call async methods when in an async method
            return Task.CompletedTask;
#pragma warning restore VSTHRD103 // Call async methods when in an async method
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            // Removes old plugin entries and keeps the menu's fixed entries. The index advances
            // only when nothing was removed, so neighbours aren't skipped: from [P1, P2, X] it
            // removes P1, then P2 at the same index, then keeps X.
            var i = 0;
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
                if (plugin.Category == SheetCategory.Tool || plugin.Category == SheetCategory.WorkspaceTool)
                {
                    var menuItem = new ToolStripMenuItem(plugin.Name) {Tag = plugin};
                    // WorkspaceTool entries stay disabled until a workspace is loaded; Tool
                    // entries are always enabled.
                    if (plugin.Category == SheetCategory.WorkspaceTool && !Manager.Workspace.IsLoaded)
                    {
                        menuItem.Enabled = false;
                    }

                    // Inserts before the last two fixed entries, so the menu needs at least two of
                    // them. With [A, B, C], the first plugin goes to index 1 and the next to index
                    // 2, keeping plugins in enumeration order ahead of B and C.
                    _menuItem.DropDownItems.Insert(_menuItem.DropDownItems.Count - 2, menuItem);
                }
            }
        }

        private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            _clickItem = e.ClickedItem;
        }
    }
}

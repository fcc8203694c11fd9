/*
 * Builds the New Sheet submenu from the application's system sheet templates each time it opens,
 * and adds a sheet to the workspace for the chosen entry. A click only records the item in
 * _clickItem; the sheet is created after the drop-down closes, or at once when the click came
 * while the drop-down was hidden. Execute is empty, so the work happens in these event handlers.
 * Enabled, Visible and Text pass through to the menu item, and Checked is always false.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.Viewer.Properties;
using ViewerConstants = BraneRix.UI.Core.UIConstants;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;

namespace BraneRix.Viewer
{
	// Command class for the menu command 'New Sheet'
	public class NewSheetCommand : BraneRix.UI.Core.Command
	{
		ToolStripMenuItem _item;
		/// <summary>
		/// Item clicked in the drop-down, held until OnDropDownClosed consumes it. Null means no
		/// insertion is pending.
		/// </summary>
		ToolStripItem _clickItem;

		public NewSheetCommand(ToolStripMenuItem menuItem)
		{
			_item = menuItem;
			_item.DropDownOpening += new EventHandler(OnDropDownOpening);
			_item.DropDownItemClicked += new ToolStripItemClickedEventHandler(OnInsertNewSheet);
            _item.DropDownClosed += new EventHandler(OnDropDownClosed);
		}

        public override void Close()
        {
            // Each handler added in the constructor is removed here. New delegates over the same
            // methods compare equal to the originals, so the removal works.
            _item.DropDownOpening -= new EventHandler(OnDropDownOpening);
            _item.DropDownItemClicked -= new ToolStripItemClickedEventHandler(OnInsertNewSheet);
            _item.DropDownClosed -= new EventHandler(OnDropDownClosed);
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            if (_clickItem != null)
            {
                // Processes pending window messages first, so the closing menu is handled before
                // sheet creation starts.
                Application.DoEvents();

                // Plugin sheets
                if (_clickItem.Tag is ISheetPlugin)
                {
                    // A tag holding an ISheetPlugin adds a new sheet of that plugin. Entries built
                    // by OnDropDownOpening carry a Guid, so they take the template branch below.
                    ISheetPlugin sheetPlugin = (ISheetPlugin)_clickItem.Tag;
                    Manager.Workspace.AddNewSheet(sheetPlugin, true);
                }

                // Templates
                if (_clickItem.Tag is Guid)
                {
                    Guid id = (Guid)_clickItem.Tag;
                    ISheetTemplate template = Manager.Workspace.Application.Templates.FindTemplate(id);
                    // A template removed while the menu was open is ignored.
                    ISheet sheet = template == null ? null : template.CreateSheet(Manager.Workspace);

                    // Set the template name + assign template
                    if (sheet != null)
                    {
                        // The sheet takes the template's name and keeps a reference to the
                        // template in CreateTemplate before it is added to the workspace.
                        sheet.Name = template.Name;
                        sheet.CreateTemplate = template;
                        Manager.Workspace.Sheets.Add(sheet, true);
                    }
                }
                // Cleared so that a later close of the menu without a click does not add another
                // sheet.
                _clickItem = null;
            }
        }

        void OnDropDownOpening(object sender, EventArgs e)
        {
            // Items are cleared and rebuilt on every opening, so templates added or removed since
            // the last opening are reflected.
            _item.DropDownItems.Clear();

            foreach (ISheetTemplate template in Manager.Workspace.Application.Templates.SheetTemplates)
            {
                // Only system templates get an entry; all others are skipped.
                if (template.IsSystem)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(template.Name);
                    item.ShortcutKeys = template.ShortcutKeys;

                    // Without a loaded workspace, the entries are listed but disabled.
                    if (!Manager.Workspace.IsLoaded)
                    {
                        item.Enabled = false;
                    }
                    // Icon choice: overview grid sheets get the grid image, other overview sheets
                    // get the markers image, and all non-overview sheets get the signals image.
                    if (template.IsOverviewSheet)
                    {
                        if (template.IsGridSheet)
                            item.Image = Properties.Resources.InsertGrid;
                        else
                            item.Image = Properties.Resources.Markers;
                    }
                    else
                    {
                        item.Image = Properties.Resources.Signals;
                    }
                    // The template ID is stored rather than the template object, so
                    // OnDropDownClosed looks the template up again and skips it if it is no longer
                    // found.
                    item.Tag = template.ID;
                    _item.DropDownItems.Add(item);
                }
            }
        }

        protected override void Execute(IWorkspace workspace)
        {
            // We do not use the Execute when the command fires. This command is fired via the menu and manually
            // add a new sheet into the workspace. 
        }

        void OnInsertNewSheet(object sender, ToolStripItemClickedEventArgs e)
        {
            // The click is only recorded here; the insertion itself happens in OnDropDownClosed.
            _clickItem = e.ClickedItem;
            // A shortcut key can click an entry while the drop-down is closed; no close follows then.
            if (!_item.DropDown.Visible)
                OnDropDownClosed(_item, EventArgs.Empty);
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
           // Always enabled; enabling of individual entries is decided when the drop-down is
           // built.
           Enabled = true;
        }

        public override bool Visible
        {
            get { return _item.Visible; }
            set { _item.Visible = value; }
        }

        public override bool Enabled
        {
            get { return _item.Enabled; }
            set { _item.Enabled = value; }
        }

        public override bool Checked
        {
            get { return false; }
            set { }
        }

        public override string Text
        {
            get { return _item.Text; }
            set { _item.Text = value; }
        }
    }
}

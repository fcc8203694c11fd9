/*
 * Fills a new-sheet menu with one entry per system sheet template and adds the chosen sheet to the
 * workspace. Entries are rebuilt on every DropDownOpening. A click only records the entry in
 * _clickItem, and the sheet is created in OnDropDownClosed after the menu has closed. Execute does
 * nothing, so all the work runs in these handlers.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using BraneRix.UI.Core;
using Application = System.Windows.Forms.Application;

namespace Lorvitor.Dalbevik.Commands
{
    public class NewSheetCommand : Command
    {
        private readonly ToolStripMenuItem _item;
        /// <summary>
        /// Entry clicked since the last close. Null means the close handler has nothing to do, and
        /// it is reset to null after each use.
        /// </summary>
        private ToolStripItem _clickItem;

        public NewSheetCommand(ToolStripMenuItem menuItem)
        {
            _item = menuItem;
            _item.DropDownOpening += OnDropDownOpening;
            _item.DropDownItemClicked += OnInsertNewSheet;
            _item.DropDownClosed += OnDropDownClosed;
        }

        public override void Close()
        {
            _item.DropDownOpening -= OnDropDownOpening;
            _item.DropDownItemClicked -= OnInsertNewSheet;
            _item.DropDownClosed -= OnDropDownClosed;
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            if (_clickItem != null)
            {
                // Lets queued window messages run before the sheet is created.
                Application.DoEvents();
                // Two tag kinds are handled: a sheet plugin is added directly, while a template ID
                // is looked up again in the template list.
                if (_clickItem.Tag is ISheetPlugin)
                {
                    var insert = (ISheetPlugin) _clickItem.Tag;
                    Manager.Workspace.AddNewSheet(insert, true);
                }

                if (_clickItem.Tag is Guid)
                {
                    var id = (Guid) _clickItem.Tag;
                    var sheetTemplate = Manager.Workspace.Application.Templates.FindTemplate(id);
                    // A template removed after the menu opened is ignored.
                    var insert = sheetTemplate == null ? null : sheetTemplate.CreateSheet(Manager.Workspace);
                    if (insert != null)
                    {
                        // The new sheet takes the template's name and keeps a reference to the
                        // template it came from.
                        insert.Name = sheetTemplate.Name;
                        insert.CreateTemplate = sheetTemplate;
                        Manager.Workspace.Sheets.Add(insert, true);
                    }
                }

                _clickItem = null;
            }
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            // Clearing first makes the entries reflect the templates and load state at the moment
            // of each opening.
            _item.DropDownItems.Clear();
            foreach (var sheetTemplate in Manager.Workspace.Application.Templates.SheetTemplates)
            {
                // Only system templates get entries; all others are skipped.
                if (sheetTemplate.IsSystem)
                {
                    var menuItem = new ToolStripMenuItem(sheetTemplate.Name)
                        {
                            ShortcutKeys = sheetTemplate.ShortcutKeys
                        };
                    // Entries stay listed but disabled until a workspace is loaded.
                    if (!Manager.Workspace.IsLoaded)
                    {
                        menuItem.Enabled = false;
                    }

                    if (sheetTemplate.IsOverviewSheet)
                    {
                        // Overview templates get the table image if grid-based and the markers
                        // image otherwise; any other template gets the signals image.
                        menuItem.Image = sheetTemplate.IsGridSheet ? Images.Insert_Table_16 : Images.Markers;
                    }
                    else
                    {
                        menuItem.Image = Images.Signals;
                    }

                    // The ID is stored rather than the template, so the close handler fetches the
                    // current template by ID.
                    menuItem.Tag = sheetTemplate.ID;
                    _item.DropDownItems.Add(menuItem);
                }
            }
        }

        protected override Task Execute(IWorkspace workspace)
        {
#pragma warning disable VSTHRD103 // Call async methods when in an async method
            return Task.CompletedTask;
#pragma warning restore VSTHRD103 // Call async methods when in an async method
        }

        private void OnInsertNewSheet(object sender, ToolStripItemClickedEventArgs e)
        {
            _clickItem = e.ClickedItem;
            // A shortcut key can click an entry while the drop-down is closed; no close follows then.
            if (!_item.DropDown.Visible)
                OnDropDownClosed(_item, EventArgs.Empty);
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Disabled only in Review cloud mode; every other mode enables the item.
            Enabled = Constants.Settings.CloudMode != Lorvitor.ComponentModel.Mode.CloudMode.Review;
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
            // Always reports unchecked and ignores writes.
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

/*
 * Builds the "Add sheet" submenu of the tab panel's new-tab button each time that button's menu
 * opens, and acts on clicks in it. Templates fall into three groups: normal, overview and grid.
 * Each group is listed after its own separator, with system templates placed at the top of their
 * group. User templates get a nested submenu with add, rename and delete entries, which opens
 * after a short hover delay driven by a shared timer. Every entry carries its template ID as its
 * Tag. The click, rename and delete handlers look the template up again by that ID, so the menu
 * never holds template objects.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;

using BraneRix.UI.Core;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

using Lorvitor.Dalbevik.Docking;
using Lorvitor.Dalbevik.Dialogs;

namespace Lorvitor.Dalbevik.Commands
{
    public class AddNewSheetCommand : Command
    {
        private readonly TabPanel _panel;
        /// <summary>
        /// Holds at most one pending hover timer. Entering an item replaces it, and leaving the
        /// item or the first tick stops and clears it, so only the item entered last can open its
        /// submenu.
        /// </summary>
        private System.Windows.Forms.Timer _sheetTimer;

        public AddNewSheetCommand(TabPanel panel)
        {
            _panel = panel;
            // The menu is rebuilt on every opening, so templates added, renamed or removed since
            // the last opening appear as they are now.
            _panel.NewTabButton.HitMenuItem.DropDownOpening += new EventHandler(OnMenuDropDownOpening);
        }

        public override void Close()
        {
            // Removing a newly created delegate works because delegates bound to the same method
            // and the same instance compare equal.
            _panel.NewTabButton.HitMenuItem.DropDownOpening -= new EventHandler(OnMenuDropDownOpening);
        }

        private void OnMenuDropDownOpening(object sender, EventArgs e)
        {
            ToolStripItemCollection items = _panel.NewTabButton.HitMenuItem.DropDownItems;
            // The root dropdown is emptied, so after this handler it holds only the single "Add
            // sheet" submenu added at the end.
            items.Clear();

            ToolStripMenuItem menuItem = new ToolStripMenuItem(Strings.AddSheet);

            // From here on, items is the submenu's collection, so every group and separator below
            // goes inside "Add sheet" rather than into the root menu.
            items = menuItem.DropDownItems;

            IWorkspace workspace = Manager.Workspace;
            IApplication app = workspace.Application;

            bool hasNormalTemplates = false;
            bool hasOverviewTemplates = false;
            bool hasGridTemplates = false;

            // This first pass only classifies the templates, so that a group's separator is added
            // only when that group will get at least one entry. Grid is tested first, so a
            // template that is both grid and overview counts only as grid.
            foreach (ISheetTemplate template in app.Templates.SheetTemplates)
            {
                if (template.IsGridSheet)
                {
                    hasGridTemplates = true;
                }
                else if (template.IsOverviewSheet)
                {
                    hasOverviewTemplates = true;
                }
                else
                {
                    hasNormalTemplates = true;
                }
            }

            // Decides whether user templates get rename and delete entries next to "Add sheet";
            // CreateRenameAndDeleteItems sizes its array from it.
            bool mayEditSheet = true;

            if (hasNormalTemplates)
            {
                items.Add(new System.Windows.Forms.ToolStripSeparator());

                // This is the position just after the separator. System templates are inserted
                // here, so they end up above the user templates, in reverse order. Example: for
                // [S1, U1, S2], S1 goes to 1, giving [sep, S1]; U1 is appended, giving [sep, S1,
                // U1]; S2 is inserted at 1, giving [sep, S2, S1, U1].
                int insertIndex = items.Count;

                foreach (ISheetTemplate template in app.Templates.SheetTemplates)
                {
                    // Grid templates are excluded here and listed only in the grid group below.
                    if (!template.IsOverviewSheet && !template.IsGridSheet)
                    {
                        ToolStripMenuItem sheetItem = new ToolStripMenuItem(template.Name);

                        sheetItem.ShortcutKeys = template.ShortcutKeys;

                        // Entries stay listed but greyed out while no workspace is loaded, so the
                        // menu's layout does not depend on the load state.
                        if (!workspace.IsLoaded)
                        {
                            sheetItem.Enabled = false;
                        }

                        // The ID is what AddSheet and the rename and delete handlers resolve with
                        // FindTemplate. Those handlers cast Tag to Guid.
                        sheetItem.Tag = template.ID;
                        sheetItem.Click += new EventHandler(OnSheetTemplateClicked);

                        if (template.IsSystem)
                        {
                            sheetItem.Image = Images.Signals;
                            items.Insert((insertIndex), sheetItem);
                        }
                        else
                        {
                            items.Add(sheetItem);
                            // User templates get a nested submenu with add, rename and delete. The
                            // hover handlers below open that submenu after the timer delay.
                            sheetItem.DropDownItems.AddRange(CreateRenameAndDeleteItems(template, mayEditSheet));
                            
                            sheetItem.MouseEnter += new EventHandler(OnEnterItem);
                            sheetItem.MouseLeave += new EventHandler(OnLeaveItem);
                        }
                    }
                }
            }

            if (hasOverviewTemplates)
            {
                items.Add(new System.Windows.Forms.ToolStripSeparator());

                int insertIndex = items.Count;

                foreach (ISheetTemplate template in app.Templates.SheetTemplates)
                {
                    // Grid templates are filtered out here, so an overview template that is also a
                    // grid appears only once, in the grid group.
                    if (template.IsOverviewSheet && !template.IsGridSheet)
                    {
                        ToolStripMenuItem sheetItem = new ToolStripMenuItem(template.Name);

                        if (!workspace.IsLoaded)
                        {
                            sheetItem.Enabled = false;
                        }

                        sheetItem.Tag = template.ID;
                        sheetItem.Click += new EventHandler(OnSheetTemplateClicked);

                        if (template.IsSystem)
                        {
                            if (template.IsGridSheet)
                            {
                                sheetItem.Image = Images.Insert_Table_16;
                            }
                            else
                            {
                                sheetItem.Image = Images.Markers;
                            }
                            items.Insert((insertIndex), sheetItem);
                        }
                        else
                        {
                            items.Add(sheetItem);
                            sheetItem.DropDownItems.AddRange(CreateRenameAndDeleteItems(template, mayEditSheet));
                           
                            sheetItem.MouseEnter += new EventHandler(OnEnterItem);
                            sheetItem.MouseLeave += new EventHandler(OnLeaveItem);
                        }
                    }
                }
            }

            if (hasGridTemplates)
            {
                items.Add(new System.Windows.Forms.ToolStripSeparator());
                int insertIndex = items.Count;

                foreach (ISheetTemplate template in app.Templates.SheetTemplates)
                {
                    // The grid group comes last and takes every grid template, including those
                    // that are also overview templates.
                    if (template.IsGridSheet)
                    {
                        ToolStripMenuItem sheetItem = new ToolStripMenuItem(template.Name);

                         if (!workspace.IsLoaded)
                        {
                            sheetItem.Enabled = false;
                        }
                        
                        sheetItem.Tag = template.ID;
                        sheetItem.Click += OnSheetTemplateClicked;

                        if (template.IsSystem)
                        {
                            if (template.IsGridSheet)
                            {
                                sheetItem.Image = Images.Insert_Table_16;
                            }
                            else
                            {
                                sheetItem.Image = Images.Markers;
                            }

                            items.Insert((insertIndex), sheetItem);
                        }
                        else
                        {
                            items.Add(sheetItem);
                            sheetItem.DropDownItems.AddRange(CreateRenameAndDeleteItems(template, mayEditSheet));

                            sheetItem.MouseEnter += new EventHandler(OnEnterItem);
                            sheetItem.MouseLeave += new EventHandler(OnLeaveItem);
                        }
                    }
                }


            }


            menuItem.Image = Images.Sheet_Layout;

            // The submenu is attached only after it is fully built, as the single entry of the
            // cleared root dropdown.
            _panel.NewTabButton.HitMenuItem.DropDownItems.Add(menuItem);
        }

        private void OnEnterItem(object sender, System.EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // Items without a nested submenu (system templates) start no timer.
            if (item == null || !item.HasDropDownItems)
                return;

            if (_sheetTimer != null)
            {
                _sheetTimer.Stop();
                _sheetTimer = null;
            }

            // Any running timer is stopped first. The new one fires after 300 ms and carries the
            // hovered item in its Tag, so the tick knows which submenu to open.
            _sheetTimer = new System.Windows.Forms.Timer();
            _sheetTimer.Interval = 300;
            _sheetTimer.Tag = item;
            _sheetTimer.Tick += new EventHandler(OnSheetTimerTick);
            _sheetTimer.Start();
        }

        private void OnSheetTimerTick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = ((System.Windows.Forms.Timer)sender).Tag as ToolStripMenuItem;
            if (item == null || !item.HasDropDownItems)
                return;

            // The timer is stopped before the submenu is shown, so each hover opens it at most
            // once.
            if (_sheetTimer != null)
            {
                _sheetTimer.Stop();
                _sheetTimer = null;
            }

            item.ShowDropDown();
        }

        private void OnLeaveItem(object sender, EventArgs e)
        {
            // Leaving the item within 300 ms cancels the pending opening.
            if (_sheetTimer != null)
            {
                _sheetTimer.Stop();
                _sheetTimer = null;
            }
        }

        private void OnSheetTemplateClicked(object sender, EventArgs e)
        {
            ToolStripItem item = (ToolStripItem)sender;

            AddSheet(item);

            // The click may come from a nested submenu, so the whole root dropdown is hidden
            // explicitly after the sheet is added.
            _panel.NewTabButton.HitMenuItem.HideDropDown();
        }

        /// <summary>
        /// Dispatches on the runtime type of Tag. The three checks are independent; in this menu
        /// every Tag is a template ID, so only the Guid branch applies.
        /// </summary>
        private void AddSheet(ToolStripItem item)
        {
            if (item.Tag is ISheetPlugin)
            {
                ISheetPlugin plugin = (ISheetPlugin)item.Tag;
                Manager.Workspace.AddNewSheet(plugin, true);
            }

            if (item.Tag is Guid)
            {
                Guid guid = (Guid)item.Tag;

                ISheetTemplate template = Manager.Workspace.Application.Templates.FindTemplate(guid);

                // FindTemplate can return null, as the rename and delete handlers allow for, and
                // then the entry is ignored.
                if (template == null)
                    return;

                // CreateSheet can return null; then no sheet is added. Otherwise the sheet takes
                // the template's name and remembers the template it was created from.
                ISheet sheet = template.CreateSheet(Manager.Workspace);

                if (sheet != null)
                {
                    sheet.Name = template.Name;
                    sheet.CreateTemplate = template;

                    Manager.Workspace.Sheets.Add(sheet, true);
                }
            }

            if (item.Tag is ReportTemplateEntry)
            {
                Manager.Workspace.DisplayReport(Manager.Workspace.Application.ReportManager.GetReportTemplate(item.Tag as ReportTemplateEntry), true);
            }

        }


        private ToolStripItem[] CreateRenameAndDeleteItems(ISheetTemplate template, bool mayEditSheet)
        {
            // Returns three items (add, rename, delete) when mayEditSheet is true, and just the
            // add item otherwise. The add item routes through the same click handler as a
            // top-level entry.
            ToolStripItem[] items = new ToolStripItem[mayEditSheet ? 3 : 1];

            ToolStripItem addSheetItem = new ToolStripMenuItem(Strings.AddSheet);
            addSheetItem.Tag = template.ID;
            addSheetItem.Click += new EventHandler(OnSheetTemplateClicked);
            items[0] = addSheetItem;

            if (mayEditSheet)
            {
                ToolStripItem renameItem = new ToolStripMenuItem(Strings.RenameSheet);
                renameItem.Tag = template.ID;
                renameItem.Click += new EventHandler(OnSheetRenameClick);
                items[1] = renameItem;

                ToolStripItem deleteItem = new ToolStripMenuItem(Strings.Delete_Sheet);
                deleteItem.Tag = template.ID;
                deleteItem.Click += new EventHandler(OnSheetDeleteClick);
                items[2] = deleteItem;
            }

            return items;
        }

        private void OnSheetRenameClick(object sender, EventArgs e)
        {
            // The dialog is created before the lookup and disposed by the using block even when
            // the template is no longer found.
            using (RenameSheetDialog dlg = new RenameSheetDialog())
            {
                ToolStripItem item = (ToolStripItem)sender;
                Guid guid = (Guid)item.Tag;

                ISheetTemplate template = Manager.Workspace.Application.Templates.FindTemplate(guid);
                if (template != null)
                {
                    dlg.SheetName = template.Name;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The new name is written to the template and saved through
                        // Templates.Update. The menu shows it the next time it is rebuilt.
                        template.Name = dlg.SheetName;
                        Manager.Workspace.Application.Templates.Update(template);
                    }
                }

            }
        }

        private void OnSheetDeleteClick(object sender, EventArgs e)
        {
            
            ToolStripItem item = (ToolStripItem)sender;
            Guid guid = (Guid)item.Tag;

            ISheetTemplate template = Manager.Workspace.Application.Templates.FindTemplate(guid);
            if (template != null)
            {
                var tmpName = String.Format(Strings.Are_you_sure_you_want_to_delete_sheet__0__, template.Name);
                // The template is removed only after the user confirms with Yes in a dialog that
                // shows its name.
                if (MessageBox.Show(tmpName, Strings.Delete_Sheet, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Manager.Workspace.Application.Templates.Remove(template);
                }
            }
            
        }


        /// <summary>
        /// Nothing happens through the command itself; all work is done by the menu's event
        /// handlers.
        /// </summary>
        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The new-sheet button on the panel is shown only while the workspace has a recording. The
        /// Enabled assignments go to the override below, whose setter discards the value.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            if (workspace.Recording != null)
            {
                Enabled = true;
                _panel.ShowNewSheetButton = true;
            }
            else
            {
                Enabled = false;
                _panel.ShowNewSheetButton = false;
            }
        }

        /// <summary>
        /// These overrides return fixed values and ignore assignments, so base-class updates cannot
        /// change them.
        /// </summary>
        public override bool Visible
        {
            get { return true; }
            set { }
        }

        public override bool Enabled
        {
            get { return true; }
            set { }
        }

        public override bool Checked
        {
            get { return false; }
            set { }
        }

        public override string Text
        {
            get { return ""; }
            set { }
        }
    }
}

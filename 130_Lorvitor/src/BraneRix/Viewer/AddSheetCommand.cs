/*
 * Drives a drop-down button that adds sheets and reports to the workspace. Each time the drop-down
 * opens, its items are rebuilt from the application's sheet templates and reports. They are
 * grouped under headers for signal, overview and data sheets and then reports, and every entry is
 * disabled while no recording is loaded. A click on an entry only records which item was picked;
 * when the drop-down closes, that item's Tag decides whether a plugin sheet, a sheet built from a
 * template or a report is added. Execute is empty, so the work runs through these event handlers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;


namespace BraneRix.Viewer
{
    public class AddSheetCommand : Command   
    {
        /// <summary>
        /// Item picked in the open drop-down, or null; OnInsertNewSheet sets it and
        /// OnDropDownItemClosed consumes and clears it.
        /// </summary>
        ToolStripItem _clickedItem;
        ToolStripDropDownButton _item;
        #region Construction
        public AddSheetCommand(IApplication app, ToolStripDropDownButton menuItem)
        {
            _clickedItem = null;
            _item = menuItem;
            _item.DropDownOpening += new EventHandler(OnDropDownOpening);
            _item.DropDownItemClicked += new ToolStripItemClickedEventHandler(OnInsertNewSheet);
            _item.DropDownClosed += new EventHandler(OnDropDownItemClosed);
        }
        #endregion

        #region Close
        public override void Close()
        {
            _item.DropDownOpening -= new EventHandler(OnDropDownOpening);
            _item.DropDownItemClicked -= OnInsertNewSheet;
            _item.DropDownClosed -= OnDropDownItemClosed;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs when the drop-down closes, whether or not an item was clicked, and does nothing
        /// without a recorded item. The Tag type picks the action: an ISheetPlugin adds a plugin
        /// sheet, a Guid is looked up as a template ID, and an IReportDescription displays that
        /// report.
        /// </summary>
        private void OnDropDownItemClosed(object sender,EventArgs e)
        {
            if (_clickedItem != null)
            {
                if (_clickedItem.Tag is ISheetPlugin)
                {
                    // This is a system based sheet.
                    ISheetPlugin plugin = (ISheetPlugin)_clickedItem.Tag;

                    Manager.Workspace.AddNewSheet(plugin, true);
                }
                if (_clickedItem.Tag is Guid)
                {
                    // If this is a template then we're going to create a sheet from it
                    Guid id = (Guid)_clickedItem.Tag;
                    // A template removed since the list was built is ignored.
                    ISheetTemplate template = Manager.Workspace.Application.Templates.FindTemplate(id);
                    // A template that yields no sheet adds nothing; otherwise the new sheet takes
                    // the template's name and keeps a reference to the template it came from.
                    ISheet newSheet = template == null ? null : template.CreateSheet(Manager.Workspace);
                    if (newSheet != null)
                    {
                        newSheet.Name = template.Name;
                        newSheet.CreateTemplate = template;
                        Manager.Workspace.Sheets.Add(newSheet, true);

                    }

                }
                if (_clickedItem.Tag is IReportDescription)
                {
                    // This is a report
                    IReportDescription desc = _clickedItem.Tag as IReportDescription;

                    Manager.Workspace.DisplayReport(desc, true);
                }

                // Clearing here means a later close without a click finds null and adds nothing,
                // and the same pick is never acted on twice.
                _clickedItem = null;
            }
        }
        private void OnDropDownOpening(object sender, EventArgs e)
        {
            // The list is rebuilt from scratch on every opening, so it reflects templates and
            // reports added or removed since the last opening.
            _item.DropDownItems.Clear();

            _item.Image=global::BraneRix.Viewer.Properties.Resources.AddDocument;
            // Load the Default sheets
            IWorkspace workspace = Manager.Workspace;
            IApplication app = workspace.Application;
            bool signalTemplates = false;
            bool overViewTemplates = false;
            bool gridTemplates = false;
            // Detect which sections, if any should be present.
            foreach (ISheetTemplate template in app.Templates.SheetTemplates)
            {
                // Grid takes precedence over overview: a template flagged as both counts only
                // toward the data section, and one flagged as neither lands in the signal section.
                if (template.IsGridSheet)
                    gridTemplates = true;
                else if (template.IsOverviewSheet)
                    overViewTemplates = true;
                else
                    signalTemplates = true;

            }

            int position;
            // Append section headers and templates in the correct position
            // once they are found.

            if (signalTemplates)
            {
                _item.DropDownItems.Add(new MenuDividerItem(Resources.Strings.SignalSheets));
                // Index just after this header. System templates are inserted here and user
                // templates are appended. Example with S1 (system), U1 (user), S2 (system):
                // [header], then [header, S1], then [header, S1, U1], and finally [header, S2, S1,
                // U1]. System entries thus sit above user ones, in reverse enumeration order.
                position = _item.DropDownItems.Count;
                foreach (ISheetTemplate template in app.Templates.SheetTemplates)
                {
                    // Grid templates are listed only in the data section.
                    if (!template.IsOverviewSheet && !template.IsGridSheet)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem(template.Name);
                        item.ShortcutKeys = template.ShortcutKeys;
                        
                        // Entries stay listed but cannot be picked while no recording is loaded.
                        if(!workspace.IsLoaded)
                            item.Enabled = false;
                        // The close handler reads this tag back and treats a Guid tag as a
                        // template ID.
                        item.Tag = template.ID;
                        if (template.IsSystem)
                        {
                            item.Image = global::BraneRix.Viewer.Properties.Resources.Signals;
                            _item.DropDownItems.Insert(position, item);
                        }
                        else
                        {
                            // Appending keeps the sections in order because the next section's
                            // header has not been added yet, so the end of the list is still the
                            // end of this section.
                            _item.DropDownItems.Add(item);
                        }

                    }
                }


            }
            if (overViewTemplates)
            {
                _item.DropDownItems.Add(new MenuDividerItem(Resources.Strings.OverviewSheets));
                // Same layout as the signal section: system templates go directly under this
                // header and user templates follow.
                position= _item.DropDownItems.Count;
            foreach (ISheetTemplate template in app.Templates.SheetTemplates)
            {
                if (template.IsOverviewSheet && !template.IsGridSheet)
                {
                    ToolStripItem item = new ToolStripMenuItem(template.Name);
                    
                    if (!workspace.IsLoaded)
                        item.Enabled = false;
                    item.Tag = template.ID;
                    if (template.IsSystem)
                    {
                        if (template.IsGridSheet)
                            item.Image = global::BraneRix.Viewer.Properties.Resources.InsertGrid;
                        else
                            item.Image = global::BraneRix.Viewer.Properties.Resources.Markers;

                        _item.DropDownItems.Insert(position, item);
                    }
                    else
                    {
                        _item.DropDownItems.Add(item);
                    }



                }
            }
            }
            if (gridTemplates)
            {
                _item.DropDownItems.Add(new MenuDividerItem(Resources.Strings.DataSheets));
                // Only grid templates are listed here, with system ones first as in the sections
                // above.
                position = _item.DropDownItems.Count;
                foreach (ISheetTemplate template in app.Templates.SheetTemplates)
                {
                    if (template.IsGridSheet)
                    {

                        ToolStripItem item = new ToolStripMenuItem(template.Name);
                        if (!workspace.IsLoaded)
                            item.Enabled = false;
                        item.Tag = template.ID;
                        if (template.IsSystem)
                        {
                            if (template.IsGridSheet)
                                item.Image = global::BraneRix.Viewer.Properties.Resources.InsertGrid;
                            else
                                item.Image = global::BraneRix.Viewer.Properties.Resources.Markers;

                            _item.DropDownItems.Insert(position, item);
                        }
                        else
                        {
                            _item.DropDownItems.Add(item);
                        }



                    }
                }
            }

            // Get the list of reports now.
            IReportDescription[] reports =Manager.Workspace.Application.ReportManager.AllReports;
            // The reports section appears only when the report manager has at least one report.
            // Each entry's Tag is the report description itself, which the close handler passes to
            // DisplayReport.
            if (reports.Length > 0)
            {
                ToolStripItem header=new MenuDividerItem(Resources.Strings.Reports);
                _item.DropDownItems.Add(header);
                header.Image = global::BraneRix.Viewer.Properties.Resources.Report;

                foreach (IReportDescription report in reports)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(report.Name);
                    item.Tag = report;
                    if (!workspace.IsLoaded)
                        item.Enabled = false;
                    _item.DropDownItems.Add(item);

                }
            }


        }
        #endregion
            

        #region Execute
        /// <summary>
        /// Empty: sheets and reports are added by OnDropDownItemClosed, not through Execute.
        /// </summary>
        protected override void Execute(IWorkspace workspace)
        {
            
        }
        #endregion

        #region InsertNewSheet
        void OnInsertNewSheet(object sender, ToolStripItemClickedEventArgs e)
        {
           
            // Only records the pick; the action waits for the drop-down to close.
            _clickedItem = e.ClickedItem;
        }
        #endregion

        #region UpdateUI
        protected override void UpdateUI(IWorkspace workspace)
        {
            // The button is enabled in every state; the loaded-recording check is applied per item
            // when the list is built.
            Enabled = true;
        }
        #endregion
        

        #region Visible
        public override bool Visible
        {
            get
            {
                return _item.Visible;
            }
            set
            {
                _item.Visible = value;
            }
        }
        #endregion

        #region Enabled
        public override bool Enabled
        {
            get
            {
                return _item.Enabled;
            }
            set
            {
                _item.Enabled = value;
            }
        }
        #endregion

        #region Checked
        /// <summary>
        /// Always reads false, and assigned values are discarded.
        /// </summary>
        public override bool Checked
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        #endregion

        #region Text
        public override string Text
        {
            get
            {
                return _item.Text;
            }
            set
            {
                _item.Text = value;
            }
        }
        #endregion
    }
}

/*
 * Populates a toolbar dropdown button, each time it opens, with sheet templates and reports, and
 * acts on the chosen entry once the dropdown has closed. Templates are split into normal, overview
 * and grid groups, each under a captioned divider with system templates at its head. Reports
 * follow under their own divider when any exist. A click only records the clicked item in shared
 * state. The close handler then resolves the item's Tag, adds a sheet or shows a report, and
 * clears that state.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;

using BraneRix.UI.Core;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;

using Lorvitor.Dalbevik.Resources;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms;

namespace Lorvitor.Dalbevik.Commands
{
    public class AddSheetCommand : Command
    {
        private readonly ToolStripDropDownButton _item;
        /// <summary>
        /// Set by the item-clicked handler and consumed by the dropdown-closed handler. It is null
        /// between uses, so closing the dropdown without a click does nothing.
        /// </summary>
        private ToolStripItem _clickedItem;

        public AddSheetCommand(ToolStripDropDownButton menuItem)
        {
            _clickedItem = null;
            _item = menuItem;
            _item.DropDownOpening += new EventHandler(OnDropDownOpening);
            _item.DropDownItemClicked += new ToolStripItemClickedEventHandler(OnInsertNewSheet);
            // The click only stores the item; the sheet or report is created after the dropdown
            // has closed, in OnDropDownItemClosed.
            _item.DropDownClosed += new EventHandler(OnDropDownItemClosed);
        }

        public override void Close()
        {
            _item.DropDownOpening -= OnDropDownOpening;
            _item.DropDownItemClicked -= OnInsertNewSheet;
            _item.DropDownClosed -= OnDropDownItemClosed;
        }

        private void OnDropDownItemClosed(object sender, EventArgs e)
        {
            // Dividers and any other entry whose Tag matches none of the three types fall through
            // all branches and only reset _clickedItem.
            if (_clickedItem != null)
            {
                if (_clickedItem.Tag is ISheetPlugin)
                {
                    ISheetPlugin plugin = (ISheetPlugin)_clickedItem.Tag;
                    Manager.Workspace.AddNewSheet(plugin, true);
                }

                if (_clickedItem.Tag is Guid)
                {
                    Guid guid = (Guid)_clickedItem.Tag;

                    ISheetTemplate template = Manager.Workspace.Application.Templates.FindTemplate(guid);

                    // A template deleted while the menu was open is ignored.
                    ISheet sheet = template == null ? null : template.CreateSheet(Manager.Workspace);

                    if (sheet != null)
                    {
                        sheet.Name = template.Name;
                        sheet.CreateTemplate = template;

                        Manager.Workspace.Sheets.Add(sheet, true);
                    }
                }

                if (_clickedItem.Tag is ReportTemplateEntry)
                {
                    Manager.Workspace.DisplayReport(Manager.Workspace.Application.ReportManager.GetReportTemplate(_clickedItem.Tag as ReportTemplateEntry), true);
                }

                // Cleared after handling, so a later close with no click does not repeat the
                // action.
                _clickedItem = null;
            }
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            // Rebuilding on every opening keeps the list in step with the templates and reports
            // that exist at that moment.
            _item.DropDownItems.Clear();
            _item.Image = Images.Add_Document;

            var workspace = Manager.Workspace;
            var app = workspace.Application;

            bool hasNormalTemplates = false;
            bool hasOverviewTemplates = false;
            bool hasGridTemplates = false;

            // Classifies the templates, so only groups with at least one entry get a divider. A
            // template that is both grid and overview counts only as grid.
            foreach (var template in app.Templates.SheetTemplates)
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

            if (hasNormalTemplates)
            {
                _item.DropDownItems.Add(new MenuDividerItem(Strings.SignalSheets));
                // This is the slot right after the divider. System templates are inserted here, so
                // they appear above user templates and in reverse collection order; for [S1, U1,
                // S2] the group reads S2, S1, U1.
                int insertIndex = _item.DropDownItems.Count;

                foreach (ISheetTemplate template in app.Templates.SheetTemplates)
                {
                    // Grid templates are listed only under the data divider.
                    if (!template.IsOverviewSheet && !template.IsGridSheet)
                    {
                        ToolStripMenuItem sheetItem = new ToolStripMenuItem(template.Name);

                        sheetItem.ShortcutKeys = template.ShortcutKeys;

                        // Entries remain visible but disabled while no workspace is loaded.
                        if (!workspace.IsLoaded)
                        {
                            sheetItem.Enabled = false;
                        }

                        sheetItem.Tag = template.ID;

                        if (template.IsSystem)
                        {
                            sheetItem.Image = Images.Signals;
                            _item.DropDownItems.Insert((insertIndex), sheetItem);
                        }
                        else
                        {
                            _item.DropDownItems.Add(sheetItem);
                        }
                    }
                }
            }

            if (hasOverviewTemplates)
            {
                _item.DropDownItems.Add(new MenuDividerItem(Strings.OverviewSheets));
                int insertIndex = _item.DropDownItems.Count;

                foreach (ISheetTemplate template in app.Templates.SheetTemplates)
                {
                    // Overview templates that are also grids are left to the data group.
                    if (template.IsOverviewSheet && !template.IsGridSheet)
                    {
                        ToolStripItem sheetItem = new ToolStripMenuItem(template.Name);

                        if (!workspace.IsLoaded)
                        {
                            sheetItem.Enabled = false;
                        }

                        sheetItem.Tag = template.ID;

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
                            _item.DropDownItems.Insert((insertIndex), sheetItem);
                        }
                        else
                        {
                            _item.DropDownItems.Add(sheetItem);
                        }
                    }
                }
            }

            if (hasGridTemplates)
            {
                _item.DropDownItems.Add(new MenuDividerItem(Strings.DataSheets));
                int insertIndex = _item.DropDownItems.Count;

                foreach (ISheetTemplate template in app.Templates.SheetTemplates)
                {
                    if (template.IsGridSheet)
                    {
                        ToolStripItem sheetItem = new ToolStripMenuItem(template.Name);

                         if (!workspace.IsLoaded)
                        {
                            sheetItem.Enabled = false;
                        }
                        
                        sheetItem.Tag = template.ID;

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

                            _item.DropDownItems.Insert((insertIndex), sheetItem);
                        }
                        else
                        {
                            _item.DropDownItems.Add(sheetItem);
                        }
                    }
                }
            }

            var reports = Manager.Workspace.Application.ReportManager.Reports;
            // The reports divider and its entries are added only when ReportManager lists at least
            // one report.
            if (reports.Any())
            {
                var reportSeparatorItem = new MenuDividerItem(Strings.Reports);
                _item.DropDownItems.Add(reportSeparatorItem);

                reportSeparatorItem.Image = Images.Report_Histogram;
                foreach (var report in reports)
                {
                    var reportItem = new ToolStripMenuItem(report.Name);
                    // The report object itself is the Tag. The close handler passes it on only
                    // when it is a ReportTemplateEntry.
                    reportItem.Tag = report;
                    if (!workspace.IsLoaded)
                    {
                        reportItem.Enabled = false;
                    }
                    _item.DropDownItems.Add(reportItem);
                }
            }
        }


        protected override Task Execute(IWorkspace workspace)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only records the item; no work is done while the dropdown is still open.
        /// </summary>
        private void OnInsertNewSheet(object sender, ToolStripItemClickedEventArgs e)
        {
            _clickedItem = e.ClickedItem;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // The button stays enabled even with no workspace loaded; the individual entries carry
            // the load state instead.
            Enabled = true;
        }

        /// <summary>
        /// Visible, Enabled and Text forward straight to the toolbar button, so command state and
        /// button state cannot drift apart.
        /// </summary>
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
    }
}

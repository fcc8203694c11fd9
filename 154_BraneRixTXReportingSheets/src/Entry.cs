/*
 * Rebuilds the reports drop-down each time it opens and opens whichever report the user picked
 * once it closes. On opening, earlier report entries are cleared, then global and local report
 * templates are added, grouped by category and sorted, followed by a separator and the Manage
 * Reports item. A click only stores the clicked item in _clickItem, and OnDropDownClosed acts on
 * it afterwards and clears it, so these two handlers share that field. The constructor attaches
 * the handlers to the menu service's reports menu and Unregister detaches them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using BraneRix.UI.Core;
using BraneRix.ReportingSheets;

namespace BraneRix.TXReportingSheets
{
    public class Entry
    {
        /// <summary>
        /// Unregister sets both to null, so every handler that reads them depends on having been
        /// detached beforehand, which Unregister does first.
        /// </summary>
        private IMenuService _menuService;
        private IWorkspace _workspace;
        /// <summary>
        /// These separator instances are kept for the object's lifetime and re-inserted on each
        /// opening: _seperator goes before Manage Reports and _seperator1 goes between global and
        /// local reports.
        /// </summary>
        private readonly ToolStripSeparator _seperator = new ToolStripSeparator();
        private readonly ToolStripSeparator _seperator1 = new ToolStripSeparator();
        private readonly ToolStripSeparator _seperator2 = new ToolStripSeparator();
        private readonly ToolStripMenuItem _newReportMenu;
        private readonly ToolStripMenuItem _manageReportsMenu;
        /// <summary>
        /// Written by OnDropDownItemClicked and read and reset by OnDropDownClosed, so a pick is
        /// acted on only after the menu has closed.
        /// </summary>
        private ToolStripItem _clickItem;
        /// <summary>
        /// Appended to both dialog captions, giving texts such as "Manage Reports...".
        /// </summary>
        private const string ThreePoints = "...";

        public IWorkspace Workspace => _workspace;

        /// <summary>
        /// Only captions and event wiring are set up here; the report entries are built lazily in
        /// OnDropDownOpening each time the menu opens.
        /// </summary>
        public Entry(Lorvitor.ApplicationModel.IWorkspace workspace, IMenuService menuService)
        {
            _menuService = menuService;
            _workspace = workspace;
            ToolStripMenuItem toolStripMenuItem = menuService.ReportsMenu;
            _newReportMenu = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.NewReport + ThreePoints);
            _manageReportsMenu = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.ManageReports + ThreePoints);
            _newReportMenu.Click += OnNewReportClick;
            _manageReportsMenu.Click += OnManageReportsClick;
            toolStripMenuItem.DropDownOpening += OnDropDownOpening;
            toolStripMenuItem.DropDownClosed += OnDropDownClosed;
            toolStripMenuItem.DropDownItemClicked += OnDropDownItemClicked;
        }

        /// <summary>
        /// Reverses the constructor's subscriptions and takes the fixed items off the reports menu
        /// before disposing the separators and dropping the references.
        /// </summary>
        public void Unregister()
        {
            ToolStripMenuItem toolStripMenuItem = _menuService.ReportsMenu;
            toolStripMenuItem.DropDownOpening -= OnDropDownOpening;
            toolStripMenuItem.DropDownClosed -= OnDropDownClosed;
            toolStripMenuItem.DropDownItemClicked -= OnDropDownItemClicked;
            _newReportMenu.Click -= OnNewReportClick;
            _manageReportsMenu.Click -= OnManageReportsClick;
            toolStripMenuItem.DropDownItems.Remove(_manageReportsMenu);
            toolStripMenuItem.DropDownItems.Remove(_seperator);
            toolStripMenuItem.DropDownItems.Remove(_seperator1);
            _seperator1.Dispose();
            _seperator.Dispose();
            _workspace = null;
            _menuService = null;
        }

        /// <summary>
        /// A ReportTemplateEntry tag is resolved to a template through the report manager and
        /// displayed. A string tag is treated as a file path and displayed only if that file
        /// exists, so a missing file is skipped without notice. Any other tag, including the null
        /// tag of Manage Reports, only clears the stored item.
        /// </summary>
        private void OnDropDownClosed(object sender, EventArgs e)
        {
            if (_clickItem == null)
            {
                return;
            }

            if (_clickItem.Tag is ReportTemplateEntry reportTemplateEntry)
            {
                IReportDescription reportTemplate = _workspace.Application.ReportManager.GetReportTemplate(reportTemplateEntry);
                _workspace.DisplayReport(reportTemplate, true);
            }

            if (_clickItem.Tag is string)
            {
                string nameOfFileToOpen = _clickItem.Tag.ToString();
                if (System.IO.File.Exists(nameOfFileToOpen))
                {
                    _workspace.DisplayReport(nameOfFileToOpen, true);
                }
            }
            
            // Resetting here means that a later close without a click, for example by pressing
            // Escape, opens nothing again.
            _clickItem = null;
        }

        private void OnNewReportClick(object sender, EventArgs e)
        {
            // The dialog is shown modally over the main form taken from IAppService, and the
            // template is created only when the user confirms with OK.
            NewReportTemplateDialog newReportDialog = new NewReportTemplateDialog(_workspace, null);
            IAppService appService = (IAppService)_workspace.GetService(typeof(IAppService));
            if (newReportDialog.ShowDialog(appService.MainForm) == DialogResult.OK)
            {
                newReportDialog.CreateTemplate();
            }
        }

        private void OnManageReportsClick(object sender, EventArgs e)
        {
            using (ManageReportDialog manageReportsDialog = new ManageReportDialog(_workspace))
            {
                // Because of "as", owner is null if the service is missing or is not an
                // IWin32Window.
                IWin32Window owner = _workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                manageReportsDialog.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Resulting order: global reports, then _seperator1 only when local reports exist, then
        /// local reports, then _seperator and Manage Reports. For example, two global and zero
        /// local reports give two entries, a separator and Manage Reports.
        /// </summary>
        private void OnDropDownOpening(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = _menuService.ReportsMenu;
            CleanMenu();
            AddReportItems(_workspace.Application.ReportManager.GlobalReports);
            if (_workspace.Application.ReportManager.LocalReports.Any())
            {
                toolStripMenuItem.DropDownItems.Add(_seperator1);
            }

            AddReportItems(_workspace.Application.ReportManager.LocalReports);
            toolStripMenuItem.DropDownItems.Add(_seperator);
            toolStripMenuItem.DropDownItems.Add(_manageReportsMenu);
        }

        /// <summary>
        /// Each group becomes a key in a SortedList, so entries appear ordered by category name or
        /// item text. Uncategorised groups always hold exactly one item, because
        /// CreateReportCollection never merges reports without a category. An uncategorised report
        /// whose text matches an earlier one is dropped.
        /// </summary>
        private void AddReportItems(List<ReportTemplateEntry> reports)
        {
            ToolStripMenuItem toolStripMenuItem = _menuService.ReportsMenu;
            List<ReportMenuEntry> source = CreateReportCollection(reports);
            SortedList<string, ReportMenuEntry> sortedList = new SortedList<string, ReportMenuEntry>();
            foreach (ReportMenuEntry current in source)
            {
                // Categories are unique here because CreateReportCollection already merged them
                // case-insensitively. A category takes the place of an uncategorised report of the
                // same name.
                if (!string.IsNullOrEmpty(current.Category))
                {
                    sortedList[current.Category] = current;
                }
                else if (!sortedList.ContainsKey(current._items[0].Text))
                {
                    sortedList.Add(current._items[0].Text, current);
                }
            }

            foreach (ReportMenuEntry current in sortedList.Values)
            {
                if (!string.IsNullOrEmpty(current.Category))
                {
                    // A category becomes a submenu. Clicks inside a submenu raise
                    // DropDownItemClicked on that submenu rather than on the reports menu, so the
                    // same handler is attached here as well.
                    ToolStripMenuItem drop = new ToolStripMenuItem(current.Category);
                    drop.DropDownItems.AddRange(current._items.ToArray());
                    drop.DropDownItemClicked += OnDropDownItemClicked;
                    toolStripMenuItem.DropDownItems.Add(drop);
                    continue;
                }

                toolStripMenuItem.DropDownItems.Add(current._items[0]);
            }
        }

        /// <summary>
        /// Categories are matched by a linear, current-culture, case-insensitive search, so "Sleep"
        /// and "SLEEP" share one group whose Category keeps the first spelling seen. Each report
        /// yields one menu item tagged with its entry, enabled only while the workspace is loaded.
        /// </summary>
        private List<ReportMenuEntry> CreateReportCollection(List<ReportTemplateEntry> reports)
        {
            List<ReportMenuEntry> list = new List<ReportMenuEntry>();

            foreach (ReportTemplateEntry report in reports)
            {
                ReportMenuEntry reportMenuEntry = null;
                if (!string.IsNullOrEmpty(report.Category))
                {
                    foreach (ReportMenuEntry current in list)
                    {
                        if (string.Compare(report.Category, current.Category, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            reportMenuEntry = current;
                            break;
                        }
                    }
                }

                if (reportMenuEntry == null)
                {
                    reportMenuEntry = new ReportMenuEntry();
                    reportMenuEntry.Category = report.Category;
                    list.Add(reportMenuEntry);
                }

                string text = report.Name;
                string shortCut = string.Empty;
                // Everything from the first "[" onward becomes the displayed shortcut text, padded
                // with eleven spaces. For example, "Summary [F5]" gives the caption "Summary " and
                // the shortcut "           [F5]".
                int bracketIndex = report.Name.IndexOf("[");
                if (bracketIndex != -1)
                {
                    int length = text.Length - bracketIndex;
                    shortCut = text.Substring(bracketIndex, length);
                    shortCut = "           " + shortCut;
                    text = text.Substring(0, bracketIndex);
                }

                ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(text);
                if (shortCut != string.Empty)
                {
                    toolStripMenuItem.ShortcutKeyDisplayString = shortCut;
                }

                toolStripMenuItem.Tag = report;
                toolStripMenuItem.Enabled = _workspace.IsLoaded;
                reportMenuEntry._items.Add(toolStripMenuItem);
            }

            return list;
        }

        /// <summary>
        /// The index advances only when nothing was removed, because RemoveAt shifts the following
        /// items down into slot i. Items that are neither report entries, report submenus nor
        /// string-tagged are left in place.
        /// </summary>
        private void CleanMenu()
        {
            ToolStripMenuItem toolStripMenuItem = _menuService.ReportsMenu;
            toolStripMenuItem.DropDownItems.Remove(_seperator);
            toolStripMenuItem.DropDownItems.Remove(_seperator2);
            toolStripMenuItem.DropDownItems.Remove(_manageReportsMenu);

            int i = 0;

            while (i < toolStripMenuItem.DropDownItems.Count)
            {
                if (toolStripMenuItem.DropDownItems[i].Tag is ReportTemplateEntry)
                {
                    toolStripMenuItem.DropDownItems.RemoveAt(i);
                    continue;
                }

                if (HasSubReportItems(toolStripMenuItem.DropDownItems[i]))
                {
                    toolStripMenuItem.DropDownItems.RemoveAt(i);
                    continue;
                }

                if (toolStripMenuItem.DropDownItems[i].Tag is string)
                {
                    toolStripMenuItem.DropDownItems.RemoveAt(i);
                    continue;
                }

                i++;
            }
        }

        /// <summary>
        /// Checks direct children only. The result is true for a menu item with at least one child
        /// tagged ReportTemplateEntry and false for an empty submenu or for an item that is not a
        /// menu item.
        /// </summary>
        private bool HasSubReportItems(ToolStripItem toolStripItem)
        {
            if (toolStripItem is ToolStripMenuItem menuItem)
            {
                foreach (object current in menuItem.DropDownItems)
                {
                    if (((ToolStripItem)current).Tag is ReportTemplateEntry)
                    {
                        return true;
                    }
                }
                return false;

            }
            return false;
        }

        /// <summary>
        /// Serves both the reports menu and every category submenu. Clicking Manage Reports also
        /// lands here, but its null tag makes OnDropDownClosed ignore it.
        /// </summary>
        private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            _clickItem = e.ClickedItem;
        }

        /// <summary>
        /// Category is null or empty for a single uncategorised report; otherwise _items holds
        /// every report merged into that category.
        /// </summary>
        private class ReportMenuEntry
        {
            public string Category;

            public List<ToolStripMenuItem> _items = new List<ToolStripMenuItem>();
        }
    }
}

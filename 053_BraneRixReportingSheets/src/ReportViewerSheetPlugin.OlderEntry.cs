using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DataEngine;
using BraneRix.ReportEngine;
using BraneRix.UI.Core;

using BraneRix.UI.Forms;
namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// The older report menu: another version of the Entry.
    /// </summary>
    public partial class ReportViewerSheetPlugin
    {
        #region Entry
            /// <summary>
            /// Owns the reports menu handlers for one workspace and rebuilds that menu's report
            /// items every time it opens.
            /// </summary>
            private class Entry
            {
                #region ReportMenuEntry Class

                /// <summary>
                /// Groups the menu items of one category; Category may be null or empty for reports
                /// without one.
                /// </summary>
                private class ReportMenuEntry
                {
                    // ReSharper disable InconsistentNaming
                    public string Category;
                    public List<ToolStripMenuItem> _items = new List<ToolStripMenuItem>();
                    // ReSharper restore InconsistentNaming                        
                }

                #endregion
                
                #region Contents

                private const string ThreePoints = "...";
                
                private IWorkspace _workspace;
                private IMenuService _menuService;
                
                private readonly ToolStripMenuItem _newReportMenu;
                private readonly ToolStripMenuItem _manageReportsMenu;

                /// <summary>
                /// Holds the item clicked in the drop-down until the menu has closed, so the report
                /// is opened after the menu is gone.
                /// </summary>
                private ToolStripItem _clickItem;

                /// <summary>
                /// The same separator instances are reused on every opening, so each must be
                /// removed before it is added again.
                /// </summary>
                private readonly ToolStripSeparator _seperator = new ToolStripSeparator();
                private readonly ToolStripSeparator _seperator1 = new ToolStripSeparator();
                private readonly ToolStripSeparator _seperator2 = new ToolStripSeparator();
                
                #endregion

                #region Constructor

                /// <summary>
                /// 
                /// </summary>
                /// <param name="workspace"></param>
                /// <param name="menuService"></param>
                public Entry(IWorkspace workspace, IMenuService menuService)
                {
                    _menuService = menuService;
                    _workspace = workspace;

                    ToolStripMenuItem reportMenu = menuService.ReportsMenu;

                    // The template and management items are created once and reused; only the
                    // management item is placed in the menu here.
                    _newReportMenu = new ToolStripMenuItem(BraneRix.CommonStrings.Strings.NewReport + ThreePoints);
                    _manageReportsMenu = new ToolStripMenuItem(BraneRix.CommonStrings.Strings.ManageReports + ThreePoints);

                    _newReportMenu.Click += OnNewReportClick;
                    _manageReportsMenu.Click += OnManageReportsClick;

                    // We'll handle the DropDownOpening/DropDownClosed because we need to update the menu before it is displayed.
                    reportMenu.DropDownOpening += OnDropDownOpening;
                    reportMenu.DropDownClosed += OnDropDownClosed;
                    reportMenu.DropDownItemClicked += OnDropDownItemClicked;
                }

                #endregion

                #region Unregister

                public void Unregister()
                {
                    // Detaches everything attached in the constructor, then takes this entry's
                    // items out of the shared reports menu.
                    ToolStripMenuItem reportMenu = _menuService.ReportsMenu;
                    reportMenu.DropDownOpening -= OnDropDownOpening;
                    reportMenu.DropDownClosed -= OnDropDownClosed;
                    reportMenu.DropDownItemClicked -= OnDropDownItemClicked;
                    
                    _newReportMenu.Click -= OnNewReportClick;
                    _manageReportsMenu.Click -= OnManageReportsClick;

                    reportMenu.DropDownItems.Remove(_manageReportsMenu);
                    reportMenu.DropDownItems.Remove(_seperator);
                    reportMenu.DropDownItems.Remove(_seperator1);
                    _seperator1.Dispose();
                    _seperator.Dispose();

                    // Cleared last, because the removal above still needs the menu service.
                    _workspace = null;
                    _menuService = null;
                }

                #endregion
                #region Workspace

                /// <summary>
                /// An open BraneRix Workspace.
                /// </summary>
                public IWorkspace Workspace { get { return _workspace; } }
                
                #endregion

                #region OnDropDownClosed

                private void OnDropDownClosed(object sender, EventArgs e)
                {
                    // Runs for every close, including one with no click; the pending click is then
                    // null and nothing happens.
                    if (_clickItem != null)
                    {
                        if (_clickItem.Tag is IReportDescription)
                        {
                            IReportDescription rd = (IReportDescription)_clickItem.Tag;
                            _workspace.DisplayReport(rd, true);
                        }
                        // String tags are treated as file paths and opened only if the file still
                        // exists.
                        if (_clickItem.Tag is string)
                        {
                            string filePath = _clickItem.Tag.ToString();
                            if (File.Exists(filePath))
                                _workspace.DisplayReport(filePath, true);
                        }
                        // Reset so a later close without a click does not reopen the same report.
                        _clickItem = null;
                    }
                }
                
                #endregion

                #region OnNewReportClick

                // create a report based on a template
                private void OnNewReportClick(object sender, EventArgs e)
                {
                    // Show the dialog allowing the user to select a template report.
                    NewReportTemplateDialog newDialog = new NewReportTemplateDialog(_workspace, null);
                    // Assumes the workspace provides IAppService; the dialog is owned by the main
                    // form.
                    IAppService appService = (IAppService)_workspace.GetService(typeof(IAppService));
                    DialogResult result = newDialog.ShowDialog(appService.MainForm);
                    if (result == DialogResult.OK)
                    {
                        newDialog.CreateTemplate();
                    }
                }

                #endregion
                #region OnManageReportsClick

                // show the report management dialog
                private void OnManageReportsClick(object sender, EventArgs e)
                {
                    // Disposed after closing; the owner window may be null if the workspace offers
                    // no IWin32Window.
                    using (ManageReportDialog dialog = new ManageReportDialog(Workspace))
                    {
                        // get WorkSpace Form
                        IWin32Window window = _workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                        dialog.ShowDialog(window);
                    }
                }

                #endregion

                #region OnDropDownOpening

                /// <summary>
                /// Update the available reports
                /// </summary>
                /// <param name="sender"></param>
                /// <param name="e"></param>
                private void OnDropDownOpening(object sender, EventArgs e)
                {
                    ToolStripMenuItem reportMenu = _menuService.ReportsMenu;
                    // Removes the previous opening's report items first, or each opening would add
                    // another copy.
                    CleanMenu();

                    // start by adding the global reports
                    List<IReportDescription> reports = new List<IReportDescription>();
                    reports.AddRange(_workspace.Application.ReportManager.GlobalReports);
                    reports.AddRange(_workspace.Application.ReportManager.GlobalFileReports);

                    // some might be categorised, so add with hierahcy
                    AddReportItems(reports.ToArray());

                    // put in a seperator
                    IReportDescription[] locals = _workspace.Application.ReportManager.LocalReports;
                    IReportDescription[] locals2 = _workspace.Application.ReportManager.LocalFileReports;
                    // The separator between global and local reports appears only when there is at
                    // least one local report.
                    if (locals.Length > 0 || locals2.Length > 0)
                        reportMenu.DropDownItems.Add(_seperator1);

                    reports.Clear();
                    reports.AddRange(locals);
                    reports.AddRange(_workspace.Application.ReportManager.LocalFileReports);

                    // and the local loaded reports
                    AddReportItems(reports.ToArray());

                    // Management always comes last, after its separator, whatever reports exist.
                    reportMenu.DropDownItems.Add(_seperator);
                    reportMenu.DropDownItems.Add(_manageReportsMenu);
                }

                #endregion
                #region AddReportItems
                /// <summary>
                /// Builds one level of items: categories with two or more reports become submenus,
                /// everything else is added directly.
                /// </summary>
                private void AddReportItems(IReportDescription[] reports)
                {
                    ToolStripMenuItem reportMenu = _menuService.ReportsMenu;

                    List<ReportMenuEntry> reportCollection = CreateReportCollection(reports);
                    
                    // now sort the items so that Category menus with more than one item 
                    // are sorted at the same level as menus with less than 2 items
                    SortedList<string, ReportMenuEntry> orderedCategories = new SortedList<string, ReportMenuEntry>();
                    foreach (ReportMenuEntry rc in reportCollection)
                    {
                        // A category holding a single report is listed as a plain item under that
                        // report's own name.
                        if (!string.IsNullOrEmpty(rc.Category) && rc._items.Count > 1)
                        {
                            orderedCategories[rc.Category] = rc;
                        }
                        else
                        {
                            // When two entries share the same display text, only the first is kept
                            // and the later ones are left out of the menu.
                            if (!orderedCategories.ContainsKey(rc._items[0].Text))
                            {
                                orderedCategories.Add(rc._items[0].Text, rc);
                            }
                        }
                    }

                    // first check if we have hierarchical menu entries
                    foreach (ReportMenuEntry reportMenuEntry in orderedCategories.Values)
                    {
                        if (!string.IsNullOrEmpty(reportMenuEntry.Category) && reportMenuEntry._items.Count > 1)
                        {
                            ToolStripMenuItem parent = new ToolStripMenuItem(reportMenuEntry.Category);
                            parent.DropDownItems.AddRange(reportMenuEntry._items.ToArray());
                            // Submenu clicks do not reach the top menu's handler, so each submenu
                            // records its clicked item as well.
                            parent.DropDownItemClicked += OnDropDownItemClicked;
                            reportMenu.DropDownItems.Add(parent);
                        }
                        else
                        {
                            // add any NEW report 
                            reportMenu.DropDownItems.Add(reportMenuEntry._items[0]);
                        }
                    }
                }
                #endregion                

                /// <summary>
                /// Grape reports open a new ReportEditorSheet created from the template; other
                /// types go to the TX editor plugin when it is found, and nothing happens
                /// otherwise.
                /// </summary>
                private void OnNewReportTemplateBasedOnClick(object sender, ToolStripItemClickedEventArgs e)
                {
                    // This occurs when the user decides to create a new report from an existing template
                    // in the assigned report directories.
                    ToolStripItem item = e.ClickedItem;

                    // this is the existing template description
                    ReportDescription desc = (ReportDescription)item.Tag;
                    if (desc.ReportType == ReportType.Grape)
                    {
                        ReportEditorSheet sheet = new ReportEditorSheet(Workspace, string.Empty, desc);
                        sheet.Action = ReportEditorSheet.EditAction.CreateNewFrom;
                        _workspace.Sheets.Add(sheet, true);
                    }
                    else
                    {
                        ISheetPlugin plugin = _workspace.Application.SheetPlugins.FindSheet("BraneRix.TXReportEditorSheet");
                        if (plugin != null)
                        {
                            // this may become an existing one
                            ISheet reportEditorSheet = plugin.CreateSheet(_workspace);
                            IReportSheet txSheet = (IReportSheet)reportEditorSheet;
                            txSheet.Action = EditAction.CreateNew;
                            txSheet.ReportDescription = desc;
                            _workspace.Sheets.Add(reportEditorSheet, true);
                        }                        
                    }
                }

                #region CreateReportCollection

                private List<ReportMenuEntry> CreateReportCollection(IReportDescription[] reports)
                {
                    List<ReportMenuEntry> collection = new List<ReportMenuEntry>();

                    // loop through the Reports filling each category
                    foreach (IReportDescription report in reports)
                    {
                        ReportMenuEntry entry = null;
                        // Reports without a category each get their own entry, so they are never
                        // grouped.
                        if (!string.IsNullOrEmpty(report.Category))
                        {
                            // find existing category

                            foreach (ReportMenuEntry rc in collection)
                            {
                                // Category matching ignores case, and the first spelling seen
                                // becomes the submenu title.
                                if (string.Compare(report.Category, rc.Category, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    entry = rc;
                                    break;
                                }
                            }
                        }
                        if (entry == null)
                        {
                            entry = new ReportMenuEntry();
                            entry.Category = report.Category;
                            collection.Add(entry);
                        }
                        string name = report.Name;
                        string keyDisplay = string.Empty;

                        // Text from the first "[" onward is moved into the shortcut display.
                        // Example: "Summary [Ctrl+S]" shows "Summary " with the bracket part on
                        // the right.
                        int keyIndex = report.Name.IndexOf("[");
                        if (keyIndex != -1)
                        {
                            // hide shortcut keys from menu
                            int length = name.Length - keyIndex;
                            keyDisplay = name.Substring(keyIndex, length);
                            // The leading spaces keep the shortcut text apart from the name in the
                            // menu.
                            keyDisplay = "           " + keyDisplay;
                            name = name.Substring(0, keyIndex);
                        }

                        ToolStripMenuItem item = new ToolStripMenuItem(name);
                        if (keyDisplay != string.Empty)
                        {
                            item.ShortcutKeyDisplayString = keyDisplay;
                        }

                        // this is used later to perform the action.
                        item.Tag = report;

                        // Items are shown but disabled while no file is loaded in the workspace.
                        item.Enabled = _workspace.IsLoaded;

                        entry._items.Add(item);
                    }
                    return collection;
                }
                #endregion

                #region CleanMenu

                /// <summary>
                /// Keeps items that are not reports, such as ones added by others, and removes only
                /// report items, submenus containing them, and path-tagged items.
                /// </summary>
                private void CleanMenu()
                {
                    ToolStripMenuItem reportMenu = _menuService.ReportsMenu;

                    // clean it first
                    reportMenu.DropDownItems.Remove(_seperator);
                    reportMenu.DropDownItems.Remove(_seperator2);
                    reportMenu.DropDownItems.Remove(_manageReportsMenu);

                    // now check all top level items for reports.
                    int currentPos = 0;
                    while (currentPos < reportMenu.DropDownItems.Count)
                    {
                        if (reportMenu.DropDownItems[currentPos].Tag is IReportDescription)
                        {
                            // The index does not advance after a removal, because the next item
                            // shifts into the same position.
                            reportMenu.DropDownItems.RemoveAt(currentPos);
                        }
                        else if (HasSubReportItems(reportMenu.DropDownItems[currentPos]))
                        {
                            reportMenu.DropDownItems.RemoveAt(currentPos);
                        }
                        else if (reportMenu.DropDownItems[currentPos].Tag is string)
                        {
                            reportMenu.DropDownItems.RemoveAt(currentPos);
                        }
                        else
                        {
                            currentPos++;
                        }
                    }
                }
                #endregion

                #region FindParentItem

                private ToolStripMenuItem FindParentItem(string category, ToolStripMenuItem reportMenu)
                {
                    foreach (ToolStripItem item in reportMenu.DropDownItems)
                    {
                        if (string.Compare(category, item.Text, StringComparison.CurrentCultureIgnoreCase) == 0)
                            return item as ToolStripMenuItem;
                    }
                    return null;
                }
                #endregion

                #region HasSubReportItems

                /// <summary>
                /// Only direct children are checked; a submenu counts when any child is tagged with
                /// a report description.
                /// </summary>
                private bool HasSubReportItems(ToolStripItem toolStripItem)
                {
                    if (toolStripItem is ToolStripMenuItem)
                    {
                        foreach (ToolStripItem item in ((ToolStripMenuItem)toolStripItem).DropDownItems)
                        {
                            if (item.Tag is IReportDescription)
                                return true;
                        }
                        return false;
                    }
                    return false;
                }
                #endregion

                private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
                {
                    // Only records the click; the report opens in OnDropDownClosed.
                    _clickItem = e.ClickedItem;
                }

            }
            #endregion

    }
}

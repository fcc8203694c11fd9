/*
 * Provides the analysis protocol sheet type and, for each registered workspace, an Analysis
 * main-menu entry that lists saved protocols and starts an analysis when one is picked. Register
 * creates an Entry per workspace, and Unregister removes and tears it down. Each time the menu
 * opens, its protocol items are removed and rebuilt: global protocols come first, then custom ones
 * after a separator, and each group is sorted and grouped by category. A click only records the
 * item. The work runs when the drop-down closes: a device check, scoring preparation, confirmation
 * before replacing earlier automatic results, and finally starting the analysis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using BraneRix.AnalysisProtocolSheet.Resources;
using IServiceProvider= System.IServiceProvider;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.AnalysisProtocolSheet
{
    public sealed class AnalysisProtocolSheetPlugin : SheetsPlugin, IWorkspaceAddin
    {
        static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override string ID
        {
            get { return "BraneRix.AnalysisProtocol"; }
        }

        public override string Name
        {
            get { return Strings.AnalysisProtocol; }
        }

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override ISheet CreateSheet(IWorkspace workspace)
        {
            return new AnalysisProtocolSheet(workspace, string.Empty);
        }

        /// <summary>
        /// One Entry per registered workspace. It is looked up by workspace reference in
        /// Unregister.
        /// </summary>
        private readonly List<Entry> _entries = new List<Entry>();

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new AnalysisProtocolSheet(workspace, name);
        }

        public override Type SheetType
        {
            get { return typeof(AnalysisProtocolSheet); }
        }

        public override SheetCategory Category
        {
            get { return SheetCategory.Report; }
        }

        public override Image Thumbnail
        {
            get { return null; }
        }

        public void Register(IWorkspace workspace, IMenuService menuService)
        {
            // In WorkspaceManager cloud mode no menu is added and no entry is kept, so a later
            // Unregister finds nothing to remove.
            if (Constants.Settings.CloudMode == Lorvitor.ComponentModel.Mode.CloudMode.WorkspaceManager)
                return;

            var entry = new Entry(workspace, menuService);
            _entries.Add(entry);
        }

        public void Unregister(IWorkspace workspace)
        {
            foreach (var entry in _entries)
            {
                if (entry.Workspace == workspace)
                {
                    entry.Unregister();
                    // The break is required, because removing from the list while the foreach is
                    // still enumerating it would invalidate the enumerator.
                    _entries.Remove(entry);
                    break;
                }
            }
        }

        /// <summary>
        /// Owns one workspace's Analysis menu: its fixed separator and Manage Protocols item, plus
        /// the protocol items that are rebuilt on every opening.
        /// </summary>
        private class Entry
        {
            private IWorkspace _workspace;
            private IMenuService _menuService;

            private readonly ToolStripMenuItem _analysisMenu;
            private readonly ToolStripMenuItem _manageProtocolsMenu;
            /// <summary>
            /// Set by any DropDownItemClicked handler and read when the drop-down closes. Every
            /// exit path of OnDropDownClosed resets it to null, so a later close without a click
            /// does nothing.
            /// </summary>
            private ToolStripItem _clickItem;

            private readonly ToolStripSeparator _seperator;
            /// <summary>
            /// The separator between global and custom protocols, created anew on each opening that
            /// has both kinds and removed by CleanUpMenu.
            /// </summary>
            private ToolStripSeparator _tmpSeperator;

            public Entry(IWorkspace workspace, IMenuService menuService)
            {
                _menuService = menuService;
                _workspace = workspace;
                _analysisMenu = new ToolStripMenuItem(Strings.Analysis);
                _manageProtocolsMenu = new ToolStripMenuItem(Strings.ManageProtocols + Schema.ThreeDots);
                _seperator = new ToolStripSeparator();
                _analysisMenu.DropDownItems.Add(_seperator);
                _analysisMenu.DropDownItems.Add(_manageProtocolsMenu);

                _analysisMenu.DropDownOpening += OnDropDownOpening;
                _analysisMenu.DropDownClosed += OnDropDownClosed;
                _analysisMenu.DropDownItemClicked += OnDropDownItemClicked;

                _manageProtocolsMenu.Click += OnManageProtocolsClick;

                // Places the menu at index 3 of the main menu, or at the end if there are fewer
                // items. For example, with 2 items it goes to index 2; with 5 items it becomes the
                // fourth.
                menuService.MainMenu.Items.Insert(Math.Min(menuService.MainMenu.Items.Count, 3), _analysisMenu);
            }

            public void Unregister()
            {
                _menuService.MainMenu.Items.Remove(_analysisMenu);
                _analysisMenu.DropDownOpening -= OnDropDownOpening;
                _analysisMenu.DropDownClosed -= OnDropDownClosed;
                _analysisMenu.DropDownItemClicked -= OnDropDownItemClicked;

                _manageProtocolsMenu.Click -= OnManageProtocolsClick;

                _analysisMenu.Dispose();

                _workspace = null;
                _menuService = null;
            }

            public IWorkspace Workspace
            {
                get
                {
                    return _workspace;
                }
            }

            /// <summary>
            /// Runs when the menu closes rather than on the click itself, so the dialogs and the
            /// awaited preparation below happen after the drop-down is gone. Clicks on items
            /// without a protocol tag, such as Manage Protocols or a category submenu, are cleared
            /// here.
            /// </summary>
            private async void OnDropDownClosed(object sender, EventArgs e)
            {
                if (_clickItem == null) return;
                var tag = _clickItem.Tag;
                var protocol = tag as IAnalysisProtocol;
                if (protocol == null)
                {
                    _clickItem = null;
                    return;
                }

                // Protocols not supported for the recording's device are reported with the
                // returned message and not started.
                var (isSupported, failureMessage) = DeviceUtilities.ProtocolSupportsThisDevice(protocol, _workspace.Recording);
                
                if (!isSupported)
                {
                    MessageBox.Show(failureMessage, Lorvitor.CommonStrings.Strings.BodySleepNotAvailableTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _clickItem = null;
                    return;
                }
                // If the recording's scorings cannot be prepared, the analysis is silently
                // abandoned.
                var canDetect = await _workspace.Recording.Scorings.PrepareForAnalysis();
                if (!canDetect)
                {
                    _clickItem = null;
                    return;
                }

                if (!CheckForAndRemoveSimilar(protocol))
                {
                    _clickItem = null;
                    return;
                }

                // Detector entries store the detector ID in Name. This only warns when single body
                // source calculation is turned off, and the analysis still starts.
                if (protocol.DetectorEntries.Select(d => d.Name).Contains("BraneRix.SingleBodySourceDetector")
                    && !Constants.Settings.CalculateAndDisplaySingleBodySource)
                {
                    MessageBoxEx.Show(Lorvitor.CommonStrings.Strings.SingleBodySourceTurnedOffWarning, Lorvitor.CommonStrings.Strings.SingleBodySourceDetector);
                }

                // Uses the workspace's current epoch size and active period.
                _workspace.Analysis.Start(protocol, _workspace.EpochSize, (Period)_workspace.Periods.Active, false);

                _clickItem = null;
            }

            /// <summary>
            /// Returns true when the analysis may go ahead: either no earlier automatic results
            /// match this protocol's detectors, or the user agreed and they were all removed. It
            /// returns false if the user declines or removal fails.
            /// </summary>
            private bool CheckForAndRemoveSimilar(IAnalysisProtocol protocol)
            {
                // Protocol detector entries hold IDs, while scoring keys carry display names, so
                // the IDs are mapped to names through the registered detectors. IDs with no
                // registered detector are dropped.
                var availableDetectorIdsAndNames = _workspace.Application.AnalysisProtocolManager.Detectors
                    .Select(d => (Name: d.Name, ID: d.ID));
                var detectorIdsInThisProtocol = protocol.DetectorEntries.Select(d => d.Name);
                var detectorNamesInThisProtocol = availableDetectorIdsAndNames.Where(d => detectorIdsInThisProtocol.Contains(d.ID)).Select(n => n.Name);
                // This query is lazy and is re-evaluated on every use, including Count, the
                // message loop and the log loop below.
                var detectorsAlreadyRun = _workspace.Recording.Scorings.Active.Group.ScoringKeys
                    .Where(s => s.Type == ScoringType.Automatic)
                    .Where(d => detectorNamesInThisProtocol.ContainsSameOrSimilar(d.Name));

                if (detectorsAlreadyRun.Count() > 0)
                {
                    var message = new StringBuilder()
                        .AppendLine(Lorvitor.CommonStrings.Strings.SomeDetectorsAlreadyRun)
                        .AppendLine();

                    foreach (var key in detectorsAlreadyRun)
                        message.Append("  ").AppendLine(key.Name);

                    message.AppendLine().Append(Lorvitor.CommonStrings.Strings.IsItOKToReplaceDetectorResults);

                    if (MessageBox.Show(message.ToString(), Lorvitor.CommonStrings.Strings.AnalysisAlreadyRunCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        try
                        {
                            // ToList takes a snapshot first, because the query enumerates the same
                            // group's keys that Remove changes.
                            foreach (var key in detectorsAlreadyRun.ToList())
                            {
                                _workspace.Recording.Scorings.Active.Group.Remove(key);
                            }
                            return true;
                        }
                        catch (Exception ex)
                        {
                            // Any exception during removal is logged with the protocol and key
                            // names. The user then sees an error, and the analysis is not started.
                            var logStr = new StringBuilder("Failed to delete scoring keys when starting analysis ");
                            logStr.Append(protocol.Name).Append(":");
                            foreach (var key in detectorsAlreadyRun)
                            {
                                logStr.Append(key.Name).Append(" ");
                            }
                            _logger.Error(logStr, ex);
                        }
                        MessageBox.Show(Lorvitor.CommonStrings.Strings.CouldNotRemoveDetectorResults, Lorvitor.CommonStrings.Strings.CouldNotRemoveDetectorResultsCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    else
                    {
                        //user didn't want to remove results
                        return false;
                    }
                }

                return true;
            }

            private void OnManageProtocolsClick(object sender, EventArgs e)
            {
                using (var dlg = new ManageAnalysisDialog(_workspace))
                {
                    var owner = ((IServiceProvider)_workspace).GetService(typeof(IWin32Window)) as IWin32Window;
                    dlg.ShowDialog(owner);
                }
            }

            /// <summary>
            /// Rebuilds the protocol items on every opening, so protocols added, removed or renamed
            /// since the last opening show up.
            /// </summary>
            private void OnDropDownOpening(object sender, EventArgs e)
            {
                CleanUpMenu();
                _seperator.Visible = true;
                _manageProtocolsMenu.Visible = true;

                var globalMenuEntries = new List<ProtocolMenuEntry>();
                var customMenuEntries = new List<ProtocolMenuEntry>();

                var protocols = _workspace.Application.AnalysisProtocolManager.Protocols.List();
                // Global protocols are grouped and sorted separately from custom ones, so the two
                // sets never share a category submenu.
                AddProtocols(globalMenuEntries, protocols.Where(p => p.IsGlobal).ToList());
                AddProtocols(customMenuEntries, protocols.Where(p => !p.IsGlobal).ToList());

                PopulateMenuEntries(globalMenuEntries);

                if (customMenuEntries.Count > 0)
                {
                    // The separator is only added when there are global items above the custom
                    // ones.
                    if (globalMenuEntries.Any())
                    {
                        _tmpSeperator = new ToolStripSeparator();
                        AddItem(_tmpSeperator);
                    }
                    PopulateMenuEntries(customMenuEntries);
                }
            }

            private void PopulateMenuEntries(List<ProtocolMenuEntry> menuEntries)
            {
                // The sort key is the category for grouped entries, or otherwise the
                // protocol name. Entries with equal keys, such as two ungrouped protocols
                // with the same name, keep the order they were added in.
                var sorted = new List<KeyValuePair<string, ProtocolMenuEntry>>();
                //sort by category
                foreach (var entry in menuEntries)
                {
                    // A category becomes a submenu only when it holds more than one protocol. For
                    // example, two protocols in "Sleep" give a "Sleep" submenu, but a lone
                    // protocol in "Resp" is listed directly under its own name.
                    if (!string.IsNullOrEmpty(entry.Category) && entry.Items.Count > 1)
                        sorted.Add(new KeyValuePair<string, ProtocolMenuEntry>(entry.Category, entry));
                    else
                        sorted.Add(new KeyValuePair<string, ProtocolMenuEntry>(entry.Items[0].Text, entry));
                }

                foreach (var entry in sorted.OrderBy(p => p.Key, Comparer<string>.Default).Select(p => p.Value))
                {
                    if (!string.IsNullOrEmpty(entry.Category) && entry.Items.Count > 1)
                    {
                        var item = new ToolStripMenuItem(entry.Category);
                        item.DropDownItems.AddRange(entry.Items.Cast<ToolStripItem>().ToArray());
                        // Submenu clicks are raised on the submenu rather than on the Analysis
                        // menu, so the same handler is attached to record them too. CleanUpMenu
                        // detaches it later.
                        item.DropDownItemClicked += OnDropDownItemClicked;
                        AddItem(item);
                    }
                    else
                    {
                        AddItem(entry.Items[0]);
                    }
                }
            }

            /// <summary>
            /// Groups protocols by category using a case-insensitive, current-culture comparison.
            /// The first spelling seen becomes the entry's category. Protocols with no category
            /// each get an entry of their own.
            /// </summary>
            private void AddProtocols(List<ProtocolMenuEntry> menuEntries, List<IAnalysisProtocol> protocols)
            {
                foreach (var protocol in protocols)
                {
                    ProtocolMenuEntry entry = null;
                    if (!string.IsNullOrEmpty(protocol.Category))
                    {
                        foreach (var item in menuEntries)
                            if (string.Compare(protocol.Category, item.Category, StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                entry = item;
                                break;
                            }
                    }

                    if (entry == null)
                    {
                        entry = new ProtocolMenuEntry();
                        entry.Category = protocol.Category;
                        menuEntries.Add(entry);
                    }

                    var menuItem = new ToolStripMenuItem(protocol.Name)
                    {
                        Tag = protocol,
                        Enabled = _workspace.IsLoaded
                    };
                    entry.Items.Add(menuItem);
                }
            }

            /// <summary>
            /// The analysis menu might contains previously created protocol menu entries
            /// If we see any, it means it was not cleaned the last time.
            /// </summary>
            private void CleanUpMenu()
            {
                _analysisMenu.DropDownItems.Remove(_tmpSeperator);
                // The index only advances when nothing is removed, because RemoveAt shifts the
                // next item into slot i.
                for (int i = 0; i < _analysisMenu.DropDownItems.Count; )
                {
                    var dropDownItem = _analysisMenu.DropDownItems[i] as ToolStripMenuItem;
                    if (dropDownItem == null)
                    {
                        i++;
                        continue;
                    }

                    if (dropDownItem.Tag is IAnalysisProtocol)
                    {
                        //entry created by protocol
                        _analysisMenu.DropDownItems.RemoveAt(i);
                        continue;
                    }

                    // Items with no submenu items, such as Manage Protocols, are kept.
                    if (dropDownItem.DropDownItems.Count <= 0)
                    {
                        i++;
                        continue;
                    }

                    bool containsProtocol = false;
                    foreach (var obj in dropDownItem.DropDownItems)
                    {
                        var subItem = (ToolStripItem)obj;
                        var protocol = subItem.Tag as IAnalysisProtocol;
                        if (protocol != null)
                        {
                            containsProtocol = true;
                            break;
                        }
                    }

                    //clean this up
                    if (containsProtocol)
                    {
                        var item = _analysisMenu.DropDownItems[i] as ToolStripMenuItem;
                        if (item != null) item.DropDownItemClicked -= OnDropDownItemClicked;
                        _analysisMenu.DropDownItems.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                        continue;
                    }
                }
            }

            private void AddItem(ToolStripItem protocolMenuItem)
            {
                // Inserts just above the fixed separator, so protocol items stay above Manage
                // Protocols in the order they are added. If the separator is missing, the item is
                // appended.
                var idx = _analysisMenu.DropDownItems.IndexOf(_seperator);
                if (idx < 0)
                    idx = _analysisMenu.DropDownItems.Count;
                _analysisMenu.DropDownItems.Insert(idx, protocolMenuItem);
            }

            private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
            {
                _clickItem = e.ClickedItem;
            }

            /// <summary>
            /// One top-level menu slot: either a category that groups several protocol items or a
            /// single protocol item.
            /// </summary>
            private class ProtocolMenuEntry
            {
                public ProtocolMenuEntry()
                {
                    Items = new List<ToolStripMenuItem>();
                }

                public string Category { get; set; }

                public List<ToolStripMenuItem> Items { get; private set; }
            }
        }

        private static class Schema
        {
            internal const string ThreeDots = "...";
        }
    }
}

/*
 * Lets the user edit a working clone of an analysis protocol: a list view offers the workspace's
 * licensed detector plugins grouped by category, and a task list holds one properties pane plus
 * one settings pane per detector in the protocol. Adding a detector pane greys its list item and
 * removing the pane turns it black again and drops the detector from the working protocol, so the
 * item colour tracks membership. Document must be assigned before Load fires, since loading,
 * button state, saving and closing all go through that sheet. ApplyChanges copies pane edits into
 * the protocol entries, and printing calls it first; saving promotes the working clone to original
 * and clones it again for further edits.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using BraneRix.AnalysisProtocolSheet.Resources;
using BraneRix.UI.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.AnalysisProtocolSheet
{
    [DesignTimeVisible(false)]
    public partial class AnalysisProtocolManager : UserControl
    {
        /// <summary>
        /// Format strings and keys used by this control.
        /// </summary>
        internal static class Schema
        {
            /// <summary>
            /// Task-pane ID under which CreateProfileProperties adds the properties pane, alongside
            /// detector panes keyed by plugin ID.
            /// </summary>
            internal const string ProfileProperties = "profile.properties";
            internal const string PrintFontName = "Tahoma";
            /// <summary>
            /// Name, localized version word, version; a plugin named Edge at version 2 gives "Edge
            /// (word 2)", with two spaces before the bracket.
            /// </summary>
            internal const string DetectorNamePlaceholder = "{0}  ({1} {2})";
            internal const string PrintFailedPlaceholder = "{0}\r\n{1}";
            internal const string CaptionPlaceHolder = "{0} - {1}";
        }

        private static readonly ILog _logger = LogManager.GetLogger(typeof(AnalysisProtocolManager));
        /// <summary>
        /// Item colour doubles as state: black means the detector can still be added, GrayText
        /// means it already has a pane, and ItemSelectionChanged refuses to select any item that is
        /// not black.
        /// </summary>
        private readonly Color _activeDetectorColor = Color.Black;
        private readonly Color _inActiveDetectorColor = SystemColors.GrayText;

        /// <summary>
        /// The protocol passed in, or the one last saved; edits never go here directly.
        /// </summary>
        private IAnalysisProtocol _originalProfile;
        /// <summary>
        /// Clone that receives every edit; it becomes _originalProfile on save.
        /// </summary>
        private IAnalysisProtocol _activeProfile;
        private AnalysisProfileProperties _propertiesControl;
        private AnalysisProtocolSheet _document;
        private bool _nameReadOnly;
        private readonly IWorkspace _workspace;
        private bool _updateDocumentName;

        public event EventHandler StatusChanged;

        /// <summary>
        /// Edits work on a clone so the passed protocol stays untouched until a save.
        /// </summary>
        public AnalysisProtocolManager(IAnalysisProtocol protocol, IWorkspace workspace, bool nameReadOnly)
        {
            InitializeComponent();
            _workspace = workspace;
            _originalProfile = protocol;
            _activeProfile = _originalProfile.Clone(false);
            _nameReadOnly = nameReadOnly;

            // Set after InitializeComponent, which applies the column's resource values first.
            _availableDetectorsListView.Columns[0].Width = 220;
        }

        public IAnalysisProtocol ActiveProtocol => _activeProfile;

        /// <summary>
        /// Must be set before Load, which calls ClearDirtyFlag on it; the dirty and name events it
        /// raises drive the save buttons.
        /// </summary>
        public AnalysisProtocolSheet Document
        {
            get => _document;
            set
            {
                _document = value;
                if (_document != null)
                {
                    _document.DirtyChanged += _document_DirtyChanged;
                    _document.NameChanged += _document_NameChanged;
                }
            }
        }

        /// <summary>
        /// Save buttons need the sheet dirty, a non-empty name and no workspace protocol of the
        /// same name ignoring case; UpdateButtons does not repeat the name check, so its next call
        /// re-enables them without it.
        /// </summary>
        private void _document_NameChanged(object sender, Lorvitor.ApplicationModel.SheetNameChangeArgs e)
        {
            _saveAndCloseButton.Enabled = _document.IsDirty && !string.IsNullOrEmpty(_activeProfile.Name) && !this.ProtocolNameUsed();
            _saveButton.Enabled = _document.IsDirty && !string.IsNullOrEmpty(_activeProfile.Name) && !this.ProtocolNameUsed();
        }
        private void UpdateButtons()
        {
            _saveAndCloseButton.Enabled = _document.IsDirty && !string.IsNullOrEmpty(_activeProfile.Name);
            _saveButton.Enabled = _document.IsDirty && !string.IsNullOrEmpty(_activeProfile.Name);
            _addDetector.Enabled = _availableDetectorsListView.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Culture-aware, case-insensitive match, so "Default" and "DEFAULT" count as the same
        /// name; with no workspace the answer is false.
        /// </summary>
        private bool ProtocolNameUsed()
        {
            if (this._workspace != null)
            {
                foreach (IAnalysisProtocol other in this._workspace.Application.AnalysisProtocolManager.Protocols.List())
                {
                    if (string.Compare(other.Name, this._activeProfile.Name, StringComparison.CurrentCultureIgnoreCase) == 0)
                        return true;
                }
            }
            return false;
        }

        private void _document_DirtyChanged(object sender, EventArgs e)
        {
            this.UpdateButtons();
        }

        public string Path => string.Empty;

        /// <summary>
        /// Visits direct TaskPaneContainer children of the task list, lets each pane commit its
        /// editor with Apply, then copies its DetectorSettings into the protocol entry whose ID
        /// matches the pane ID; panes with other data sources or no matching entry are skipped.
        /// </summary>
        public void ApplyChanges()
        {
            foreach (Control control in _detectorTaskList.Controls)
            {
                if (control is TaskPaneContainer entry)
                {
                    ((ITaskControl)entry.TaskPane).Apply();

                    DetectorSettings settings = ((ITaskControl)entry.TaskPane).DataSource as DetectorSettings;
                    if (settings != null)
                    {
                        _activeProfile.FindEntry(entry.ID)?.ApplySettings(settings);
                    }
                }
            }
        }

        /// <summary>
        /// The available list is filled first so that PopulateDetectors, through
        /// RemoveFromListView, can find and grey the items of detectors already in the protocol.
        /// </summary>
        private void AnalysisProfileManager_Load(object sender, EventArgs e)
        {
            foreach (IDetectorPlugin detector in this._workspace.Application.AnalysisProtocolManager.Detectors)
            {
                AddPluginToListView(detector);
            }

            CreateProfileProperties(_activeProfile.Name);
            PopulateDetectors();

            // Clears the flag so the freshly loaded state counts as unchanged and the save buttons
            // start out disabled.
            _document.ClearDirtyFlag();
            _renameTimer.Start();
        }

        /// <summary>
        /// For each protocol entry: a licensed plugin gets a pane, an invalid-license plugin is
        /// counted and removed, an unknown ID is removed without counting, and an exception is
        /// logged and counted. Two invalid licences plus one failure give a count of 3 but only one
        /// warning box.
        /// </summary>
        private void PopulateDetectors()
        {
            int numUnlicensedModules = 0;
            if (_activeProfile != null)
            {
                foreach (IAnalysisProtocolEntry entry in _activeProfile.DetectorEntries)
                {
                    try
                    {
                        IDetectorPlugin plugin = FindDetectorFromID(entry.Name);
                        if (plugin != null)
                        {
                            if (plugin.Licensing != LicensingStatus.LicenseIsInvalid)
                            {
                                AddDetectorToTaskList(plugin, false);
                            }
                            else
                            {
                                numUnlicensedModules++;
                                this._activeProfile.RemoveDetector(entry.Name);
                            }
                        }
                        else
                            this._activeProfile.RemoveDetector(entry.Name);
                    }
                    catch (Exception x)
                    {
                        _logger.Error($"Exception while adding detector {entry.Name}", x);
                        numUnlicensedModules++;
                    }
                }
            }

            if (numUnlicensedModules > 0)
            {
                MessageBoxEx.Show(this, Strings.ThisAnalysisProtocolContainsUnLicensedAnalysisModules, Strings.Warning2, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Culture-aware, case-insensitive ID match returning the first hit; DetectorPluginFromId
        /// below matches case-sensitively instead.
        /// </summary>
        private IDetectorPlugin FindDetectorFromID(string id)
        {
            foreach (IDetectorPlugin plugin in _workspace.Application.AnalysisProtocolManager.Detectors)
            {
                if (string.Compare(plugin.ID, id, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return plugin;
            }

            return null;
        }

        /// <summary>
        /// The pane title gains the name when there is one, so a protocol named Screening shows
        /// "&lt;properties title&gt; - Screening". The pane is added activated.
        /// </summary>
        private void CreateProfileProperties(string name)
        {
            string title = Strings.AnalysisProtocolProperties;
            if (!string.IsNullOrEmpty(name))
                title = string.Format(Schema.CaptionPlaceHolder, title, name);

            _propertiesControl = new AnalysisProfileProperties(_activeProfile);
            _propertiesControl.NameChanged += _propertiesControl_NameChanged;
            _propertiesControl.DataSourceChanged += AnalysisProtocolManager_DataSourceChanged;
            _propertiesControl.NameReadOnly = _nameReadOnly;
            _propertiesControl.Workspace = _workspace;
            _detectorTaskList.AddTaskPane(title, Schema.ProfileProperties, string.Empty, _propertiesControl, true);
        }

        /// <summary>
        /// Both this control's Name and the sheet's name follow the protocol name typed in the
        /// properties pane.
        /// </summary>
        private void _propertiesControl_NameChanged(object sender, EventArgs e)
        {
            Name = _propertiesControl.ProtocolName;
            _document.Name = _propertiesControl.ProtocolName;
            RaiseStatusChanged();
        }

        /// <summary>
        /// Listeners are notified before the buttons are re-evaluated.
        /// </summary>
        private void RaiseStatusChanged()
        {
            StatusChanged?.Invoke(this, EventArgs.Empty);
            UpdateButtons();
        }

        private void addDetecorToProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddActiveDetectorToTaskList();
            RaiseStatusChanged();
        }

        /// <summary>
        /// Only the first selected item is used; the list view allows a single selection and each
        /// item's Tag holds its plugin.
        /// </summary>
        private void AddActiveDetectorToTaskList()
        {
            if (_availableDetectorsListView.SelectedItems.Count > 0)
            {
                IDetectorPlugin plugin = _availableDetectorsListView.SelectedItems[0].Tag as IDetectorPlugin;
                AddDetectorToTaskList(plugin, true);
            }
        }

        /// <summary>
        /// activate is false when PopulateDetectors builds panes and true for user adds. An
        /// existing entry is reused, otherwise the detector is added and looked up again; settings
        /// come from the entry's SettingsDescription. Any exception, including a null entry after
        /// AddDetector, ends in a warning box with its message.
        /// </summary>
        private void AddDetectorToTaskList(IDetectorPlugin plugin, bool activate)
        {
            try
            {
                if (plugin != null)
                {
                    IAnalysisProtocolEntry entry = this._activeProfile.FindEntry(plugin.ID);
                    if (entry == null)
                    {
                        this._activeProfile.AddDetector(plugin);
                        entry = this._activeProfile.FindEntry(plugin.ID);
                    }

                    DetectorSettings settings = plugin.CreateSettings(entry.SettingsDescription);
                    IAppDetectorPlugin appPlugin = plugin as IAppDetectorPlugin;
                    // Plugins without an app UI, or whose UI creation returns null, get a
                    // NoSettingsControl.
                    UserControl control = appPlugin == null ? null : (UserControl)appPlugin.CreateUI();
                    if (control == null)
                    {
                        control = new NoSettingsControl();
                    }

                    control.Tag = null;
                    control.AutoSize = true;

                    if (this._activeProfile != null)
                    {
                        // Failures while wiring workspace, settings or change handler into the
                        // control are ignored and the pane is still added.
                        try
                        {
                            if (control is ITaskControl userControl)
                            {
                                userControl.Workspace = this._workspace;
                                userControl.DataSource = settings;
                                userControl.DataSourceChanged += this.AnalysisProtocolManager_DataSourceChanged;
                            }
                        }
                        catch
                        {
                        }
                    }
                    _detectorTaskList.AddTaskPane(plugin.Name, plugin.ID, string.Empty, control, activate);
                    RemoveFromListView(plugin);
                }
            }
            catch (Exception x)
            {
                MessageBoxEx.Show(this, Strings.AnalysisError1 + x.Message, Strings.AnalysisError1Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void AnalysisProtocolManager_DataSourceChanged(object sender, EventArgs e)
        {
            RaiseStatusChanged();
        }

        /// <summary>
        /// Items are keyed "ID Version" with an ordinal compare, e.g. ID edge at version 1.2 gives
        /// "edge 1.2". The item is greyed, not removed, and the selection cleared.
        /// </summary>
        private void RemoveFromListView(IDetectorPlugin plugin)
        {
            string idVersion = string.Format("{0} {1}", plugin.ID, plugin.Version);

            var item = _availableDetectorsListView.Items.Cast<ListViewItem>().FirstOrDefault(x => x.Name.Equals(idVersion, StringComparison.Ordinal));
            if (item != null)
            {
                item.ForeColor = _inActiveDetectorColor;
                _availableDetectorsListView.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// The list item is restored before the detector leaves the protocol, then listeners are
        /// notified.
        /// </summary>
        private void _detectorTaskList_TaskItemRemoved(object sender, TaskListEventArgs e)
        {
            AddDetectorToTreeView(e.ID);
            _activeProfile.RemoveDetector(e.ID);
            RaiseStatusChanged();
        }

        private void AddDetectorToTreeView(string id)
        {
            IDetectorPlugin plugin = DetectorPluginFromId(id);
            if (plugin != null)
            {
                AddPluginToListView(plugin);
            }
        }

        /// <summary>
        /// Exact, case-sensitive ID match.
        /// </summary>
        private IDetectorPlugin DetectorPluginFromId(string id)
        {
            foreach (IDetectorPlugin plugin in this._workspace.Application.AnalysisProtocolManager.Detectors)
            {
                if (plugin.ID == id)
                    return plugin;
            }
            return null;
        }

        /// <summary>
        /// Plugins with an invalid licence never appear. A new item goes into its category group in
        /// black; an existing item is turned black and selected, which ItemSelectionChanged then
        /// accepts because of the colour. Exceptions are swallowed.
        /// </summary>
        private void AddPluginToListView(IDetectorPlugin plugin)
        {
            try
            {
                if (plugin.Licensing == LicensingStatus.LicenseIsInvalid)
                {
                    return;
                }

                string idVersion = string.Format("{0} {1}", plugin.ID, plugin.Version);
                ListViewItem[] items = _availableDetectorsListView.Items.Find(idVersion, true);
                if (items.Length == 0)
                {
                    ListViewGroup category = FindOrCreateCategory(plugin.Category);

                    ListViewItem item = new ListViewItem(plugin.Name, category)
                    {
                        Tag = plugin,
                        ToolTipText = plugin.Description,
                        Name = idVersion,
                        ForeColor = _activeDetectorColor
                    };

                    _availableDetectorsListView.Items.Add(item);
                }
                else
                {
                    items[0].ForeColor = _activeDetectorColor;
                    items[0].Selected = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks the group up by key; a new group uses the category as both key and header, and all
        /// groups are rebuilt in ordinal order, so "Timing" sorts before "shape" because uppercase
        /// letters have lower codes.
        /// </summary>
        private ListViewGroup FindOrCreateCategory(string categoryName)
        {
            ListViewGroup group = _availableDetectorsListView.Groups[categoryName];
            if (group == null)
            {
                System.Collections.Generic.List<ListViewGroup> groups = new System.Collections.Generic.List<ListViewGroup>();
                foreach (ListViewGroup existingGroup in _availableDetectorsListView.Groups)
                {
                    groups.Add(existingGroup);
                }

                group = new ListViewGroup(categoryName, categoryName);
                groups.Add(group);

                groups.Sort(new Comparison<ListViewGroup>((a, b) =>
                {
                    return string.Compare(a.Name, b.Name, StringComparison.Ordinal);
                }));

                _availableDetectorsListView.Groups.Clear();
                _availableDetectorsListView.Groups.AddRange(groups.ToArray());
            }

            return group;
        }

        /// <summary>
        /// Also wired to the add button's Click.
        /// </summary>
        private void _availableDetectorsListView_DoubleClick(object sender, EventArgs e)
        {
            AddActiveDetectorToTaskList();
        }

        /// <summary>
        /// With no selection or a greyed item selected, the changed item is deselected and
        /// unfocused and the add button disabled, so greyed detectors cannot be picked. Otherwise
        /// the info panel shows the plugin's name and version.
        /// </summary>
        private void _availableDetectorsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (_availableDetectorsListView.SelectedItems.Count == 0 ||
                _availableDetectorsListView.SelectedItems[0].ForeColor != _activeDetectorColor)
            {
                if (e.Item != null)
                {
                    e.Item.Selected = e.Item.Focused = false;
                }
                _addDetector.Enabled = false;
                return;
            }

            IDetectorPlugin plugin = _availableDetectorsListView.SelectedItems[0].Tag as IDetectorPlugin;
            bool itemSelected = false;
            if (plugin != null)
            {
                itemSelected = true;
                _detectorNameLabel.Text = string.Format(Schema.DetectorNamePlaceholder, plugin.Name, Strings.AnalysisDetectorVersion, plugin.Version);
            }

            _addDetector.Enabled = itemSelected;
            _infroLayoutPanel.Visible = itemSelected;
            foreach (var c in _infroLayoutPanel.Controls)
            {
                ((Control)c).Visible = itemSelected;
            }
        }

        /// <summary>
        /// When the name matches a workspace protocol the dirty flag is cleared before the sheet is
        /// closed.
        /// </summary>
        private void _cancelButton_Click(object sender, EventArgs e)
        {
            if (this.ProtocolNameUsed())
            {
                this._document.ClearDirtyFlag();
            }
            this._workspace.Sheets.Close(_document);
        }

        /// <summary>
        /// An empty name shows a warning and saves nothing. After saving, the working clone becomes
        /// the original, a fresh clone takes edits, the properties pane is rebound to it and the
        /// name is locked.
        /// </summary>
        private void _saveButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_activeProfile.Name))
            {
                MessageBoxEx.Show(
                    this, 
                    Strings.InvalidProtocolName,
                    Strings.SaveErrorCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            _document.Save();

            _originalProfile = _activeProfile;
            _activeProfile = _originalProfile.Clone(false);
            _propertiesControl.UpdateProtocol(_activeProfile);
            _propertiesControl.NameReadOnly = _nameReadOnly = true;
        }

        /// <summary>
        /// Same name check as Save; the flag is cleared before closing so the sheet closes in a
        /// clean state.
        /// </summary>
        private void _saveAndCloseButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_activeProfile.Name))
            {
                MessageBoxEx.Show(
                    this, 
                    Strings.InvalidProtocolName,
                    Strings.SaveErrorCaption,
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);
                return;
            }

            _document.Save();
            _document.ClearDirtyFlag();
            _workspace.Sheets.Close(_document);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel light gray separator at y = 1 across the control's full width.
            e.Graphics.DrawLine(Pens.LightGray, 0, 1, Width, 1);
        }

        /// <summary>
        /// The font is disposed when the using block ends, after Print has returned; print failures
        /// are logged and shown rather than thrown.
        /// </summary>
        public void Print()
        {
            using (Font font = new Font(Schema.PrintFontName, 10f))
            {
                PrintDialog dialog = new PrintDialog();

                 _printDocument.Text = GetProfilePrintText();
                _printDocument.Font = font;
                
                dialog.Document = _printDocument;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        _printDocument.Print();
                    }
                    catch (Exception x)
                    {
                        _logger.Error("Failed to print analysis manager sheet", x);
                        MessageBoxEx.Show(this, 
                            string.Format(Schema.PrintFailedPlaceholder, Strings.PrintingFailed, x.Message),
                            Strings.PrintingFailedCaption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }                   
                }

                dialog.Dispose();
            }
        }

        /// <summary>
        /// Pane edits are applied first so the printout matches the screen. Two header lines and a
        /// blank line come before one block per detector, and a settings summary is added only for
        /// AppDetectorSettings; entries that throw are left out.
        /// </summary>
        private string GetProfilePrintText()
        {
            this.ApplyChanges();

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine(string.Format(Strings.ProfilePrintAnalysisProtocol, this._activeProfile.Name));
            builder.AppendLine(string.Format(Strings.ProfilePrintPrintedBy, DateTime.Now, this._workspace.Application.Security.Identity.Name));
            builder.AppendLine();

            if (_workspace != null)
            {
                foreach (IAnalysisProtocolEntry entry in _activeProfile.DetectorEntries)
                {
                    try
                    {
                        IDetectorPlugin plugin = _workspace.Application.AnalysisProtocolManager.FindDetector(entry.Name);
                        if (plugin != null)
                        {
                            builder.AppendLine(string.Format(Strings.ProfilePrintAnalysisModule, plugin.Name));
                            builder.AppendLine(string.Format(Strings.ProfilePrintDescription, plugin.Description));
                            builder.AppendLine(Strings.ProfilePrintAnalysisSettings);

                            AppDetectorSettings settings = plugin.CreateSettings(entry.SettingsDescription) as AppDetectorSettings;
                            if (settings != null)
                            {
                                builder.AppendLine(settings.GetSummary());
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Choices made here are stored on _printDocument and used by later Print calls.
        /// </summary>
        public void PageSetup()
        {
            PageSetupDialog dialog = new PageSetupDialog { Document = _printDocument };
            using (dialog)
                dialog.ShowDialog(this);
        }

        private void _detectorTaskList_TaskItemAdded(object sender, TaskListEventArgs e)
        {
            RaiseStatusChanged();
        }

        /// <summary>
        /// Acts only when _updateDocumentName is set: clears the dirty flag, resets the flag so
        /// this runs once, and notifies listeners.
        /// </summary>
        private void _renameTimer_Tick(object sender, EventArgs e)
        {
            if (_updateDocumentName)
            {
                _document.ClearDirtyFlag();
                _updateDocumentName = false;
                this.RaiseStatusChanged();
            }
        }
        /// <summary>
        /// Each pane's data source is replaced by fresh default settings from its plugin. Only
        /// direct children of the task list that are TaskPaneContainer are visited.
        /// </summary>
        private void restoreAllToDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (Control c in _detectorTaskList.Controls)
            {
                if (c is TaskPaneContainer)
                {
                    TaskPaneContainer container = c as TaskPaneContainer;
                    // Only plugins that are AppDetectorPlugin are reset; parameterless
                    // CreateSettings supplies the defaults.
                    AppDetectorPlugin plugin = this._workspace.Application.AnalysisProtocolManager.FindDetector(container.ID) as AppDetectorPlugin;
                    if (plugin != null)
                    {
                        DetectorSettings settings = plugin.CreateSettings();
                        ITaskControl control = container.TaskControl as ITaskControl;
                        if (control != null)
                        {
                            control.DataSource = settings;
                        }
                    }
                }
            }

            // Listeners are notified once after all panes are reset rather than once per pane.
            RaiseStatusChanged();
        }
    }
}

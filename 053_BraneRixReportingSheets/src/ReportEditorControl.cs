/*
 * Hosts the editor for one report sheet: a searchable list of available report-part plugins beside
 * a task list of panes, with one report properties pane plus an editor pane for each added part.
 * On load it fills the list, may ask for a template name, builds the properties pane and rebuilds
 * part panes from the sheet's stored XML content. Adding, removing, moving or editing panes raises
 * StatusChanged and re-evaluates the save buttons from the sheet's dirty flag and report name.
 * Saving first serializes the part panes back into XML on the sheet and then calls the sheet's
 * Save. Two timers defer the search filtering and the rename-or-close handling that follows
 * loading.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Linq;
using System.Text.RegularExpressions;

using Lorvitor.ScoringEngine.Core;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms;
using BraneRix.ReportingSheets.Properties;


namespace BraneRix.ReportingSheets
{
    public partial class ReportEditorControl : UserControl
    {
        /// <summary>
        /// Supplies the plugin registry, the report manager used for name checks, and the sheet
        /// collection used to close this sheet.
        /// </summary>
        private readonly IWorkspace _workspace;
        /// <summary>
        /// The sheet being edited; its ReportDescription carries the name, category and XML content
        /// that this control reads on load and rewrites in ApplyChanges.
        /// </summary>
        private readonly ReportEditorSheet _sheet;
        private readonly ImageViewerPopup _popup;
        private ReportProperties _propertiesControl;
        /// <summary>
        /// Copied into the properties pane only when CreateProfileProperties runs during Load, so
        /// NameReadOnly has to be set before the control loads to have any effect.
        /// </summary>
        private bool _nameReadOnly;
        /// <summary>
        /// Report-part plugins captured once at construction; FindReportPart searches this array,
        /// whereas PopulateReportSections asks the workspace again on every call.
        /// </summary>
        private readonly IPlugin[] _plugins;
        /// <summary>
        /// Set when the rename dialog is cancelled during Load; _renameTimer_Tick then closes the
        /// sheet.
        /// </summary>
        private bool _closeDocument;
        /// <summary>
        /// Set when the rename dialog is accepted during Load; _renameTimer_Tick then clears the
        /// dirty flag and refreshes the status.
        /// </summary>
        private bool _updateDocumentName;
        private ToolTip _reportPartsTooltip;

        /// <summary>
        /// Names used in the report XML: a Report root element holding ReportPart elements, each
        /// with an ID element and an optional Properties element. ReportProperties is the pane ID
        /// of the properties pane, which ApplyChanges never writes as a part.
        /// </summary>
        private static class Schema
        {
            internal const string ReportProperties = "report.properties";
            internal const string ReportPartXPathSearch = "./ReportPart";
            internal const string IDField = "ID";
            internal const string PropertiesField = "Properties";
            internal const string ReportField = "Report";
            internal const string ReportPartField = "ReportPart";
        }

        /// <summary>
        /// Caches the plugins, wires sheet and list events, and sets up the owner-drawn thumbnail
        /// tooltip; the list itself is filled later, in the Load handler.
        /// </summary>
        public ReportEditorControl(ReportEditorSheet sheet, IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
            _sheet = sheet;
            _popup = new ImageViewerPopup(null);
            _plugins = _workspace.Application.Plugins.FindByType(PluginType.ReportPart);

            _sheet.DirtyChanged += OnDirtyChanged;
            _sheet.NameChanged += OnNameChanged;
            // Adds a group keyed "General", so GetGroupFromPlugin places plugins whose Category is
            // exactly "General" here with the localized header instead of creating a new group.
            _availableReportPartsListView.Groups.Add(new ListViewGroup("General", Strings.GeneralCategory));
            _availableReportPartsListView.SmallImageList = _itemsImageList;
            _availableReportPartsListView.Font = new Font("Tahoma", 10);

            // For some reason the designer doesn't work quite right here, so let's fix in here
            _availableReportPartsListView.Top += 30;
            // Moving Top down by 30 and shrinking Height by 30 leaves the list's bottom edge where
            // it was.
            _availableReportPartsListView.Height -= 30;

            // Add search handler to parts list
            _findReportSectionTextBox.TextChanged += new EventHandler(_findReportSectionTextBox_TextChanged);

            _reportPartsTooltip = new ToolTip();
            _reportPartsTooltip.ShowAlways = true;
            _reportPartsTooltip.AutomaticDelay = 1000;
            // OwnerDraw is needed for the Draw event to fire; the Popup handler sets the size and
            // the Draw handler paints the thumbnail.
            _reportPartsTooltip.OwnerDraw = true;
            _reportPartsTooltip.UseFading = true;
            _reportPartsTooltip.UseAnimation = true;
            _reportPartsTooltip.Draw += new DrawToolTipEventHandler(OnReportsPartTooltipDraw);
            _reportPartsTooltip.Popup += OnReportsPartTooltipPopup;
            // The designer already wires another SelectedIndexChanged handler on this list, so
            // both handlers run on every selection change.
            _availableReportPartsListView.SelectedIndexChanged += new EventHandler(OnAvailableReportsItemsSelectionChanged);
        }

        /// <summary>
        /// Restarting the 500 ms search timer on each keystroke means the list is refiltered once,
        /// 500 ms after the last key; typing "a", "b", "c" 100 ms apart triggers one refresh, not
        /// three.
        /// </summary>
        void _findReportSectionTextBox_TextChanged(object sender, EventArgs e)
        {
            _searchTimer.Stop();
            _searchTimer.Start();
        }
        /// <summary>
        /// Re-shows the thumbnail tooltip on the list for the newly selected item, or removes it
        /// when nothing is selected.
        /// </summary>
        private void OnAvailableReportsItemsSelectionChanged(object sender, EventArgs e)
        {
            if (_availableReportPartsListView.SelectedItems.Count > 0)
            {
                ListViewItem item = _availableReportPartsListView.SelectedItems[0];
                if (item != null)
                {
                    _reportPartsTooltip.RemoveAll();
                    Rectangle rc1 = item.GetBounds(ItemBoundsPortion.Entire);
                    // The text itself is never painted, because OnReportsPartTooltipDraw draws
                    // only a frame and the thumbnail.
                    _reportPartsTooltip.Show("xxx", _availableReportPartsListView);
                    return;
                }
            }
            else
            {
                _reportPartsTooltip.RemoveAll();
            }
        }

        /// <summary>
        /// Decides whether the tooltip appears and how big it is. It shows only when the mouse is
        /// over the selected item and that item's plugin has a thumbnail; a 200x150 thumbnail gives
        /// a 220x170 tooltip. Any other case cancels the popup.
        /// </summary>
        void OnReportsPartTooltipPopup(object sender, PopupEventArgs e)
        {
            if (_availableReportPartsListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = _availableReportPartsListView.SelectedItems[0];
            if (item != null)
            {
                // Control.MousePosition is in screen coordinates, so it is converted to list
                // coordinates before being tested against the item bounds.
                Point pos = _availableReportPartsListView.PointToClient(Control.MousePosition);
                if (item.Bounds.Contains(pos))
                {
                    IReportPartPlugin plugin = item.Tag as IReportPartPlugin;
                    if (plugin != null)
                    {
                        Image thumbnail = plugin.Thumbnail;
                        if (thumbnail != null)
                        {
                            e.ToolTipSize = new Size(thumbnail.Width + 20, thumbnail.Height + 20);
                            return;
                        }
                    }
                }
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Paints a white background, a light-gray border and the selected plugin's thumbnail.
        /// </summary>
        private void OnReportsPartTooltipDraw(object sender, DrawToolTipEventArgs e)
        {
            if (_availableReportPartsListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = _availableReportPartsListView.SelectedItems[0];
            if (item != null)
            {
                Rectangle rect = e.Bounds;
                Graphics gfx = e.Graphics;
                gfx.FillRectangle(Brushes.White, rect);
                rect.Width -= 1;
                // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking each side by one
                // keeps the right and bottom border lines inside the tooltip bounds.
                rect.Height -= 1;
                gfx.DrawRectangle(Pens.LightGray, rect);

                IReportPartPlugin plugin = item.Tag as IReportPartPlugin;
                if (plugin != null)
                {
                    Image thumbnail = plugin.Thumbnail;
                    if (thumbnail != null)
                    {
                        // The offset of 10 on each side matches the 20 pixels of padding added in
                        // the Popup handler, centering the image.
                        gfx.DrawImage(thumbnail, new Rectangle(new Point(10, 10), thumbnail.Size));
                    }
                }
            }
        }

        /// <summary>
        /// Creates the report properties pane. The title is Strings.ReportProperties, with the name
        /// formatted through Resources.CaptionHolder appended when a name is given.
        /// </summary>
        private void CreateProfileProperties(string name)
        {
            string title = Strings.ReportProperties;
            if (!string.IsNullOrEmpty(name))
            {
                title += string.Format(Resources.CaptionHolder, name);
            }
            _propertiesControl = new ReportProperties(_sheet);
            _propertiesControl.NameChanged += _propertiesControl_NameChanged;
            _propertiesControl.NameReadOnly = _nameReadOnly;
            _propertiesControl.Workspace = _workspace;
            // Registered under the ID Schema.ReportProperties and activated; ApplyChanges skips
            // panes with this ID, so the properties pane is never saved as a report part.
            _reportPartsTaskList.AddTaskPane(title, Schema.ReportProperties, string.Empty, _propertiesControl, true);
        }

        /// <summary>
        /// Pushes the name typed in the properties pane to the control and the sheet, then
        /// refreshes the status.
        /// </summary>
        void _propertiesControl_NameChanged(object sender, EventArgs e)
        {
            this.Name = _propertiesControl.ReportName;
            _sheet.Name = _propertiesControl.ReportName;
            RaiseStatusChanged();
            // Must run after RaiseStatusChanged, because UpdateButtons leaves out the name-in-use
            // check and OnNameChanged then applies it to both save buttons.
            OnNameChanged(this, null);
        }

        /// <summary>
        /// Central refresh called after any pane change; it notifies listeners first and then
        /// re-evaluates the buttons.
        /// </summary>
        private void RaiseStatusChanged()
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, EventArgs.Empty);
            }
            UpdateButtons();
        }

        public event EventHandler StatusChanged;

        /// <summary>
        /// Like UpdateButtons, but the save buttons also stay disabled while the report manager
        /// already holds a report with this name and category.
        /// </summary>
        private void OnNameChanged(object sender, SheetNameChangeArgs e)
        {
            _saveAndCloseButton.Enabled = _sheet.IsDirty && !string.IsNullOrEmpty(_sheet.ReportDescription.Name) && !ReportNameUsed();
            _saveButton.Enabled = _sheet.IsDirty && !string.IsNullOrEmpty(_sheet.ReportDescription.Name) && !ReportNameUsed();
        }

        /// <summary>
        /// False when there is no workspace; otherwise asks the report manager about the current
        /// name and category pair.
        /// </summary>
        private bool ReportNameUsed()
        {
            return _workspace != null && _workspace.Application.ReportManager.ReportExists(_sheet.ReportDescription.Name, _sheet.ReportDescription.Category);
        }
        private void OnDirtyChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Save buttons need unsaved changes and a non-empty name; restore needs only unsaved
        /// changes.
        /// </summary>
        private void UpdateButtons()
        {
            _saveAndCloseButton.Enabled = _sheet.IsDirty && !string.IsNullOrEmpty(_sheet.ReportDescription.Name);
            _saveButton.Enabled = _sheet.IsDirty && !string.IsNullOrEmpty(_sheet.ReportDescription.Name);
            _restoreDefaults.Enabled = _sheet.IsDirty;
        }

        /// <summary>
        /// Order matters here: the part list is filled first, then the optional rename dialog runs,
        /// then the properties pane and part panes are built, and only then is the dirty flag
        /// cleared and the rename timer started.
        /// </summary>
        private void ReportEditorControl_Load(object sender, EventArgs e)
        {
            PopulateReportSections();
            bool keepDirty = true;
            // This branch runs only for content that has no name yet; empty content or an existing
            // name skips the dialog.
            if (_sheet.ReportDescription.Content != null && _sheet.ReportDescription.Content.Length > 0 && string.IsNullOrEmpty(_sheet.ReportDescription.Name))
            {
                // New template, so clear the name and let the user fix it because it doesn't match the file name
                using (RenameReportTemplateDialog dlg = new RenameReportTemplateDialog(_sheet.ReportDescription.Name, _sheet.ReportDescription.Category, _workspace.Application.ReportManager))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        _sheet.ReportDescription.Name = dlg.TemplateName;
                        _sheet.Name = dlg.TemplateName;
                        _sheet.ReportDescription.Category = dlg.Category;
                        // The renamed sheet is left dirty here; the rename timer clears the flag
                        // on its first tick.
                        _updateDocumentName = true;
                        keepDirty = false;
                    }
                    else
                    {
                        // Closing is deferred to _renameTimer_Tick rather than done inside the
                        // Load handler.
                        _closeDocument = true;
                    }
                }
            }

            // Create the Report Profile properties
            CreateProfileProperties(_sheet.ReportDescription.Name);
            // A load error in the stored XML is reported in a message box and does not stop the
            // control from loading; panes added before the error stay in place.
            try
            {
                PopulateReportParts();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }

            // Building panes raises status changes; clearing the flag afterwards makes a freshly
            // opened report start out clean.
            if (keepDirty)
            {
                _sheet.ClearDirtyFlag();
            }
            // No interval is set in the designer, so the timer uses the WinForms default of 100
            // ms.
            _renameTimer.Start();

        }

        /// <summary>
        /// Rebuilds the available-parts list from the workspace's report-part plugins. Plugins
        /// whose license status is LicenseIsInvalid are left out, and so are plugins whose name
        /// fails the search filter. Groups added earlier are kept between calls; only the items are
        /// cleared.
        /// </summary>
        private void PopulateReportSections()
        {
            if (_workspace != null)
            {
                IPlugin[] plugins = _workspace.Application.Plugins.FindByType(PluginType.ReportPart);
                _availableReportPartsListView.BeginUpdate();
                _availableReportPartsListView.Items.Clear();
                foreach (IPlugin plugin in plugins)
                {
                    if (plugin is IReportPartPlugin && plugin.Licensing != LicensingStatus.LicenseIsInvalid)
                    {
                        // Case-insensitive substring match: searching "sum" keeps "Summary Table";
                        // an empty search keeps every plugin.
                        if (string.IsNullOrEmpty(_findReportSectionTextBox.Text)
                            || plugin.Name.ToLower().Contains(_findReportSectionTextBox.Text.ToLower()))
                        {
                            ListViewItem item = new ListViewItem(plugin.Name);
                            item.Tag = plugin;
                            item.Group = GetGroupFromPlugin(plugin);
                            // Index 0 is the only image in the list, the report section icon.
                            item.ImageIndex = 0;
                            _availableReportPartsListView.Items.Add(item);
                        }
                    }
                }
                _availableReportPartsListView.EndUpdate();
            }
        }

        /// <summary>
        /// Recreates one pane for each ReportPart element in the sheet content, in document order.
        /// Empty or null content leaves only the properties pane.
        /// </summary>
        private void PopulateReportParts()
        {
            if (_sheet.ReportDescription.Content == null || _sheet.ReportDescription.Content.Length == 0)
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the content
            // refers to.
            doc.XmlResolver = null;
            doc.Load(new MemoryStream(_sheet.ReportDescription.Content));
            if (doc.DocumentElement != null)
            {
                // Only direct ReportPart children of the root element are read; parts nested
                // deeper are ignored.
                XmlNodeList partNodes = doc.DocumentElement.SelectNodes(Schema.ReportPartXPathSearch);
                foreach (XmlNode partNode in partNodes)
                {
                    if (partNode != null && partNode[Schema.IDField] != null)
                    {
                        IReportPartPlugin plugin = FindReportPart(partNode[Schema.IDField].InnerText);
                        if (plugin != null)
                        {
                            PropertyBag bag = new PropertyBag();
                            if (partNode[Schema.PropertiesField] != null)
                            {
                                bag = new PropertyBag();
                                bag.ReadXml(partNode[Schema.PropertiesField]);
                            }
                            // Panes are added without activation while loading, unlike parts the
                            // user adds.
                            AddPlugin(plugin, bag, false);
                        }
                        else
                        {
                            // An ID with no matching plugin is reported and that part is dropped;
                            // the next ApplyChanges no longer writes it.
                            MessageBox.Show(this, string.Format(Strings.ReportSectionNotFound, partNode[Schema.IDField].InnerText), Strings.MissingReportSection);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches IDs case-insensitively under the current culture and returns the first match.
        /// The result is null when there is no match, or when the match is not an
        /// IReportPartPlugin.
        /// </summary>
        private IReportPartPlugin FindReportPart(string id)
        {
            foreach (IPlugin plugin in _plugins)
            {
                if (string.Compare(id, plugin.ID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return plugin as IReportPartPlugin;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up the group keyed by the plugin's Category and creates it on first use, with the
        /// category as both key and header. Non report-part plugins get no group.
        /// </summary>
        private ListViewGroup GetGroupFromPlugin(IPlugin plugin)
        {
            if (plugin is IReportPartPlugin)
            {
                ListViewGroup grp = _availableReportPartsListView.Groups[((IReportPartPlugin)plugin).Category];
                if (grp == null)
                {
                    grp = new ListViewGroup(((IReportPartPlugin)plugin).Category, ((IReportPartPlugin)plugin).Category);
                    _availableReportPartsListView.Groups.Add(grp);
                }
                return grp;
            }
            return null;
        }

        private void _availableReportPartsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_availableReportPartsListView.SelectedItems.Count > 0)
            {
                IReportPartPlugin plugin = _availableReportPartsListView.SelectedItems[0].Tag as IReportPartPlugin;
            }
            // Selecting another list item hides the image popup.
            _popup.Visible = false;
        }

        private void _previewPicture_Click(object sender, EventArgs e)
        {

        }

        public bool NameReadOnly
        {
            get { return _nameReadOnly; }
            set { _nameReadOnly = value; }
        }

        private void _restoreDefaults_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Serializes the panes into the sheet content before Save, so whatever the editors
        /// currently hold is saved. An empty name shows a warning and stops the save.
        /// </summary>
        private void _saveButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_sheet.ReportDescription.Name))
            {
                MessageBox.Show(this, Strings.InvalidReportName, Strings.SaveErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ApplyChanges();
            _sheet.Save();
        }

        private void _saveAndCloseButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_sheet.ReportDescription.Name))
            {
                MessageBox.Show(this, Strings.InvalidReportName, Strings.SaveErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ApplyChanges();
            _sheet.Save();
            // The flag is cleared before the sheet is closed.
            _sheet.ClearDirtyFlag();
            _workspace.Sheets.Close(_sheet);
        }

        /// <summary>
        /// The dirty flag is cleared before closing only when the name is already in use and the
        /// sheet is not in Edit mode; otherwise the sheet closes with its dirty state unchanged.
        /// </summary>
        private void _cancelButton_Click(object sender, EventArgs e)
        {
            if (ReportNameUsed() && _sheet.Action != ReportEditorSheet.EditAction.Edit)
            {
                _sheet.ClearDirtyFlag();
            }
            _workspace.Sheets.Close(_sheet);
        }

        private void _availableReportPartsListView_DoubleClick(object sender, EventArgs e)
        {
            AddActiveReportPart();
        }

        private void _addReportPartButton_Click(object sender, EventArgs e)
        {
            AddActiveReportPart();
        }

        /// <summary>
        /// Adds an editor pane for the selected available plugin, starting from an empty property
        /// bag, and activates it; without a selection nothing happens.
        /// </summary>
        private void AddActiveReportPart()
        {
            if (_availableReportPartsListView.SelectedItems.Count > 0)
            {
                IReportPartPlugin plugin = _availableReportPartsListView.SelectedItems[0].Tag as IReportPartPlugin;
                PropertyBag bag = new PropertyBag();
                AddPlugin(plugin, bag, true);
            }
        }

        /// <summary>
        /// Wraps a plugin's editor in a new task pane titled with the plugin's name and keyed by
        /// its ID. Editors that implement ITaskControl get the workspace, any non-empty stored
        /// properties, and a change handler that raises StatusChanged. A null plugin adds nothing.
        /// </summary>
        private void AddPlugin(IReportPartPlugin plugin, PropertyBag properties, bool activate)
        {
            if (plugin == null)
            {
                return;
            }
            // Create an editor
            UserControl editor = plugin.CreateEditor() as UserControl ?? new NoSettingsControl();
            if (editor is ITaskControl)
            {
                // An empty bag is not assigned, so a new editor keeps whatever DataSource it
                // started with.
                if (properties != null && !properties.IsEmpty)
                {
                    ((ITaskControl)editor).DataSource = properties;
                }
                ((ITaskControl)editor).DataSourceChanged += ReportEditorControl_DataSourceChanged;
                ((ITaskControl)editor).Workspace = _workspace;
            }

            // The plugin ID becomes the pane ID that ApplyChanges writes as the part's ID element.
            _reportPartsTaskList.AddTaskPane(plugin.Name, plugin.ID, string.Empty, editor, activate);

            RaiseStatusChanged();
        }

        void ReportEditorControl_DataSourceChanged(object sender, EventArgs e)
        {
            RaiseStatusChanged();
        }

        /// <summary>
        /// Writes a Report element with one ReportPart per pane other than the properties pane,
        /// containing an ID element followed by the pane's properties XML. It walks the task list's
        /// controls from the last index to the first, so parts are written in the reverse order of
        /// the Controls collection. The result replaces the sheet content as UTF-8 bytes.
        /// </summary>
        public void ApplyChanges()
        {
            StringWriter sw = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(sw);
            xmlWriter.WriteStartElement(Schema.ReportField);
            // Iterate over all the Task options and serialize those that needs saving
            for (int i = _reportPartsTaskList.Controls.Count - 1; i >= 0; i--)
            {
                // Only TaskPaneContainer children hold panes; any other child control is skipped.
                Control ctrl = _reportPartsTaskList.Controls[i];
                TaskPaneContainer container = ctrl as TaskPaneContainer;

                if (container != null)
                {
                    ITaskControl ctrl1 = container.TaskPane as ITaskControl;
                    PropertyBag properties = null;
                    if (ctrl1 != null)
                    {
                        // Apply runs before DataSource is read, so pending edits reach the
                        // property bag that is about to be written.
                        ctrl1.Apply();
                        properties = ctrl1.DataSource as PropertyBag;
                    }

                    if (string.Compare(container.ID, Schema.ReportProperties, StringComparison.CurrentCultureIgnoreCase) != 0)
                    {
                        xmlWriter.WriteStartElement(Schema.ReportPartField);

                        xmlWriter.WriteElementString(Schema.IDField, container.ID);
                        if (properties != null)
                        {
                            // WriteRaw inserts the bag's XML unescaped; a pane without a
                            // PropertyBag writes only its ID element.
                            xmlWriter.WriteRaw(properties.ToXml());
                        }

                        xmlWriter.WriteEndElement();
                    }
                }
            }
            xmlWriter.WriteEndElement();
            _sheet.ReportDescription.Content = System.Text.Encoding.UTF8.GetBytes(sw.ToString());
            sw.Close();

        }

        /// <summary>
        /// Adding, removing or moving a pane changes the report, so each of these events refreshes
        /// the status and the buttons.
        /// </summary>
        private void _reportPartsTaskList_TaskItemAdded(object sender, TaskListEventArgs e)
        {
            RaiseStatusChanged();
        }

        private void _reportPartsTaskList_TaskItemRemoved(object sender, TaskListEventArgs e)
        {
            RaiseStatusChanged();
        }

        private void _reportPartsTaskList_TaskMovesDown(object sender, TaskListEventArgs e)
        {
            RaiseStatusChanged();
        }

        private void _reportPartsTaskList_TaskMovesUp(object sender, TaskListEventArgs e)
        {
            RaiseStatusChanged();
        }

        /// <summary>
        /// Finishes work set up during Load. After an accepted rename it clears the dirty flag once
        /// and refreshes the status; after a cancelled rename it clears the flag and closes the
        /// sheet.
        /// </summary>
        private void _renameTimer_Tick(object sender, EventArgs e)
        {
            if (_updateDocumentName)
            {
                _sheet.ClearDirtyFlag();
                _updateDocumentName = false;
                RaiseStatusChanged();
            }
            if (_closeDocument)
            {
                _sheet.ClearDirtyFlag();
                _workspace.Sheets.Close(_sheet);
            }

        }

        /// <summary>
        /// Draws a one-pixel light-gray line along the top edge of the button panel, spanning this
        /// control's width.
        /// </summary>
        private void OnBottomPanelPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.LightGray, 0, 0, Width, 0);
        }

        /// <summary>
        /// Draws a red vertical line at the task list's left edge, using this control's height.
        /// </summary>
        private void OnTaskPanelPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.Red, 0, 0, 0, Height);
        }

        /// <summary>
        /// Stops the timer so the filter runs once per burst of typing, then rebuilds the list from
        /// the current search text.
        /// </summary>
        private void _searchTimer_Tick(object sender, EventArgs e)
        {
            _searchTimer.Stop();
            this.PopulateReportSections();
        }
    }
}

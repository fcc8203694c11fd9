/*
 * Edits two groups of settings: the data (download) folder and a list of per-study-type defaults,
 * each holding a study type, a label, an analysis, a report and a workspace layout.
 * InitializeSettings loads the "StudyTypeDefaults" settings for the current user and the built-in
 * study types, fills the list view, and puts the initial folder into the text box. The New, Edit
 * and Delete links change the loaded defaults in memory and rebuild the list. OnApply writes the
 * folder through the application settings and the library manager, then saves the study-type
 * defaults. Many methods share _automationSettingsProperties and change its Name, so each value
 * read refers to whichever entry was selected last.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Properties;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// A settings page for automation settings.
    /// </summary>
    public class AutomationPage : SettingsPage
    {
        #region Fields/Properties

        private IWorkspace _workspace;
        private SettingsProperties _applicationSettingsProperties;
        /// <summary>
        /// Holds every saved study-type default entry; setting Name selects the entry that the
        /// following GetStringValue calls read.
        /// </summary>
        private SettingsProperties _automationSettingsProperties;
        /// <summary>
        /// Built-in study types, used to supply a label when an entry has none stored.
        /// </summary>
        private StudyTypeAndDefaults[] _defaultStudyTypes;

        private IContainer components;
        private Label label12;
        private Button _browseButton;
        private TextBox _dataLocationTextBox;
        private ErrorProvider _errorProvider;
        private LabelWithUnderline label2;
        private LabelWithUnderline _autoSaveLabel;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel _newAnalysisLink;
        private LinkLabel _deleteAnalysisLink;
        private ListView _studyTypeDefaultsListView;
        private ColumnHeader _studyTypeColumn;
        private ColumnHeader _analysisHeader;
        private ColumnHeader _reportHeader;
        private ColumnHeader _workspaceLayoutHeader;
        private LinkLabel _editLinkLabel;
        private ColumnHeader _studyTypeLabelColumn;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because the controls changed below are created
        /// there; the text box and browse button are left usable in every mode.
        /// </summary>
        public AutomationPage(IWorkspace workspace, SettingsProperties applicationSettingsProperties)
        {
            InitializeComponent();

            _workspace = workspace;
            _applicationSettingsProperties = applicationSettingsProperties;

            flowLayoutPanel1.AutoSize = true;
            label12.Text = Utilities.FixTranslationText(label12.Text, string.Empty);

            _dataLocationTextBox.ReadOnly = false;
            _browseButton.Enabled = true;
        }
        #endregion

        #region SettingsPage implementation

        public override string Heading
        {
            get { return Strings.Automation; }
        }

        public override Image Image
        {
            get { return Properties.Resources.Refresh_32_n_p; }
        }

        public override async System.Threading.Tasks.Task OnApply()
        {
            // Without a workspace InitializeSettings loaded nothing, so there is nothing to write.
            if (_workspace == null) return;
            // Selects the "ApplicationSettings" entry before its DataLocation value is written or
            // removed.
            _applicationSettingsProperties.Name = "ApplicationSettings";

            bool networkDrive = false;
            // Outside admin mode any non-empty path sets the flag; in admin mode only a non-empty
            // network path does. For example, in admin mode a local path such as C:\Data leaves it
            // false, so DataLocation is removed.
            if (!Constants.Settings.AdminMode || Constants.Settings.AdminMode && AppUtilities.IsNetworkPath(_dataLocationTextBox.Text))
            {
                networkDrive = !string.IsNullOrEmpty(_dataLocationTextBox.Text);
            }

            if (networkDrive)
            {
                // An unchanged folder skips both the stored value and the library manager call.
                if (_workspace.Application.Settings.DownloadFolder != _dataLocationTextBox.Text)
                {
                    _applicationSettingsProperties.GetTextControlValue("DataLocation", _dataLocationTextBox);
                    _workspace.Application.RecordingIndexer.LibraryManager.SetDownloadFolder(_dataLocationTextBox.Text);
                }
            }
            else
            {
                // Reached for an empty path, or for a local path in admin mode.
                _applicationSettingsProperties.Remove("DataLocation");
            }

            // The study-type defaults are saved whichever folder branch ran.
            SettingsPropertiesManager.Save(_automationSettingsProperties);
        }

        public override int HelpID
        {
            get { return (int)HelpKeyword.AutomationSettings; }
        }


        #endregion

        #region EventHandlers

        /// <summary>
        /// An existing directory passes, except that admin mode also requires a network path;
        /// setting e.Cancel keeps focus in the box until the error is corrected.
        /// </summary>
        private void _dataLocationTextBox_Validating(object sender, CancelEventArgs e)
        {
            // allow blank to restore default browse dialog functionality
            if (string.IsNullOrEmpty(_dataLocationTextBox.Text))
            {
                _errorProvider.Clear();
                return;
            }

            if (!System.IO.Directory.Exists(_dataLocationTextBox.Text))
            {
                _errorProvider.SetError(_dataLocationTextBox, Strings.DataLocationError);
                e.Cancel = true;
                return;
            }

            if (Constants.Settings.AdminMode && !AppUtilities.IsNetworkPath(_dataLocationTextBox.Text))
            {
                _errorProvider.SetError(_dataLocationTextBox, Strings.AdminModeDownloadLocationWarning);
                e.Cancel = true;
            }
            else
            {
                _errorProvider.Clear();
            }
        }

        /// <summary>
        /// The dialog opens at the folder currently typed; the text changes only if the user
        /// confirms. The browse button has CausesValidation off, so clicking it does not run the
        /// box's Validating check first.
        /// </summary>
        private void _browseButton_Click(object sender, EventArgs e)
        {
            var folderDialog = new FolderSelectDialog
            {
                Title = Strings.FolderSelectionDescription,
                InitialDirectory = _dataLocationTextBox.Text
            };

            if (folderDialog.ShowDialog(Handle))
            {
                _dataLocationTextBox.Text = folderDialog.FileName;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Does nothing without a workspace, as OnApply does. The defaults must be loaded before
        /// PopulateStudyTypeDefaults reads them.
        /// </summary>
        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            if (_workspace == null) return;

            _automationSettingsProperties = SettingsPropertiesManager.Load("StudyTypeDefaults", Constants.Settings.UserName);
            _defaultStudyTypes = StudyTypeAndDefaults.Load();

            PopulateStudyTypeDefaults();

            _applicationSettingsProperties.Name = "ApplicationSettings";
            // Passes an empty string in admin mode and the recording path otherwise, with the text
            // box, for the DataLocation key.
            _applicationSettingsProperties.SetControlValue("DataLocation", Constants.Settings.AdminMode ? string.Empty : PathInfo.RecordingPath, _dataLocationTextBox);
        }


        /// <summary>
        /// Rebuilds the list from scratch with one row per stored entry name; BeginUpdate and
        /// EndUpdate prevent a redraw for every added row. Afterwards the shared settings Name is
        /// left on the last entry.
        /// </summary>
        private void PopulateStudyTypeDefaults()
        {
            _studyTypeDefaultsListView.BeginUpdate();

            _studyTypeDefaultsListView.Items.Clear();
            foreach (var name in _automationSettingsProperties.GetNames())
            {
                AddItem(name);
            }

            _studyTypeDefaultsListView.EndUpdate();
        }

        /// <summary>
        /// Setting Name first makes every helper below read this entry. Tag keeps the entry name
        /// for the edit, delete and selection handlers. The sub-items follow the column order:
        /// label, analysis, report, layout.
        /// </summary>
        private void AddItem(string name)
        {
            var item = new ListViewItem();
            _automationSettingsProperties.Name = name;
            item.Tag = name;

            item.Text = _automationSettingsProperties.GetStringValue("StudyType", string.Empty);
            item.SubItems.Add(GetLabel());
            item.SubItems.Add(GetAnalysisLabel());
            item.SubItems.Add(GetReportLabel());
            item.SubItems.Add(GetWorkspaceLayoutLabel());

            _studyTypeDefaultsListView.Items.Add(item);
        }

        /// <summary>
        /// Uses the stored label and otherwise falls back to a built-in type. For example, an entry
        /// with StudyType "psg" and no label takes the label of a built-in type "PSG", because the
        /// match ignores case; with no match the result is an empty string.
        /// </summary>
        private string GetLabel()
        {
            var label = _automationSettingsProperties.GetStringValue("StudyTypeLabel", string.Empty);
            if (string.IsNullOrEmpty(label))
            {
                var studyType = _automationSettingsProperties.GetStringValue("StudyType", string.Empty);
                var info = _defaultStudyTypes.FirstOrDefault(x => string.Equals(studyType, x.StudyType, StringComparison.OrdinalIgnoreCase));
                if (info != null)
                {
                    label = info.StudyTypeLabel;
                }
            }

            return label;
        }
        /// <summary>
        /// Matches the stored value against each perspective's ID as a string, ignoring case; an
        /// empty string is shown if no perspective matches.
        /// </summary>
        private string GetWorkspaceLayoutLabel()
        {             
            var perspectiveName = _automationSettingsProperties.GetStringValue("DefaultWorkspaceLayout", string.Empty);
            var perspective = _workspace.Application.WorkspaceLayoutManager.GetPerspectives().FirstOrDefault(
                    x => string.Equals(x.ID.ToString(), perspectiveName, StringComparison.OrdinalIgnoreCase));

            return perspective != null ? perspective.Label : string.Empty;
        }

        /// <summary>
        /// Only the first report entry found for the stored name is used.
        /// </summary>
        private string GetReportLabel()
        {
            var reportName = _automationSettingsProperties.GetStringValue("DefaultReport", string.Empty);
            var report = _workspace.Application.ReportManager.FindReportEntries(reportName).FirstOrDefault();
            return report != null ? report.Name : string.Empty;
        }

        /// <summary>
        /// The name returned comes from the protocol list, so its casing can differ from the stored
        /// value.
        /// </summary>
        private string GetAnalysisLabel()
        {
            var analysisName = _automationSettingsProperties.GetStringValue("DefaultAnalysis", string.Empty);
            var analysis = _workspace.Application.AnalysisProtocolManager.Protocols.List().FirstOrDefault(x => string.Equals(analysisName, x.Name, StringComparison.OrdinalIgnoreCase));
            return analysis != null ? analysis.Name : string.Empty;
        }

        /// <summary>
        /// Removes the selected entry by its Tag name and rebuilds the list. The link may read
        /// "Restore defaults" instead (see the selection handler).
        /// </summary>
        private void _deleteAnalysisLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {           
            if (_studyTypeDefaultsListView.SelectedItems.Count == 0) return;
            var name = _studyTypeDefaultsListView.SelectedItems[0].Tag as string;
            if (string.IsNullOrEmpty(name)) return;
            _automationSettingsProperties.RemoveName(name);
            PopulateStudyTypeDefaults();

        }

        /// <summary>
        /// The dialog fills a separate settings object; it is merged into the loaded defaults only
        /// on OK, so a cancel leaves them untouched.
        /// </summary>
        private void _newAnalysisLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var editSettings = new SettingsProperties("StudyTypeDefaults", Constants.Settings.UserName);
            using (var dlg = new StudyTypeDefaultsDialog(_workspace, editSettings, string.Empty, true))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _automationSettingsProperties.ApplyCache(editSettings);
                    PopulateStudyTypeDefaults();
                }
            }
        }

        /// <summary>
        /// Selects the entry and gives the dialog the object from GetCache; changes are applied
        /// back and the list rebuilt only on OK. The label fallback follows the same rule as
        /// GetLabel.
        /// </summary>
        private void _editLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_studyTypeDefaultsListView.SelectedItems.Count == 0) return;
            var name = _studyTypeDefaultsListView.SelectedItems[0].Tag as string;
            if (string.IsNullOrEmpty(name)) return;

            _automationSettingsProperties.Name = name;

            var editSettings = _automationSettingsProperties.GetCache();
            var studyTypeLabel = editSettings.GetStringValue("StudyTypeLabel", string.Empty);
            if (string.IsNullOrEmpty(studyTypeLabel))
            {
                var studyType = editSettings.GetStringValue("StudyType", string.Empty);
                var info = _defaultStudyTypes.FirstOrDefault(x => string.Equals(studyType, x.StudyType, StringComparison.OrdinalIgnoreCase));
                
                if (info != null)
                {
                    studyTypeLabel = info.StudyTypeLabel;
                }
            }

            using (var dlg = new StudyTypeDefaultsDialog(_workspace, editSettings, studyTypeLabel, false))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _automationSettingsProperties.ApplyCache(editSettings);
                    PopulateStudyTypeDefaults();
                }
            }
        }

        private void label12_Click(object sender, EventArgs e)
        {

        }

        private void AutomationPage_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// MultiSelect is off, so SelectedItems[0] is the only selected row. For entries that have
        /// default values, the delete link reads as "Restore defaults".
        /// </summary>
        private void _studyTypeDefaultsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var enabled = _studyTypeDefaultsListView.SelectedItems.Count > 0;
            _deleteAnalysisLink.Enabled = enabled;
            _editLinkLabel.Enabled = enabled;

            if (!enabled) return;

            var name = _studyTypeDefaultsListView.SelectedItems[0].Tag as string;
            _deleteAnalysisLink.Text = _automationSettingsProperties.NameHasDefaultValues(name)
                ? Strings.RestoreDefaults
                : Strings.Delete;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer's component container, which owns the error provider.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and text come mainly from the resource file; the list view is single-select and
        /// full-row, with five detail columns.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(AutomationPage));
            _browseButton = new Button();
            _dataLocationTextBox = new TextBox();
            label12 = new Label();
            _errorProvider = new ErrorProvider(components);
            _autoSaveLabel = new LabelWithUnderline();
            label2 = new LabelWithUnderline();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _deleteAnalysisLink = new LinkLabel();
            _editLinkLabel = new LinkLabel();
            _newAnalysisLink = new LinkLabel();
            _studyTypeDefaultsListView = new ListView();
            _studyTypeColumn = new ColumnHeader();
            _analysisHeader = new ColumnHeader();
            _reportHeader = new ColumnHeader();
            _workspaceLayoutHeader = new ColumnHeader();
            _studyTypeLabelColumn = new ColumnHeader();
            ((ISupportInitialize)_errorProvider).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // _browseButton
            // 
            resources.ApplyResources(_browseButton, "_browseButton");
            _browseButton.CausesValidation = false;
            _browseButton.Name = "_browseButton";
            _browseButton.UseVisualStyleBackColor = true;
            _browseButton.Click += _browseButton_Click;
            // 
            // _dataLocationTextBox
            // 
            resources.ApplyResources(_dataLocationTextBox, "_dataLocationTextBox");
            _dataLocationTextBox.BorderStyle = BorderStyle.FixedSingle;
            _dataLocationTextBox.Name = "_dataLocationTextBox";
            _dataLocationTextBox.Validating += _dataLocationTextBox_Validating;
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            label12.Click += label12_Click;
            // 
            // _errorProvider
            // 
            _errorProvider.ContainerControl = this;
            // 
            // _autoSaveLabel
            // 
            resources.ApplyResources(_autoSaveLabel, "_autoSaveLabel");
            _autoSaveLabel.ForeColor = SystemColors.GrayText;
            _autoSaveLabel.Name = "_autoSaveLabel";
            _autoSaveLabel.UnderlineColor = Color.LightGray;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.ForeColor = SystemColors.GrayText;
            label2.Name = "label2";
            label2.UnderlineColor = Color.LightGray;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(_deleteAnalysisLink);
            flowLayoutPanel1.Controls.Add(_editLinkLabel);
            flowLayoutPanel1.Controls.Add(_newAnalysisLink);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _deleteAnalysisLink
            // 
            resources.ApplyResources(_deleteAnalysisLink, "_deleteAnalysisLink");
            _deleteAnalysisLink.LinkBehavior = LinkBehavior.NeverUnderline;
            _deleteAnalysisLink.LinkColor = Color.RoyalBlue;
            _deleteAnalysisLink.Name = "_deleteAnalysisLink";
            _deleteAnalysisLink.TabStop = true;
            _deleteAnalysisLink.LinkClicked += _deleteAnalysisLink_LinkClicked;
            // 
            // _editLinkLabel
            // 
            resources.ApplyResources(_editLinkLabel, "_editLinkLabel");
            _editLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            _editLinkLabel.LinkColor = Color.RoyalBlue;
            _editLinkLabel.Name = "_editLinkLabel";
            _editLinkLabel.TabStop = true;
            _editLinkLabel.LinkClicked += _editLinkLabel_LinkClicked;
            // 
            // _newAnalysisLink
            // 
            resources.ApplyResources(_newAnalysisLink, "_newAnalysisLink");
            _newAnalysisLink.LinkBehavior = LinkBehavior.NeverUnderline;
            _newAnalysisLink.LinkColor = Color.RoyalBlue;
            _newAnalysisLink.Name = "_newAnalysisLink";
            _newAnalysisLink.TabStop = true;
            _newAnalysisLink.LinkClicked += _newAnalysisLink_LinkClicked;
            // 
            // _studyTypeDefaultsListView
            // 
            resources.ApplyResources(_studyTypeDefaultsListView, "_studyTypeDefaultsListView");
            _studyTypeDefaultsListView.Columns.AddRange(new[]
            {
                _studyTypeColumn,
                _studyTypeLabelColumn,
                _analysisHeader,
                _reportHeader,
                _workspaceLayoutHeader
            });
            _studyTypeDefaultsListView.FullRowSelect = true;
            _studyTypeDefaultsListView.HideSelection = false;
            _studyTypeDefaultsListView.MultiSelect = false;
            _studyTypeDefaultsListView.Name = "_studyTypeDefaultsListView";
            _studyTypeDefaultsListView.UseCompatibleStateImageBehavior = false;
            _studyTypeDefaultsListView.View = View.Details;
            _studyTypeDefaultsListView.SelectedIndexChanged += _studyTypeDefaultsListView_SelectedIndexChanged;
            // 
            // columns
            // 
            resources.ApplyResources(_studyTypeColumn, "_studyTypeColumn");
            resources.ApplyResources(_analysisHeader, "_analysisHeader");
            resources.ApplyResources(_reportHeader, "_reportHeader");
            resources.ApplyResources(_workspaceLayoutHeader, "_workspaceLayoutHeader");
            resources.ApplyResources(_studyTypeLabelColumn, "_studyTypeLabelColumn");
            // 
            // AutomationPage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_studyTypeDefaultsListView);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(label2);
            Controls.Add(_browseButton);
            Controls.Add(_autoSaveLabel);
            Controls.Add(_dataLocationTextBox);
            Controls.Add(label12);
            Name = "AutomationPage";
            Load += AutomationPage_Load;
            ((ISupportInitialize)_errorProvider).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }


}

/*
 * A settings page that shows one workspace recording's metadata and lets the user edit its status
 * and tags. The constructor fills the static labels from the workspace. InitializeSettings copies
 * the recording's path, type, times, duration, status and tags into the controls. The tag dialog
 * edits a working tag list through LoadTags and StoreTags, and these edits mark the page dirty.
 * OnApply writes the tags and the selected status back to the recording info, so
 * InitializeSettings must run first to populate the tag list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Mode = Lorvitor.ComponentModel.Mode;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.ComponentModel.Status;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;
using Image = System.Drawing.Image;
using Label = System.Windows.Forms.Label;

namespace BraneRix.UI.Forms.Settings
{
    public class RecordingInformationEditor : SettingsPage
    {
        /// <summary>
        /// Source of every value shown and the target of OnApply. The constructor dereferences it
        /// without a null check, although later methods test it for null.
        /// </summary>
        private readonly IWorkspace _workspace;

        private System.ComponentModel.IContainer components;
        private Label _dalbevikVersionLabel;
        private SectionDivider _downloadVersionDivider;
        private Label _recordingStopLabel;
        private Label _recordingStartLabel;
        private TextBox _pathTextBox;
        private Label _recordingTypeLabel;
        private Label _recordingDurationLabel;
        private ComboBox _statusCombo;
        private SectionDivider _pathDivider;
        private SectionDivider _keywordsDivider;
        private SectionDivider _fileFormatDivider;
        private SectionDivider _recordingStatusDivider;
        private Panel _recordingPathPanel;
        private Panel _recordingTimeInfoPanel;
        private Panel _additionalRecordingInfoPanel;
        private System.Windows.Forms.Label recordingStopLabel;
        private System.Windows.Forms.Label recordingStartLabel;
        private System.Windows.Forms.Label label3;
        private SectionDivider _recordingTimesDivider;
        private SectionDivider _recIdDivider;
        private Label _idLabel;
        /// <summary>
        /// Working tag list edited through the tag dialog. OnApply joins it with ';' and writes it
        /// back.
        /// </summary>
        private List<string> _tags;
        /// <summary>
        /// Tag list as loaded by InitializeSettings. StoreTags compares against it to decide
        /// whether the tags are dirty.
        /// </summary>
        private List<string> _initialTags;
        private LinkLabel _tagLinkLabel;
        private Panel _recordingIntegrityPanel;
        private Label _recordingIntegrityLabel;
        private SectionDivider _recordingIntegritySectionDivider;


        public RecordingInformationEditor(IWorkspace workspace)
        {
            _workspace = workspace;
            InitializeComponent();
            // Passes the subject's GUID, so this call needs SubjectInfo to be present before any
            // control text is set.
            AddCustomProperties(_workspace, _workspace.SubjectInfo.SubjectGuid);

            _fileFormatDivider.Label = Strings.ExportSelectFileFormat;

            recordingStopLabel.Text = Strings.RecordingStop;
            recordingStartLabel.Text = Strings.RecordingStart;
            _pathDivider.Label = Strings.Path;
            label3.Text = Strings.Duration;
            _keywordsDivider.Label = Strings.Tags;
            _recordingStatusDivider.Label = Strings.RecordingStatus;
            // Clears the designer's English entries so that only the localized list below remains.
            // Its order is the index mapping used by both status switches.
            _statusCombo.Items.Clear();
            
            _idLabel.Text = _workspace.Recording.Info.RecID;
            _recIdDivider.Label = Strings.RecordingID;
            _recordingTimesDivider.Label = Strings.RecordingTimes;
            _downloadVersionDivider.Label = _workspace.Recording.Info.IsOnline
                ? Strings.RecordedWithDalbevikVersion
                : Strings.DalbevikDownloadVersion;
            _dalbevikVersionLabel.Text = !String.IsNullOrWhiteSpace(_workspace.Recording.Info.SoftwareVersion)
                ? _workspace.Recording.Info.SoftwareVersion
                : Strings.Unknown;
            
            // Order matters: index 0 to 4 must match New, Invalid, Scored, Reviewed and Done in
            // OnApply and InitializeSettings. Reordering here silently changes which status is
            // saved.
            _statusCombo.Items.AddRange(new object[] {   Strings.RecordingIsNew, 
                                                        Strings.StatusRecordingIsInvalid, 
                                                        Strings.StatusRecordingIsScored, 
                                                        Strings.StatusRecordingIsReviewed, 
                                                        Strings.StatusRecordingIsDone});

            _tagLinkLabel.Click += OnTagLinkLabelClicked;
            // Any null along the chain hides the integrity warning instead of throwing.
            _recordingIntegrityPanel.Visible = _workspace?.Recording?.Info?.RecordingIntegrityCompromised ?? false;

            // In any cloud mode the storage path and the tag editor are hidden, so the tags can't
            // be changed from this page.
            if (Constants.Settings.CloudMode != Mode.CloudMode.None)
            {
                _recordingPathPanel.Visible = false;
                _tagLinkLabel.Visible = false;
            }
        }

        public override Image Image
        {
            get { return Images.Edit_32; }
        }

        public override bool MatchesTabGroup(string tabGroup)
        {
            // Accepts either the computed heading or the fixed group name "Recording".
            return tabGroup == Heading || tabGroup == "Recording";
        }

        public override string Heading
        {
            get
            {
                // Shortens the localized word "informationen" to "info" when it occurs, then
                // appends the recording's start date in short form, for example "<text> (<date>)".
                return Strings.Recording.Replace("informationen", "info") + " (" + _workspace.Recording.StartTime.ToShortDateString() + ")";
            }
        }

        void CreateScoringsString()
        {
            var sb = new System.Text.StringBuilder();
            var start = true;
            foreach (var s in _workspace.Recording.Scorings.Keys)
            {
                if (string.IsNullOrEmpty(s.Name))
                    continue;
                if (!start)
                    sb.Append(", ");
                start = false;
                sb.Append(s.Name);
            }
        }

        void CreateSignalString()
        {
            var sb = new System.Text.StringBuilder();
            var start = true;
            foreach (var s in _workspace.Recording.Signals)
            {
                if (s.Info.SourceType == SourceType.Physical || s.Info.SourceType == SourceType.Artifical || s.Info.SourceType == SourceType.ExternalData)
                {
                    if (!start)
                        sb.Append(", ");
                    start = false;
                    sb.Append(s.Info.Label);
                }
            }
        }

        /// <summary>
        /// Tags are always written, even when they are unchanged. If SelectedIndex is -1 (nothing
        /// selected), the switch matches no case and the stored status stays as it was. IsDirty is
        /// cleared even when there is no workspace.
        /// </summary>
        public override Task OnApply()
        {
            if (_workspace != null)
            {
                _workspace.Recording.Info.RecordingTags = TagListToString(_tags);

                switch (_statusCombo.SelectedIndex)
                {
                    case 0:
                        _workspace.Recording.Info.Status = RecordingStatus.RecordingIsNew;
                        break;
                    case 1:
                        _workspace.Recording.Info.Status = RecordingStatus.RecordingIsInvalid;
                        break;
                    case 2:
                        _workspace.Recording.Info.Status = RecordingStatus.RecordingIsScored;
                        break;
                    case 3:
                        _workspace.Recording.Info.Status = RecordingStatus.RecordingIsReviewed;
                        break;
                    case 4:
                        _workspace.Recording.Info.Status = RecordingStatus.RecordingIsDone;
                        break;
                }
            }
            IsDirty = false;

            return Task.CompletedTask;
        }

        /// <summary>
        /// If a status is outside the five known values, the combo keeps its current selection. A
        /// null start or stop time, or a missing duration, leaves that label with its earlier text.
        /// </summary>
        protected override Task InitializeSettings()
        {
            if (_workspace != null && _workspace.Recording != null)
            {
                var info = _workspace.Recording.Info;

                _recordingTypeLabel.Text = info.Type;
                _pathTextBox.Text = info.Storage.DisplayPath;
                
                switch (info.Status)
                {
                    case RecordingStatus.RecordingIsNew:
                        _statusCombo.SelectedIndex = 0;
                        break;
                    case RecordingStatus.RecordingIsInvalid:
                        _statusCombo.SelectedIndex = 1;
                        break;
                    case RecordingStatus.RecordingIsScored:
                        _statusCombo.SelectedIndex = 2;
                        break;
                    case RecordingStatus.RecordingIsReviewed:
                        _statusCombo.SelectedIndex = 3;
                        break;
                    case RecordingStatus.RecordingIsDone:
                        _statusCombo.SelectedIndex = 4;
                        break;
                }

                // Date and time are shown in short form joined by a space, for example "<short
                // date> <short time>".
                if (info.RecordingStart != null)
                {
                    _recordingStartLabel.Text = info.RecordingStart.Value.ToShortDateString() +
                        " " + info.RecordingStart.Value.ToShortTimeString();
                }

                if (info.RecordingStop != null)
                {
                    _recordingStopLabel.Text = info.RecordingStop.Value.ToShortDateString() +
                        " " + info.RecordingStop.Value.ToShortTimeString();
                }

                // Splits on ';' and drops blank entries, so "a;;b; " becomes [a, b] and an empty
                // string becomes an empty list.
                _tags = _workspace.Recording.Info.RecordingTags.Split(';')
                    .Where(t => !t.IsNullOrWhiteSpace())
                    .ToList();
                // Both fields refer to the same list at this point. StoreTags replaces _tags with
                // a new list, so the baseline here is not altered by edits.
                _initialTags = _tags;

                _tagLinkLabel.Text = _tags.Any() ? TagListToString(_tags) : Strings.ClickToEditTags;

                if (info.RecordingDuration.HasValue)
                    _recordingDurationLabel.Text = TimeSpanUtils.TimespanToFormatText(info.RecordingDuration.Value, true);

                CreateSignalString();
                CreateScoringsString();
            }

            // Setting SelectedIndex above can raise TextChanged, which marks the page dirty.
            // Resetting here makes a freshly loaded page start clean.
            IsDirty = false;
            return Task.CompletedTask;
        }

        private void _recordingTimeZoneComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Fires for both user choices and programmatic selection. That is why InitializeSettings
        /// clears IsDirty afterwards.
        /// </summary>
        private void _statusCombo_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void RecordingInformationEditor_Load(object sender, EventArgs e)
        {

        }

        #region Tags

        /// <summary>
        /// Gives the modal dialog two callbacks: one returns the current working list, and the
        /// other takes the edited list. The store callback ignores the dialog's initialTags
        /// argument because the page keeps its own baseline. The dialog is disposed when it closes.
        /// </summary>
        private void OnTagLinkLabelClicked(object sender, EventArgs e)
        {
            Func<Task<IEnumerable<string>>> loadTags = () => LoadTags();
            Func<IEnumerable<string>, IEnumerable<string>, Task> storeTags = (tags, initialTags) => StoreTags(tags);

            using (var editor = new RecordingTagsEditorDialog(loadTags, storeTags))
            {
                editor.ShowDialog();
            }
        }

        private Task<IEnumerable<string>> LoadTags()
        {
            // Hands out the working list itself as an IEnumerable, without making a copy.
            return Task.FromResult((IEnumerable<string>) _tags);
        }

        /// <summary>
        /// Copies the incoming tags into a new list. The page is dirty only when that list no
        /// longer matches the loaded baseline. The link text falls back to the "click to edit"
        /// prompt when no tags remain.
        /// </summary>
        private Task StoreTags(IEnumerable<string> tags)
        {
            _tags = tags.ToList();
            IsDirty = !_tags.ContainsSameItemsAs(_initialTags);
            _tagLinkLabel.Text = _tags.Any() ? TagListToString(_tags) : Strings.ClickToEditTags;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Produces the same ';'-separated form that InitializeSettings splits, so stored tags
        /// round-trip. An empty list gives an empty string.
        /// </summary>
        private static string TagListToString(List<string> tags)
        {
            return tags.Any() ? string.Join(";", tags) : string.Empty;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases designer-owned components only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.recordingStopLabel = new System.Windows.Forms.Label();
            this.recordingStartLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._recordingStopLabel = new System.Windows.Forms.Label();
            this._recordingStartLabel = new System.Windows.Forms.Label();
            this._pathTextBox = new System.Windows.Forms.TextBox();
            this._recordingTypeLabel = new System.Windows.Forms.Label();
            this._recordingDurationLabel = new System.Windows.Forms.Label();
            this._statusCombo = new System.Windows.Forms.ComboBox();
            this._pathDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._keywordsDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._fileFormatDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._recordingStatusDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._recordingPathPanel = new System.Windows.Forms.Panel();
            this._recordingTimeInfoPanel = new System.Windows.Forms.Panel();
            this._recordingTimesDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._additionalRecordingInfoPanel = new System.Windows.Forms.Panel();
            this._dalbevikVersionLabel = new System.Windows.Forms.Label();
            this._downloadVersionDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._tagLinkLabel = new System.Windows.Forms.LinkLabel();
            this._recIdDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._idLabel = new System.Windows.Forms.Label();
            this._recordingIntegrityPanel = new System.Windows.Forms.Panel();
            this._recordingIntegrityLabel = new System.Windows.Forms.Label();
            this._recordingIntegritySectionDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._recordingPathPanel.SuspendLayout();
            this._recordingTimeInfoPanel.SuspendLayout();
            this._additionalRecordingInfoPanel.SuspendLayout();
            this._recordingIntegrityPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // recordingStopLabel
            // 
            this.recordingStopLabel.AutoSize = true;
            this.recordingStopLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.recordingStopLabel.Location = new System.Drawing.Point(186, 28);
            this.recordingStopLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.recordingStopLabel.Name = "recordingStopLabel";
            this.recordingStopLabel.Size = new System.Drawing.Size(32, 13);
            this.recordingStopLabel.TabIndex = 4;
            this.recordingStopLabel.Text = "Stop:";
            // 
            // recordingStartLabel
            // 
            this.recordingStartLabel.AutoSize = true;
            this.recordingStartLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.recordingStartLabel.Location = new System.Drawing.Point(19, 28);
            this.recordingStartLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.recordingStartLabel.Name = "recordingStartLabel";
            this.recordingStartLabel.Size = new System.Drawing.Size(32, 13);
            this.recordingStartLabel.TabIndex = 2;
            this.recordingStartLabel.Text = "Start:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(19, 70);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Duration:";
            // 
            // _recordingStopLabel
            // 
            this._recordingStopLabel.AutoSize = true;
            this._recordingStopLabel.Location = new System.Drawing.Point(194, 48);
            this._recordingStopLabel.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this._recordingStopLabel.Name = "_recordingStopLabel";
            this._recordingStopLabel.Size = new System.Drawing.Size(0, 13);
            this._recordingStopLabel.TabIndex = 5;
            // 
            // _recordingStartLabel
            // 
            this._recordingStartLabel.AutoSize = true;
            this._recordingStartLabel.Location = new System.Drawing.Point(27, 48);
            this._recordingStartLabel.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this._recordingStartLabel.Name = "_recordingStartLabel";
            this._recordingStartLabel.Size = new System.Drawing.Size(0, 13);
            this._recordingStartLabel.TabIndex = 3;
            // 
            // _pathTextBox
            // 
            this._pathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._pathTextBox.BackColor = System.Drawing.Color.White;
            this._pathTextBox.Location = new System.Drawing.Point(19, 34);
            this._pathTextBox.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this._pathTextBox.Name = "_pathTextBox";
            this._pathTextBox.ReadOnly = true;
            this._pathTextBox.Size = new System.Drawing.Size(395, 20);
            this._pathTextBox.TabIndex = 1;
            this._pathTextBox.TabStop = false;
            // 
            // _recordingTypeLabel
            // 
            this._recordingTypeLabel.Location = new System.Drawing.Point(19, 77);
            this._recordingTypeLabel.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this._recordingTypeLabel.Name = "_recordingTypeLabel";
            this._recordingTypeLabel.Size = new System.Drawing.Size(239, 20);
            this._recordingTypeLabel.TabIndex = 11;
            // 
            // _recordingDurationLabel
            // 
            this._recordingDurationLabel.AutoSize = true;
            this._recordingDurationLabel.Location = new System.Drawing.Point(27, 89);
            this._recordingDurationLabel.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this._recordingDurationLabel.Name = "_recordingDurationLabel";
            this._recordingDurationLabel.Size = new System.Drawing.Size(0, 13);
            this._recordingDurationLabel.TabIndex = 7;
            // 
            // _statusCombo
            // 
            this._statusCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._statusCombo.FormattingEnabled = true;
            this._statusCombo.Items.AddRange(new object[] {
            "Recording is New",
            "Recording is Invalid",
            "Recording is Scored",
            "Recording is Reviewed",
            "Recording is Done"});
            this._statusCombo.Location = new System.Drawing.Point(19, 124);
            this._statusCombo.Name = "_statusCombo";
            this._statusCombo.Size = new System.Drawing.Size(247, 24);
            this._statusCombo.TabIndex = 18;
            this._statusCombo.TextChanged += new System.EventHandler(this._statusCombo_TextChanged);
            // 
            // _pathDivider
            // 
            this._pathDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._pathDivider.BackColor = System.Drawing.Color.Transparent;
            this._pathDivider.Label = "Path";
            this._pathDivider.Location = new System.Drawing.Point(14, 12);
            this._pathDivider.Name = "_pathDivider";
            this._pathDivider.Size = new System.Drawing.Size(416, 16);
            this._pathDivider.TabIndex = 21;
            this._pathDivider.TabStop = false;
            // 
            // _keywordsDivider
            // 
            this._keywordsDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._keywordsDivider.BackColor = System.Drawing.Color.Transparent;
            this._keywordsDivider.Label = "Tags";
            this._keywordsDivider.Location = new System.Drawing.Point(17, 6);
            this._keywordsDivider.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._keywordsDivider.Name = "_keywordsDivider";
            this._keywordsDivider.Size = new System.Drawing.Size(413, 16);
            this._keywordsDivider.TabIndex = 21;
            this._keywordsDivider.TabStop = false;
            // 
            // _fileFormatDivider
            // 
            this._fileFormatDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._fileFormatDivider.BackColor = System.Drawing.Color.Transparent;
            this._fileFormatDivider.Label = "File Format";
            this._fileFormatDivider.Location = new System.Drawing.Point(14, 54);
            this._fileFormatDivider.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._fileFormatDivider.Name = "_fileFormatDivider";
            this._fileFormatDivider.Size = new System.Drawing.Size(416, 16);
            this._fileFormatDivider.TabIndex = 21;
            this._fileFormatDivider.TabStop = false;
            // 
            // _recordingStatusDivider
            // 
            this._recordingStatusDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._recordingStatusDivider.BackColor = System.Drawing.Color.Transparent;
            this._recordingStatusDivider.Label = "Recording Status";
            this._recordingStatusDivider.Location = new System.Drawing.Point(14, 102);
            this._recordingStatusDivider.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._recordingStatusDivider.Name = "_recordingStatusDivider";
            this._recordingStatusDivider.Size = new System.Drawing.Size(416, 16);
            this._recordingStatusDivider.TabIndex = 21;
            this._recordingStatusDivider.TabStop = false;
            // 
            // _recordingPathPanel
            // 
            this._recordingPathPanel.Controls.Add(this._pathDivider);
            this._recordingPathPanel.Controls.Add(this._pathTextBox);
            this._recordingPathPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._recordingPathPanel.Location = new System.Drawing.Point(0, 0);
            this._recordingPathPanel.Name = "_recordingPathPanel";
            this._recordingPathPanel.Size = new System.Drawing.Size(443, 64);
            this._recordingPathPanel.TabIndex = 22;
            // 
            // _recordingTimeInfoPanel
            // 
            this._recordingTimeInfoPanel.AutoSize = true;
            this._recordingTimeInfoPanel.Controls.Add(this._recordingTimesDivider);
            this._recordingTimeInfoPanel.Controls.Add(this.recordingStartLabel);
            this._recordingTimeInfoPanel.Controls.Add(this.recordingStopLabel);
            this._recordingTimeInfoPanel.Controls.Add(this._recordingDurationLabel);
            this._recordingTimeInfoPanel.Controls.Add(this.label3);
            this._recordingTimeInfoPanel.Controls.Add(this._recordingStartLabel);
            this._recordingTimeInfoPanel.Controls.Add(this._recordingStopLabel);
            this._recordingTimeInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._recordingTimeInfoPanel.Location = new System.Drawing.Point(0, 64);
            this._recordingTimeInfoPanel.Name = "_recordingTimeInfoPanel";
            this._recordingTimeInfoPanel.Size = new System.Drawing.Size(443, 105);
            this._recordingTimeInfoPanel.TabIndex = 23;
            // 
            // _recordingTimesDivider
            // 
            this._recordingTimesDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._recordingTimesDivider.BackColor = System.Drawing.Color.Transparent;
            this._recordingTimesDivider.Label = "Recording Times";
            this._recordingTimesDivider.Location = new System.Drawing.Point(14, 5);
            this._recordingTimesDivider.Name = "_recordingTimesDivider";
            this._recordingTimesDivider.Size = new System.Drawing.Size(416, 16);
            this._recordingTimesDivider.TabIndex = 21;
            this._recordingTimesDivider.TabStop = false;
            // 
            // _additionalRecordingInfoPanel
            // 
            this._additionalRecordingInfoPanel.Controls.Add(this._dalbevikVersionLabel);
            this._additionalRecordingInfoPanel.Controls.Add(this._downloadVersionDivider);
            this._additionalRecordingInfoPanel.Controls.Add(this._tagLinkLabel);
            this._additionalRecordingInfoPanel.Controls.Add(this._keywordsDivider);
            this._additionalRecordingInfoPanel.Controls.Add(this._recordingTypeLabel);
            this._additionalRecordingInfoPanel.Controls.Add(this._recIdDivider);
            this._additionalRecordingInfoPanel.Controls.Add(this._recordingStatusDivider);
            this._additionalRecordingInfoPanel.Controls.Add(this._idLabel);
            this._additionalRecordingInfoPanel.Controls.Add(this._statusCombo);
            this._additionalRecordingInfoPanel.Controls.Add(this._fileFormatDivider);
            this._additionalRecordingInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._additionalRecordingInfoPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._additionalRecordingInfoPanel.Location = new System.Drawing.Point(0, 169);
            this._additionalRecordingInfoPanel.Name = "_additionalRecordingInfoPanel";
            this._additionalRecordingInfoPanel.Size = new System.Drawing.Size(443, 263);
            this._additionalRecordingInfoPanel.TabIndex = 24;
            // 
            // _dalbevikVersionLabel
            // 
            this._dalbevikVersionLabel.Location = new System.Drawing.Point(19, 237);
            this._dalbevikVersionLabel.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this._dalbevikVersionLabel.Name = "_dalbevikVersionLabel";
            this._dalbevikVersionLabel.Size = new System.Drawing.Size(239, 20);
            this._dalbevikVersionLabel.TabIndex = 28;
            // 
            // _downloadVersionDivider
            // 
            this._downloadVersionDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._downloadVersionDivider.BackColor = System.Drawing.Color.Transparent;
            this._downloadVersionDivider.Label = "Dalbevik Version Placeholder string";
            this._downloadVersionDivider.Location = new System.Drawing.Point(14, 211);
            this._downloadVersionDivider.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._downloadVersionDivider.Name = "_downloadVersionDivider";
            this._downloadVersionDivider.Size = new System.Drawing.Size(416, 25);
            this._downloadVersionDivider.TabIndex = 27;
            this._downloadVersionDivider.TabStop = false;
            // 
            // _tagLinkLabel
            // 
            this._tagLinkLabel.ActiveLinkColor = System.Drawing.Color.DarkGray;
            this._tagLinkLabel.AutoSize = true;
            this._tagLinkLabel.LinkColor = System.Drawing.Color.Black;
            this._tagLinkLabel.Location = new System.Drawing.Point(22, 26);
            this._tagLinkLabel.Name = "_tagLinkLabel";
            this._tagLinkLabel.Size = new System.Drawing.Size(35, 16);
            this._tagLinkLabel.TabIndex = 26;
            this._tagLinkLabel.TabStop = true;
            this._tagLinkLabel.Text = "Tags";
            // 
            // _recIdDivider
            // 
            this._recIdDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._recIdDivider.BackColor = System.Drawing.Color.Transparent;
            this._recIdDivider.Label = "Recording ID";
            this._recIdDivider.Location = new System.Drawing.Point(14, 155);
            this._recIdDivider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._recIdDivider.Name = "_recIdDivider";
            this._recIdDivider.Size = new System.Drawing.Size(416, 20);
            this._recIdDivider.TabIndex = 21;
            this._recIdDivider.TabStop = false;
            // 
            // _idLabel
            // 
            this._idLabel.AutoSize = true;
            this._idLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._idLabel.Location = new System.Drawing.Point(22, 181);
            this._idLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._idLabel.Name = "_idLabel";
            this._idLabel.Size = new System.Drawing.Size(0, 16);
            this._idLabel.TabIndex = 6;
            // 
            // _recordingIntegrityPanel
            // 
            this._recordingIntegrityPanel.Controls.Add(this._recordingIntegrityLabel);
            this._recordingIntegrityPanel.Controls.Add(this._recordingIntegritySectionDivider);
            this._recordingIntegrityPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._recordingIntegrityPanel.Location = new System.Drawing.Point(0, 432);
            this._recordingIntegrityPanel.Name = "_recordingIntegrityPanel";
            this._recordingIntegrityPanel.Size = new System.Drawing.Size(443, 69);
            this._recordingIntegrityPanel.TabIndex = 25;
            // 
            // _recordingIntegrityLabel
            // 
            this._recordingIntegrityLabel.AutoSize = true;
            this._recordingIntegrityLabel.Location = new System.Drawing.Point(19, 29);
            this._recordingIntegrityLabel.MaximumSize = new System.Drawing.Size(400, 0);
            this._recordingIntegrityLabel.Name = "_recordingIntegrityLabel";
            this._recordingIntegrityLabel.Size = new System.Drawing.Size(396, 26);
            this._recordingIntegrityLabel.TabIndex = 1;
            this._recordingIntegrityLabel.Text = "The recording has been altered outside of Dalbevik. The integrity of the recordi" +
    "ng data cannot be guaranteed.";
            // 
            // _recordingIntegritySectionDivider
            // 
            this._recordingIntegritySectionDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._recordingIntegritySectionDivider.BackColor = System.Drawing.Color.Transparent;
            this._recordingIntegritySectionDivider.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._recordingIntegritySectionDivider.Label = "Recording Integrity";
            this._recordingIntegritySectionDivider.Location = new System.Drawing.Point(15, 4);
            this._recordingIntegritySectionDivider.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this._recordingIntegritySectionDivider.Name = "_recordingIntegritySectionDivider";
            this._recordingIntegritySectionDivider.Size = new System.Drawing.Size(414, 18);
            this._recordingIntegritySectionDivider.TabIndex = 0;
            // 
            // RecordingInformationEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._recordingIntegrityPanel);
            this.Controls.Add(this._additionalRecordingInfoPanel);
            this.Controls.Add(this._recordingTimeInfoPanel);
            this.Controls.Add(this._recordingPathPanel);
            this.Name = "RecordingInformationEditor";
            this.Size = new System.Drawing.Size(443, 644);
            this.Load += new System.EventHandler(this.RecordingInformationEditor_Load);
            this._recordingPathPanel.ResumeLayout(false);
            this._recordingPathPanel.PerformLayout();
            this._recordingTimeInfoPanel.ResumeLayout(false);
            this._recordingTimeInfoPanel.PerformLayout();
            this._additionalRecordingInfoPanel.ResumeLayout(false);
            this._additionalRecordingInfoPanel.PerformLayout();
            this._recordingIntegrityPanel.ResumeLayout(false);
            this._recordingIntegrityPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
}
}

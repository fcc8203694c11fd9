/*
 * Presents a fixed dialog for editing archive options kept in the application's settings store.
 * The constructor replaces the designer's placeholder captions with localized strings, Load copies
 * the stored values into the controls, and FormClosing writes them back and saves them only when
 * the dialog closes with OK. While the archive name is edited, each change checks its bracketed
 * placeholders against a list of allowed names and enables OK only for a valid name.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Lorvitor.CommonStrings;
using Constants = BraneRix.ComponentModel.Constants;

namespace BraneRix.UI.Forms.Controls
{
    public class ArchiveSettings : Form
    {
        /// <summary>
        /// May be null; then nothing is loaded or saved, and the controls keep their designer
        /// defaults.
        /// </summary>
        private readonly IApplication _application;
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button _cancelButton;
        private Button _okButton;
        private CheckBox _deleteRecordingCheckBox;
        private TextBox _archiveNameTextBox;
        private Label _archiveNameLabel;
        private CheckBox _compressCheckBox;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolTip _nameTooltipHelp;
        private PictureBox pictureBox1;
        private CheckBox _validateArchive;
        private CheckBox _doNotArchiveAudioFilesCheckBox;
        private ErrorProvider _errorProvider;
        private CheckBox _safeDeleteCheckBox;
        private CheckBox _doNotArchiveVideoFilesCheckBox;
        /// <summary>
        /// Placeholder names accepted inside square brackets in the archive name, compared without
        /// regard to case.
        /// </summary>
        private readonly string[] _fields = Constants.ArchiveFolderNameOptions.ArchiveOptions;

        /// <summary>
        /// Captions are set after InitializeComponent so the localized strings replace the
        /// designer's English text; the window title is set later, in Load.
        /// </summary>
        public ArchiveSettings(IApplication application)
        {
            InitializeComponent();

            _okButton.Text = Lorvitor.CommonStrings.Strings.OK;
            _cancelButton.Text = Lorvitor.CommonStrings.Strings.Cancel;
            _archiveNameLabel.Text = Lorvitor.CommonStrings.Strings.Archive_ArchiveName;
            _compressCheckBox.Text = Lorvitor.CommonStrings.Strings.Archive_CompressRecording;
            _validateArchive.Text = Lorvitor.CommonStrings.Strings.Archive_ShowArchiveReport;
            _deleteRecordingCheckBox.Text = Lorvitor.CommonStrings.Strings.Archive_DeleteRecoringFromDisk;
            _doNotArchiveAudioFilesCheckBox.Text = Lorvitor.CommonStrings.Strings.Archive_DoNoArchiveAudioFiles;
            _doNotArchiveVideoFilesCheckBox.Text = Lorvitor.CommonStrings.Strings.Archive_DoNotArchiveVideoFiles;
            _safeDeleteCheckBox.Text = Lorvitor.CommonStrings.Strings.ArchiveSafeDelete;

            _application = application;
        }

        private void ArchiveSettings_Load(object sender, EventArgs e)
        {
            Text = Lorvitor.CommonStrings.Strings.ArchiveSettings;
            LoadSettings();
        }

        /// <summary>
        /// Each key has a fallback used when nothing is stored: the name defaults to "[folder]",
        /// and both delete options default to checked. Assigning a name that differs from the empty
        /// designer text raises TextChanged, which is how OK, disabled by the designer, becomes
        /// enabled for a valid stored name.
        /// </summary>
        private void LoadSettings()
        {
            if (_application == null) { return; }

            _archiveNameTextBox.Text = _application.Settings.GetStringValue("ArchiveName", "[folder]");
            _compressCheckBox.Checked = _application.Settings.GetBoolValue("ArchiveCompress", false);
            _deleteRecordingCheckBox.Checked = _application.Settings.GetBoolValue("ArchiveDeleteRecording", true);
            _safeDeleteCheckBox.Checked = _application.Settings.GetBoolValue("ArchiveSafeDelete", true);
            _validateArchive.Checked = _application.Settings.GetBoolValue("ArchiveShowReport", false);
            _doNotArchiveAudioFilesCheckBox.Checked = _application.Settings.GetBoolValue("ArchiveDoNotArchiveAudioFiles", false);
            _doNotArchiveVideoFilesCheckBox.Checked = _application.Settings.GetBoolValue("ArchiveDoNotArchiveVideoFiles", false);
        }

        /// <summary>
        /// Runs for every close, including Cancel and the close box; only a close with DialogResult
        /// OK, which the OK button sets, stores the values, and SaveSettings comes last so all
        /// seven keys are saved together.
        /// </summary>
        private void ArchiveSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && _application != null)
            {
                _application.Settings.SetStringValue("ArchiveName", _archiveNameTextBox.Text);
                _application.Settings.SetBoolValue("ArchiveCompress", _compressCheckBox.Checked);
                _application.Settings.SetBoolValue("ArchiveDeleteRecording", _deleteRecordingCheckBox.Checked);
                _application.Settings.SetBoolValue("ArchiveSafeDelete", _safeDeleteCheckBox.Checked);
                _application.Settings.SetBoolValue("ArchiveShowReport", _validateArchive.Checked);
                _application.Settings.SetBoolValue("ArchiveDoNotArchiveAudioFiles", _doNotArchiveAudioFilesCheckBox.Checked);
                _application.Settings.SetBoolValue("ArchiveDoNotArchiveVideoFiles", _doNotArchiveVideoFilesCheckBox.Checked);
                _application.Settings.SaveSettings();
            }
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on each keystroke and drives both the error icon beside the name row and whether OK
        /// can be pressed.
        /// </summary>
        private void _archiveNameTextBox_TextChanged(object sender, EventArgs e)
        {
            bool valid = true;
            // An empty name fails; the bracket check below finds nothing to replace this message,
            // so it stays shown.
            if (string.IsNullOrEmpty(_archiveNameTextBox.Text))
            {
                _errorProvider.SetError(tableLayoutPanel1, Lorvitor.CommonStrings.Strings.ArchiveNameError1);
                valid = false;
            }
            // The lazy pattern takes each bracket pair separately: "[a]x[b]" yields the names "a"
            // and "b". Text outside brackets and a lone "[" are not checked.
            MatchCollection matches = Regex.Matches(_archiveNameTextBox.Text, @"\[(?<field>.*?)\]");
            bool all = matches.OfType<Match>().All(m => m.Success);
            List<string> invalids = new List<string>();
            foreach (Match match in matches.OfType<Match>())
            {
                if (match.Groups.Count > 1)
                {
                    // A name missing from _fields is collected with its brackets, for example
                    // "[b]", and marks the whole name invalid.
                    if (!_fields.Any(f => string.Equals(match.Groups["field"].Value, f, StringComparison.OrdinalIgnoreCase)))
                    {
                        invalids.Add(match.Groups[0].Value);
                        all = false;
                    }
                }
            }

            if (!all)
            {
                if (invalids.Count > 0)
                {
                    // The message is the localized prefix, a space, then each bad placeholder
                    // followed by ", "; Trim then drops the trailing separator, so two bad names
                    // give the prefix followed by "[b], [c]".
                    StringBuilder sb = new StringBuilder();
                    sb.Append(Lorvitor.CommonStrings.Strings.InvalidFields);
                    sb.Append(" ");
                    foreach (string i in invalids)
                    {
                        sb.Append(i);
                        sb.Append(", ");
                    }
                    _errorProvider.SetError(tableLayoutPanel1, sb.ToString().Trim(new char[] { ',', ' ' }));
                }
                else
                {
                    _errorProvider.SetError(tableLayoutPanel1, Lorvitor.CommonStrings.Strings.ArchiveNameError2);
                }
                valid = false;
            }

            if (valid)
            {
                // Clear removes every error set through this provider, and the name row is the
                // only control it is given.
                _errorProvider.Clear();
            }

            _okButton.Enabled = valid;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ArchiveSettings));
            flowLayoutPanel1 = new FlowLayoutPanel();
            _cancelButton = new Button();
            _okButton = new Button();
            _deleteRecordingCheckBox = new CheckBox();
            _archiveNameTextBox = new TextBox();
            _archiveNameLabel = new Label();
            _compressCheckBox = new CheckBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            _nameTooltipHelp = new ToolTip(components);
            pictureBox1 = new PictureBox();
            _validateArchive = new CheckBox();
            _doNotArchiveAudioFilesCheckBox = new CheckBox();
            _errorProvider = new ErrorProvider(components);
            _safeDeleteCheckBox = new CheckBox();
            _doNotArchiveVideoFilesCheckBox = new CheckBox();
            flowLayoutPanel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)_errorProvider).BeginInit();
            SuspendLayout();

            // flowLayoutPanel1
            flowLayoutPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            flowLayoutPanel1.Controls.Add(_cancelButton);
            flowLayoutPanel1.Controls.Add(_okButton);
            flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel1.Location = new Point(9, 202);
            flowLayoutPanel1.Margin = new Padding(0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(373, 28);
            flowLayoutPanel1.TabIndex = 5;

            // _cancelButton
            _cancelButton.AutoSize = true;
            _cancelButton.CausesValidation = false;
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Location = new Point(298, 3);
            _cancelButton.Margin = new Padding(3, 3, 0, 3);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new Size(75, 23);
            _cancelButton.TabIndex = 1;
            _cancelButton.Text = "Cancel";
            _cancelButton.UseVisualStyleBackColor = true;

            // _okButton
            _okButton.AutoSize = true;
            _okButton.DialogResult = DialogResult.OK;
            _okButton.Enabled = false;
            _okButton.Location = new Point(217, 3);
            _okButton.Name = "_okButton";
            _okButton.Size = new Size(75, 23);
            _okButton.TabIndex = 0;
            _okButton.Text = "OK";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += _okButton_Click;

            // _deleteRecordingCheckBox
            _deleteRecordingCheckBox.AutoSize = true;
            _deleteRecordingCheckBox.ImeMode = ImeMode.NoControl;
            _deleteRecordingCheckBox.Location = new Point(16, 100);
            _deleteRecordingCheckBox.Name = "_deleteRecordingCheckBox";
            _deleteRecordingCheckBox.Size = new Size(260, 17);
            _deleteRecordingCheckBox.TabIndex = 4;
            _deleteRecordingCheckBox.Text = "Delete recording from disk after archive is finished";
            _deleteRecordingCheckBox.UseVisualStyleBackColor = true;

            // _archiveNameTextBox
            _archiveNameTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _archiveNameTextBox.Location = new Point(84, 3);
            _archiveNameTextBox.Margin = new Padding(3, 3, 0, 3);
            _archiveNameTextBox.Name = "_archiveNameTextBox";
            _archiveNameTextBox.Size = new Size(256, 20);
            _archiveNameTextBox.TabIndex = 1;
            _archiveNameTextBox.TextChanged += _archiveNameTextBox_TextChanged;

            // _archiveNameLabel
            _archiveNameLabel.Anchor = AnchorStyles.Left;
            _archiveNameLabel.AutoSize = true;
            _archiveNameLabel.ImeMode = ImeMode.NoControl;
            _archiveNameLabel.Location = new Point(3, 6);
            _archiveNameLabel.Name = "_archiveNameLabel";
            _archiveNameLabel.Size = new Size(75, 13);
            _archiveNameLabel.TabIndex = 0;
            _archiveNameLabel.Text = "Archive name:";

            // _compressCheckBox
            _compressCheckBox.AutoSize = true;
            _compressCheckBox.ImeMode = ImeMode.NoControl;
            _compressCheckBox.Location = new Point(16, 54);
            _compressCheckBox.Name = "_compressCheckBox";
            _compressCheckBox.Size = new Size(198, 17);
            _compressCheckBox.TabIndex = 2;
            _compressCheckBox.Text = "Compress recording to a ZIP archive";
            _compressCheckBox.UseVisualStyleBackColor = true;

            // tableLayoutPanel1
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(_archiveNameLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(_archiveNameTextBox, 1, 0);
            tableLayoutPanel1.Location = new Point(16, 12);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(340, 26);
            tableLayoutPanel1.TabIndex = 0;

            // _nameTooltipHelp
            _nameTooltipHelp.AutoPopDelay = 32000;
            _nameTooltipHelp.InitialDelay = 500;
            _nameTooltipHelp.ReshowDelay = 100;
            _nameTooltipHelp.ShowAlways = true;

            // pictureBox1
            pictureBox1.Image = Images.Help_Blue;
            pictureBox1.Location = new Point(357, 14);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(25, 21);
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.TabIndex = 6;
            pictureBox1.TabStop = false;
            _nameTooltipHelp.SetToolTip(pictureBox1, resources.GetString("pictureBox1.ToolTip"));

            // _validateArchive
            _validateArchive.AutoSize = true;
            _validateArchive.ImeMode = ImeMode.NoControl;
            _validateArchive.Location = new Point(16, 77);
            _validateArchive.Name = "_validateArchive";
            _validateArchive.Size = new Size(121, 17);
            _validateArchive.TabIndex = 3;
            _validateArchive.Text = "Show archive report";
            _validateArchive.UseVisualStyleBackColor = true;

            // _doNotArchiveAudioFilesCheckBox
            _doNotArchiveAudioFilesCheckBox.AutoSize = true;
            _doNotArchiveAudioFilesCheckBox.ImeMode = ImeMode.NoControl;
            _doNotArchiveAudioFilesCheckBox.Location = new Point(16, 146);
            _doNotArchiveAudioFilesCheckBox.Name = "_doNotArchiveAudioFilesCheckBox";
            _doNotArchiveAudioFilesCheckBox.Size = new Size(146, 17);
            _doNotArchiveAudioFilesCheckBox.TabIndex = 7;
            _doNotArchiveAudioFilesCheckBox.Text = "Do not archive audio files";
            _doNotArchiveAudioFilesCheckBox.UseVisualStyleBackColor = true;

            // _errorProvider
            _errorProvider.ContainerControl = this;

            // _safeDeleteCheckBox
            _safeDeleteCheckBox.AutoSize = true;
            _safeDeleteCheckBox.ImeMode = ImeMode.NoControl;
            _safeDeleteCheckBox.Location = new Point(16, 123);
            _safeDeleteCheckBox.Name = "_safeDeleteCheckBox";
            _safeDeleteCheckBox.Size = new Size(203, 17);
            _safeDeleteCheckBox.TabIndex = 8;
            _safeDeleteCheckBox.Text = "Place deleted recording in recycle bin";
            _safeDeleteCheckBox.UseVisualStyleBackColor = true;

            // _doNotArchiveVideoFilesCheckBox
            _doNotArchiveVideoFilesCheckBox.AutoSize = true;
            _doNotArchiveVideoFilesCheckBox.ImeMode = ImeMode.NoControl;
            _doNotArchiveVideoFilesCheckBox.Location = new Point(16, 169);
            _doNotArchiveVideoFilesCheckBox.Name = "_doNotArchiveVideoFilesCheckBox";
            _doNotArchiveVideoFilesCheckBox.Size = new Size(146, 17);
            _doNotArchiveVideoFilesCheckBox.TabIndex = 9;
            _doNotArchiveVideoFilesCheckBox.Text = "Do not archive video files";
            _doNotArchiveVideoFilesCheckBox.UseVisualStyleBackColor = true;

            // ArchiveSettings
            AcceptButton = _okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelButton;
            ClientSize = new Size(391, 239);
            Controls.Add(_doNotArchiveVideoFilesCheckBox);
            Controls.Add(_safeDeleteCheckBox);
            Controls.Add(_doNotArchiveAudioFilesCheckBox);
            Controls.Add(_validateArchive);
            Controls.Add(pictureBox1);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(_deleteRecordingCheckBox);
            Controls.Add(_compressCheckBox);
            Controls.Add(flowLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ArchiveSettings";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Archive Settings";
            FormClosing += ArchiveSettings_FormClosing;
            Load += ArchiveSettings_Load;
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)_errorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

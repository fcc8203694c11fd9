/*
 * Shows the start-page view for a loaded recording: its details and subject picture, signal labels
 * grouped by source type, and command links that create sheets or close the recording. Initialize
 * must run first, because it stores the workspace that every other method reads. It hands the
 * workspace to the details panel, fills the signal labels and subscribes to subject-info changes,
 * which redraw the picture. Each sheet link passes a template ID to CommandListItemActionRequest,
 * which creates the sheet and adds it to the workspace; the all-signals link first tries to reuse
 * an open sheet.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Core;

namespace BraneRix.UI.StartPageSheet
{
    public class RecordingLoadedPanel : UserControl
    {
        #region Fields (15) 

        private PictureBox _picImage;
        private RecordingInfoPanel _recordingInfoPanel;
        private InfoPanel _settingsInfoPanel;
        private TableLayoutPanel aboutAudioTableLayout;
        private Label label4;
        private Label label5;
        private Label lblAboutAudio;
        private Label lblSampleRate;
        private CommandLink linkAllSignalSheet;
        private CommandLink linkBlankSheet;
        private CommandLink linkSignalSheet;
        private CommandLink linkSummarySheet;
        private TableLayoutPanel taskLinksTableLayoutPanel;
        private CommandLink closeRecordinglink;
        /// <summary>
        /// Stays null until Initialize runs, and every handler below dereferences it without a
        /// check.
        /// </summary>
        private IWorkspace _workspace = null;

        #endregion Fields 

        #region Constructors (1) 

        public RecordingLoadedPanel()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Methods (9) 

        // Public Methods (2) 

        public void SetActiveEntry(IRecordingInfo info)
        {
            _recordingInfoPanel.UpdateSelection(info);

            // A null entry clears the picture. Otherwise DrawUtilities supplies an image for the
            // subject's species and gender, and the details panel was already given the same
            // entry, null included.
            if (info != null)
                _picImage.Image = DrawUtilities.SpeciesImage(
                    info.SubjectInfo.Species,
                    info.SubjectInfo.Gender);
            else
                _picImage.Image = null;
        }

        public void Initialize(BraneRix.ComponentModel.IWorkspace workspace)
        {
            _workspace = workspace;

            _recordingInfoPanel.Workspace = workspace;

            // The handler re-reads _workspace.Recording.Info on every change, so the picture
            // follows edits to the subject; Dispose detaches it again.
            _workspace.Recording.Info.SubjectInfo.PropertyChanged += new EventHandler(SubjectInfo_PropertyChanged);

            if (_workspace.IsLoaded && _workspace.Recording != null)
            {
                // sectionC collects RinglineMic labels for label5, and sectionD collects Other
                // labels for lblAboutAudio; any other source type is left out. Example: Other "A",
                // RinglineMic "R1", Other "B" gives "R1" and "A,  B".
                StringBuilder sectionC = new StringBuilder();
                StringBuilder sectionD = new StringBuilder();

                foreach (ISignal signal in _workspace.Recording.Signals)
                {
                    if (signal.SourceType == SourceType.Other)
                    {
                        // The separator is added only when the builder already holds text, so the
                        // list never starts with a comma.
                        if (!String.IsNullOrEmpty(sectionD.ToString()))
                        {
                            sectionD.Append(",  ");
                        }

                        sectionD.Append(signal.Label);
                    }
                    else if (signal.SourceType == SourceType.RinglineMic)
                    {
                        if (!String.IsNullOrEmpty(sectionC.ToString()))
                        {
                            sectionC.Append(",  ");
                        }

                        sectionC.Append(signal.Label);
                    }
                }

                // Reached only for a loaded recording; otherwise both labels keep their designer
                // text.
                label5.Text = sectionC.ToString();
                lblAboutAudio.Text = sectionD.ToString();
            }

            // Runs after the labels are filled, so the details and picture for the current
            // recording appear at once.
            SetActiveEntry(workspace.Recording.Info);
        }

        private void SubjectInfo_PropertyChanged(object sender, EventArgs e)
        {
            SetActiveEntry(_workspace.Recording.Info);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingLoadedPanel));
            this.aboutAudioTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.lblSampleRate = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblAboutAudio = new System.Windows.Forms.Label();
            this.taskLinksTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._picImage = new System.Windows.Forms.PictureBox();
            this.closeRecordinglink = new BraneRix.UI.Forms.Controls.CommandLink();
            this.linkBlankSheet = new BraneRix.UI.Forms.Controls.CommandLink();
            this.linkSummarySheet = new BraneRix.UI.Forms.Controls.CommandLink();
            this.linkAllSignalSheet = new BraneRix.UI.Forms.Controls.CommandLink();
            this.linkSignalSheet = new BraneRix.UI.Forms.Controls.CommandLink();
            this._settingsInfoPanel = new BraneRix.UI.Forms.InfoPanel();
            this._recordingInfoPanel = new BraneRix.UI.StartPageSheet.RecordingInfoPanel();
            this.aboutAudioTableLayout.SuspendLayout();
            this.taskLinksTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picImage)).BeginInit();
            this.SuspendLayout();
            // 
            // aboutAudioTableLayout
            // 
            this.aboutAudioTableLayout.ColumnCount = 2;
            this.aboutAudioTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.aboutAudioTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.aboutAudioTableLayout.Controls.Add(this.lblSampleRate, 0, 0);
            this.aboutAudioTableLayout.Controls.Add(this.label4, 0, 1);
            this.aboutAudioTableLayout.Controls.Add(this.label5, 1, 0);
            this.aboutAudioTableLayout.Controls.Add(this.lblAboutAudio, 1, 1);
            this.aboutAudioTableLayout.Location = new System.Drawing.Point(34, 390);
            this.aboutAudioTableLayout.Name = "aboutAudioTableLayout";
            this.aboutAudioTableLayout.RowCount = 3;
            this.aboutAudioTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.aboutAudioTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.aboutAudioTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.aboutAudioTableLayout.Size = new System.Drawing.Size(479, 124);
            this.aboutAudioTableLayout.TabIndex = 5;
            // 
            // lblSampleRate
            // 
            this.lblSampleRate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSampleRate.AutoSize = true;
            this.lblSampleRate.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSampleRate.Location = new System.Drawing.Point(25, 6);
            this.lblSampleRate.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.lblSampleRate.Name = "lblSampleRate";
            this.lblSampleRate.Size = new System.Drawing.Size(52, 13);
            this.lblSampleRate.TabIndex = 0;
            this.lblSampleRate.Text = "Ringline:";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 31);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Other Signals:";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(83, 6);
            this.label5.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(393, 19);
            this.label5.TabIndex = 1;
            this.label5.Text = "16 Bit, 44100 Hz";
            // 
            // lblAboutAudio
            // 
            this.lblAboutAudio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAboutAudio.AutoSize = true;
            this.lblAboutAudio.Location = new System.Drawing.Point(83, 31);
            this.lblAboutAudio.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblAboutAudio.Name = "lblAboutAudio";
            this.lblAboutAudio.Size = new System.Drawing.Size(393, 19);
            this.lblAboutAudio.TabIndex = 1;
            this.lblAboutAudio.Text = "16 Bit, 44100 Hz";
            // 
            // taskLinksTableLayoutPanel
            // 
            this.taskLinksTableLayoutPanel.AutoSize = true;
            this.taskLinksTableLayoutPanel.ColumnCount = 1;
            this.taskLinksTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.taskLinksTableLayoutPanel.Controls.Add(this.closeRecordinglink, 0, 4);
            this.taskLinksTableLayoutPanel.Controls.Add(this.linkAllSignalSheet, 0, 0);
            this.taskLinksTableLayoutPanel.Controls.Add(this.linkSummarySheet, 0, 3);
            this.taskLinksTableLayoutPanel.Controls.Add(this.linkBlankSheet, 0, 1);
            this.taskLinksTableLayoutPanel.Controls.Add(this.linkSignalSheet, 0, 2);
            this.taskLinksTableLayoutPanel.Location = new System.Drawing.Point(550, 18);
            this.taskLinksTableLayoutPanel.Name = "taskLinksTableLayoutPanel";
            this.taskLinksTableLayoutPanel.RowCount = 5;
            this.taskLinksTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.taskLinksTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.taskLinksTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.taskLinksTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.taskLinksTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.taskLinksTableLayoutPanel.Size = new System.Drawing.Size(435, 611);
            this.taskLinksTableLayoutPanel.TabIndex = 10;
            // 
            // _picImage
            // 
            this._picImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(253)))));
            this._picImage.Location = new System.Drawing.Point(434, 50);
            this._picImage.Margin = new System.Windows.Forms.Padding(0);
            this._picImage.Name = "_picImage";
            this._picImage.Size = new System.Drawing.Size(80, 87);
            this._picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._picImage.TabIndex = 2;
            this._picImage.TabStop = false;
            // 
            // closeRecordinglink
            // 
            this.closeRecordinglink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.closeRecordinglink.AutoSize = true;
            this.closeRecordinglink.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.closeRecordinglink.BackColor = System.Drawing.Color.Transparent;
            this.closeRecordinglink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeRecordinglink.Description = "Close current open recording";
            this.closeRecordinglink.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.closeRecordinglink.Image = ImageResources.GetBitmap4();
            this.closeRecordinglink.IsDefault = false;
            this.closeRecordinglink.Location = new System.Drawing.Point(0, 434);
            this.closeRecordinglink.Margin = new System.Windows.Forms.Padding(0);
            this.closeRecordinglink.Name = "closeRecordinglink";
            this.closeRecordinglink.ShowStatus = false;
            this.closeRecordinglink.Size = new System.Drawing.Size(435, 115);
            this.closeRecordinglink.StatusLabel = "";
            this.closeRecordinglink.TabIndex = 10;
            this.closeRecordinglink.Text = "Close The Recording";
            this.closeRecordinglink.Click += new System.EventHandler(this.closeRecordinglink_Click);
            // 
            // linkBlankSheet
            // 
            this.linkBlankSheet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkBlankSheet.AutoSize = true;
            this.linkBlankSheet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.linkBlankSheet.BackColor = System.Drawing.Color.Transparent;
            this.linkBlankSheet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkBlankSheet.Description = "Create a blank custom sheet.";
            this.linkBlankSheet.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.linkBlankSheet.Image = ImageResources.GetBitmap6();
            this.linkBlankSheet.IsDefault = false;
            this.linkBlankSheet.Location = new System.Drawing.Point(0, 102);
            this.linkBlankSheet.Margin = new System.Windows.Forms.Padding(0);
            this.linkBlankSheet.Name = "linkBlankSheet";
            this.linkBlankSheet.ShowStatus = false;
            this.linkBlankSheet.Size = new System.Drawing.Size(435, 89);
            this.linkBlankSheet.StatusLabel = "";
            this.linkBlankSheet.TabIndex = 7;
            this.linkBlankSheet.Text = "Create\r\nBlank Sheet";
            this.linkBlankSheet.Click += new System.EventHandler(this.linkBlankSheet_Click);
            // 
            // linkSummarySheet
            // 
            this.linkSummarySheet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkSummarySheet.AutoSize = true;
            this.linkSummarySheet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.linkSummarySheet.BackColor = System.Drawing.Color.Transparent;
            this.linkSummarySheet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkSummarySheet.Description = "Create a marker list for easier signal, marker catalog, browsing and filtering.";
            this.linkSummarySheet.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.linkSummarySheet.Image = ImageResources.GetBitmap9();
            this.linkSummarySheet.IsDefault = false;
            this.linkSummarySheet.Location = new System.Drawing.Point(0, 306);
            this.linkSummarySheet.Margin = new System.Windows.Forms.Padding(0);
            this.linkSummarySheet.Name = "linkSummarySheet";
            this.linkSummarySheet.ShowStatus = false;
            this.linkSummarySheet.Size = new System.Drawing.Size(435, 128);
            this.linkSummarySheet.StatusLabel = "";
            this.linkSummarySheet.TabIndex = 9;
            this.linkSummarySheet.Text = "Create\r\nSummary Sheet";
            this.linkSummarySheet.Click += new System.EventHandler(this.linkSummarySheet_Click);
            // 
            // linkAllSignalSheet
            // 
            this.linkAllSignalSheet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkAllSignalSheet.AutoSize = true;
            this.linkAllSignalSheet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.linkAllSignalSheet.BackColor = System.Drawing.Color.Transparent;
            this.linkAllSignalSheet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkAllSignalSheet.Description = "Create a blank custom sheet that contains all signals.";
            this.linkAllSignalSheet.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.linkAllSignalSheet.Image = ImageResources.GetBitmap1();
            this.linkAllSignalSheet.IsDefault = false;
            this.linkAllSignalSheet.Location = new System.Drawing.Point(0, 0);
            this.linkAllSignalSheet.Margin = new System.Windows.Forms.Padding(0);
            this.linkAllSignalSheet.Name = "linkAllSignalSheet";
            this.linkAllSignalSheet.ShowStatus = false;
            this.linkAllSignalSheet.Size = new System.Drawing.Size(435, 102);
            this.linkAllSignalSheet.StatusLabel = "";
            this.linkAllSignalSheet.TabIndex = 6;
            this.linkAllSignalSheet.Text = "Create\r\nAll Signal Sheet";
            this.linkAllSignalSheet.Click += new System.EventHandler(this.linkAllSignalSheet_Click);
            // 
            // linkSignalSheet
            // 
            this.linkSignalSheet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkSignalSheet.AutoSize = true;
            this.linkSignalSheet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.linkSignalSheet.BackColor = System.Drawing.Color.Transparent;
            this.linkSignalSheet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkSignalSheet.Description = "Create a blank sheet with grid for discrete signal entry";
            this.linkSignalSheet.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.linkSignalSheet.Image = ImageResources.GetBitmap17();
            this.linkSignalSheet.IsDefault = false;
            this.linkSignalSheet.Location = new System.Drawing.Point(0, 191);
            this.linkSignalSheet.Margin = new System.Windows.Forms.Padding(0);
            this.linkSignalSheet.Name = "linkSignalSheet";
            this.linkSignalSheet.ShowStatus = false;
            this.linkSignalSheet.Size = new System.Drawing.Size(435, 115);
            this.linkSignalSheet.StatusLabel = "";
            this.linkSignalSheet.TabIndex = 8;
            this.linkSignalSheet.Text = "Create\r\nSignal Sheet";
            this.linkSignalSheet.Click += new System.EventHandler(this.linkSignalSheet_Click);
            // 
            // _settingsInfoPanel
            // 
            this._settingsInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this._settingsInfoPanel.Location = new System.Drawing.Point(22, 357);
            this._settingsInfoPanel.Name = "_settingsInfoPanel";
            this._settingsInfoPanel.Size = new System.Drawing.Size(501, 210);
            this._settingsInfoPanel.TabIndex = 4;
            this._settingsInfoPanel.Title = "Audio Settings";
            // 
            // _recordingInfoPanel
            // 
            this._recordingInfoPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(253)))));
            this._recordingInfoPanel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._recordingInfoPanel.Location = new System.Drawing.Point(22, 18);
            this._recordingInfoPanel.Margin = new System.Windows.Forms.Padding(5);
            this._recordingInfoPanel.Name = "_recordingInfoPanel";
            this._recordingInfoPanel.Size = new System.Drawing.Size(501, 331);
            this._recordingInfoPanel.TabIndex = 1;
            this._recordingInfoPanel.Title = "Recording Details";
            this._recordingInfoPanel.Workspace = null;
            this._recordingInfoPanel.SizeChanged += new System.EventHandler(this._recordingInfoPanel_SizeChanged);
            // 
            // RecordingLoadedPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._picImage);
            this.Controls.Add(this.aboutAudioTableLayout);
            this.Controls.Add(this.taskLinksTableLayoutPanel);
            this.Controls.Add(this._settingsInfoPanel);
            this.Controls.Add(this._recordingInfoPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "RecordingLoadedPanel";
            this.Size = new System.Drawing.Size(1102, 632);
            this.Load += new System.EventHandler(this.RecordingLoadedPanel_Load);
            this.SizeChanged += new System.EventHandler(this.RecordingLoadedPanel_SizeChanged);
            this.aboutAudioTableLayout.ResumeLayout(false);
            this.aboutAudioTableLayout.PerformLayout();
            this.taskLinksTableLayoutPanel.ResumeLayout(false);
            this.taskLinksTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        // Protected Methods (1) 

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The handler is removed only while the workspace still reports itself loaded.
            if (_workspace != null && _workspace.IsLoaded)
                _workspace.Recording.Info.SubjectInfo.PropertyChanged -= new EventHandler(SubjectInfo_PropertyChanged);
        }

        // Private Methods (4) 

        private void _recordingInfoPanel_SizeChanged(object sender, EventArgs e)
        {
            UpdateInfoLayout();
        }

        private void UpdateInfoLayout()
        {
        }

        private void RecordingLoadedPanel_Load(object sender, EventArgs e)
        {
        }

        private void RecordingLoadedPanel_SizeChanged(object sender, EventArgs e)
        {
            UpdateInfoLayout();
        }

        #endregion Methods 

        /// <summary>
        /// Shared by all sheet links. It returns quietly when the ID finds no template or the
        /// template creates no sheet. Otherwise it names the sheet after the template, records that
        /// template on it and adds it to the workspace with true as the second argument.
        /// </summary>
        private void CommandListItemActionRequest(Guid templateID)
        {
            ISheetTemplate template = _workspace.Application.Templates.FindTemplate(templateID);

            if (template == null)
                return;

            ISheet sheet = template.CreateSheet(_workspace);

            if (sheet != null)
            {
                sheet.Name = template.Name;
                sheet.CreateTemplate = template;
                _workspace.Sheets.Add(sheet, true);
            }
        }

        private void linkAllSignalSheet_Click(object sender, EventArgs e)
        {
          
            ISignalSheet signalSheet = null;
            
            // see if we already have a generic "All Signal" sheet open.
            foreach (ISheet sheet in this._workspace.Sheets)
            {
                // The first signal sheet whose IsOverviewSheet is false is made active and reused;
                // a new sheet is built from the all-signals template only when none is found.
                if (sheet is ISignalSheet)
                {
                    ISignalSheet currentSheet = sheet as ISignalSheet;
                    if (!(currentSheet.IsOverviewSheet))
                    {
                        signalSheet = currentSheet;
                        break;
                    }
                }
            }

            if (signalSheet != null)
            {
                // make the sheet we found active
                this._workspace.ActiveSheet = signalSheet;
                return;
            }

            this.CommandListItemActionRequest(BraneRix.ComponentModel.Constants.Sheets.AllSignalsTemplateID);
        }

        private void linkBlankSheet_Click(object sender, EventArgs e)
        {
            this.CommandListItemActionRequest(BraneRix.ComponentModel.Constants.Sheets.BlankTemplateID);
        }

        private void linkSignalSheet_Click(object sender, EventArgs e)
        {
            this.CommandListItemActionRequest(BraneRix.ComponentModel.Constants.Sheets.BlankSignalGridID);
        }

        private void linkSummarySheet_Click(object sender, EventArgs e)
        {
            this.CommandListItemActionRequest(BraneRix.ComponentModel.Constants.Sheets.BlankMarkerGridID);
        }

        private void closeRecordinglink_Click(object sender, EventArgs e)
        {
            // The result of the service lookup is cast and called without a null check, so
            // IAppService must be registered on the workspace.
            IAppService appService = (IAppService)_workspace.GetService(typeof(IAppService));
            appService.CloseRecordingAndCreateNew();
        }
    }
}

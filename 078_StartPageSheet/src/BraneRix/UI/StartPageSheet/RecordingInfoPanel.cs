/*
 * Shows the details of one recording in a two-column table, with captions on the left and values
 * on the right, plus links to the folder, the tags and an advanced properties dialog. There are
 * two input paths. UpdateSelection with a RecordingEntry fills the table once from an index entry.
 * UpdateSelection with an IRecordingInfo subscribes to that object's InfoChanged event and renders
 * through UpdateData, which runs again on every change. Both paths blank every value field first,
 * so a field the new source lacks shows empty instead of keeping an old value. The tags and
 * advanced-properties links use Workspace, so it must be assigned before either link is clicked.
 */
namespace BraneRix.UI.StartPageSheet
{
    using BraneRix.ComponentModel;
    using BraneRix.UI.Forms;
    using BraneRix.UI.Forms.Controls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Holds at most one InfoChanged subscription at a time, tracked in recordingInfo.
    /// </summary>
    public class RecordingInfoPanel : InfoPanel
    {
        /// <summary>
        /// Backing delegate for LoadRecording, updated lock-free by the event accessors below.
        /// </summary>
        private EventHandler<LoadRecordingArgs> loadRecording;
        private Label recordingDateLabel;
        private Label durationLabel;
        private Label locationLabel;
        private Label fileFormatLabel;
        private Label speciesLabel;
        private Label subjectIdValueLabel;
        private Label speciesValueLabel;
        private Label recordingDateValueLabel;
        private Label durationValueLabel;
        private Label animalIdLabel;
        private string currentPath;
        private Label notesLabel;
        private RichTextBox notesText;
        private LinkLabel locationLink;
        private RecordingEntry currentEntry;
        private Label formatLabel;
        private Label formatValueLabel;
        private LinkLabel tagsLink;
        private LinkLabel advancedPropertiesLink;
        /// <summary>
        /// The object whose InfoChanged event currently calls OnEntryUpdated. It must be
        /// unsubscribed before it is replaced or the panel is disposed, or later changes would keep
        /// redrawing this panel.
        /// </summary>
        private IRecordingInfo recordingInfo;
        private TableLayoutPanel tableLayoutPanel;
        private Label subjectLabel;
        private Label subjectValueLabel;
        private Label experimentLabel;
        private Label experimentValueLabel;
        private IWorkspace workspace;

        public RecordingInfoPanel()
        {
            this.InitializeComponent();
            // Set after InitializeComponent so these values override what the resources applied
            // there.
            this.notesText.BackColor = Color.White;
            this.notesText.ScrollBars = RichTextBoxScrollBars.None;
            this.DoubleBuffered = true;
        }

        public event EventHandler<LoadRecordingArgs> LoadRecording
        {
            add
            {
                EventHandler<LoadRecordingArgs> handler2;
                // Lock-free add: take a snapshot, combine, then publish with CompareExchange. If
                // another thread changed the field in the meantime, the returned value differs
                // from the snapshot and the loop retries with the newer list.
                EventHandler<LoadRecordingArgs> loadRecording = this.loadRecording;
                do
                {
                    handler2 = loadRecording;
                    EventHandler<LoadRecordingArgs> handler3 = (EventHandler<LoadRecordingArgs>) System.Delegate.Combine(handler2, value);
                    loadRecording = Interlocked.CompareExchange<EventHandler<LoadRecordingArgs>>(ref this.loadRecording, handler3, handler2);
                }
                while (loadRecording != handler2);
            }
            remove
            {
                EventHandler<LoadRecordingArgs> handler2;
                // Same compare-and-swap retry as the add accessor, using Delegate.Remove instead
                // of Combine.
                EventHandler<LoadRecordingArgs> loadRecording = this.loadRecording;
                do
                {
                    handler2 = loadRecording;
                    EventHandler<LoadRecordingArgs> handler3 = (EventHandler<LoadRecordingArgs>) System.Delegate.Remove(handler2, value);
                    loadRecording = Interlocked.CompareExchange<EventHandler<LoadRecordingArgs>>(ref this.loadRecording, handler3, handler2);
                }
                while (loadRecording != handler2);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches from the recording info before base disposal, so no InfoChanged event
            // reaches a disposed panel.
            if (this.recordingInfo != null)
            {
                this.recordingInfo.InfoChanged -= new EventHandler<RecordingInfoChangedEventArgs>(this.OnEntryUpdated);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows an index entry. Any live IRecordingInfo subscription is dropped first, so a later
        /// InfoChanged cannot overwrite this entry's display. A null entry leaves every field
        /// blank, but currentPath keeps its previous value. Notes are never filled on this path.
        /// </summary>
        public void UpdateSelection(RecordingEntry entry)
        {
            this.recordingDateValueLabel.Text = string.Empty;
            this.subjectIdValueLabel.Text = string.Empty;
            this.subjectValueLabel.Text = string.Empty;
            this.experimentValueLabel.Text = string.Empty;
            this.speciesValueLabel.Text = string.Empty;
            this.durationValueLabel.Text = string.Empty;
            this.formatValueLabel.Text = string.Empty;
            this.locationLink.Text = string.Empty;
            this.SetTags(string.Empty);
            this.notesText.Text = string.Empty;
            if (this.recordingInfo != null)
            {
                this.recordingInfo.InfoChanged -= new EventHandler<RecordingInfoChangedEventArgs>(this.OnEntryUpdated);
                this.recordingInfo = null;
            }
            this.currentEntry = entry;
            if (this.currentEntry != null)
            {
                this.currentPath = entry.Path;
                this.locationLink.Text = entry.Path;
                this.recordingDateValueLabel.Text = entry.RecordingDate.ToString();
                if (!string.IsNullOrEmpty(entry.Tags))
                {
                    this.SetTags(entry.Tags);
                }
                if (!string.IsNullOrEmpty(entry.SubjectID))
                {
                    this.subjectIdValueLabel.Text = entry.SubjectID;
                    if (this.subjectIdValueLabel.Text == null)
                    {
                        this.subjectIdValueLabel.Text = string.Empty;
                    }
                    // TrimStart with an empty character array removes leading white space, so "
                    // A12" is shown as "A12".
                    this.subjectIdValueLabel.Text = this.subjectIdValueLabel.Text.TrimStart(new char[0]);
                }
                if (!string.IsNullOrEmpty(entry.Experiment))
                {
                    this.experimentValueLabel.Text = entry.Experiment;
                }
                if (!string.IsNullOrEmpty(entry.Subject))
                {
                    this.subjectValueLabel.Text = entry.Subject.TrimStart(new char[0]) ?? string.Empty;
                }
                this.speciesValueLabel.Text = entry.Species.ToString();
                TimeSpan? recordingDuration = entry.RecordingDuration;
                if (recordingDuration.HasValue)
                {
                    // Without a duration the label keeps the blank set at the top of the method.
                    this.durationValueLabel.Text = Utilities.TimespanToFormatText(entry.RecordingDuration.Value, true);
                }
                this.formatValueLabel.Text = entry.FileFormat;
            }
            // Resets the tags link border on every selection, whether or not tags were set.
            this.tagsLink.BorderStyle = BorderStyle.None;
        }

        private void SetTags(string tags)
        {
            this.tagsLink.Text = tags;
        }

        /// <summary>
        /// Renders every field from an IRecordingInfo. Location, SubjectInfo and SubjectInfo.Notes
        /// are read without null checks, so the caller must supply a fully populated object.
        /// </summary>
        public void UpdateData(IRecordingInfo entry)
        {
            this.recordingDateValueLabel.Text = string.Empty;
            this.subjectIdValueLabel.Text = string.Empty;
            this.experimentValueLabel.Text = string.Empty;
            this.subjectValueLabel.Text = string.Empty;
            this.speciesValueLabel.Text = string.Empty;
            this.durationValueLabel.Text = string.Empty;
            this.formatValueLabel.Text = string.Empty;
            this.locationLink.Text = string.Empty;
            this.SetTags(string.Empty);
            this.notesText.Text = string.Empty;
            this.currentPath = entry.Location.Directory;
            this.locationLink.Text = entry.Location.Directory;
            this.recordingDateValueLabel.Text = entry.RecordingStart.ToString();
            // Notes starting with the RTF header go through the Rtf setter, which parses them as
            // rich text; for example "{\rtf1\ansi Hi}" shows as "Hi". Any other notes are shown as
            // plain text.
            if (entry.SubjectInfo.Notes.StartsWith(@"{\rtf1"))
            {
                this.notesText.Rtf = entry.SubjectInfo.Notes;
            }
            else
            {
                this.notesText.Text = entry.SubjectInfo.Notes;
            }
            if (!string.IsNullOrEmpty(entry.RecordingTags))
            {
                this.SetTags(entry.RecordingTags);
            }
            if (!string.IsNullOrEmpty(entry.SubjectInfo.ID))
            {
                this.subjectIdValueLabel.Text = entry.SubjectInfo.ID.TrimStart(new char[0]);
            }
            if (!string.IsNullOrEmpty(entry.SubjectInfo.Experiment))
            {
                this.experimentValueLabel.Text = entry.SubjectInfo.Experiment;
            }
            if (string.IsNullOrEmpty(entry.SubjectInfo.Experiment))
            {
                this.experimentValueLabel.Text = entry.SubjectInfo.Experiment;
            }
            if (!string.IsNullOrEmpty(entry.SubjectInfo.FirstName))
            {
                this.subjectValueLabel.Text = entry.SubjectInfo.FirstName.TrimStart(new char[0]);
            }
            this.speciesValueLabel.Text = entry.SubjectInfo.Species.ToString();
            TimeSpan? duration = entry.RecordingDuration;
            if (duration.HasValue)
            {
                this.durationValueLabel.Text = Utilities.TimespanToFormatText(entry.RecordingDuration.Value, true);
            }
            this.formatValueLabel.Text = entry.Type;
        }

        /// <summary>
        /// The subscription is swapped only when a different object arrives, so calling again with
        /// the same object adds no duplicate handler. The display is refreshed in either case. The
        /// entry must not be null, since it is subscribed to immediately.
        /// </summary>
        public void UpdateSelection(IRecordingInfo entry)
        {
            if (this.recordingInfo != entry)
            {
                if (this.recordingInfo != null)
                {
                    this.recordingInfo.InfoChanged -= new EventHandler<RecordingInfoChangedEventArgs>(this.OnEntryUpdated);
                }
                this.recordingInfo = entry;
                this.recordingInfo.InfoChanged += new EventHandler<RecordingInfoChangedEventArgs>(this.OnEntryUpdated);
            }
            this.UpdateData(this.recordingInfo);
        }

        /// <summary>
        /// Rerenders the whole panel from the tracked object on each InfoChanged, rather than
        /// applying only the changed field.
        /// </summary>
        private void OnEntryUpdated(object sender, EventArgs e)
        {
            this.UpdateData(this.recordingInfo);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Column 0 of the table holds captions and column 1 holds values, in rows 0 to 9: subject,
        /// ID, experiment, duration, species, date, format, location, tags and notes. Layout is
        /// suspended while controls are added, so the table is arranged once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RecordingInfoPanel));
            this.recordingDateLabel = new Label();
            this.durationLabel = new Label();
            this.locationLabel = new Label();
            this.fileFormatLabel = new Label();
            this.speciesLabel = new Label();
            this.animalIdLabel = new Label();
            this.subjectIdValueLabel = new Label();
            this.speciesValueLabel = new Label();
            this.recordingDateValueLabel = new Label();
            this.durationValueLabel = new Label();
            this.notesLabel = new Label();
            this.notesText = new RichTextBox();
            this.locationLink = new LinkLabel();
            this.formatLabel = new Label();
            this.formatValueLabel = new Label();
            this.tagsLink = new LinkLabel();
            this.advancedPropertiesLink = new LinkLabel();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.subjectLabel = new Label();
            this.subjectValueLabel = new Label();
            this.experimentLabel = new Label();
            this.experimentValueLabel = new Label();
            this.tableLayoutPanel.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.recordingDateLabel, "recordingDateLabel");
            this.recordingDateLabel.AutoEllipsis = true;
            this.recordingDateLabel.BackColor = Color.Transparent;
            this.recordingDateLabel.Name = "recordingDateLabel";
            resources.ApplyResources(this.durationLabel, "durationLabel");
            this.durationLabel.AutoEllipsis = true;
            this.durationLabel.BackColor = Color.Transparent;
            this.durationLabel.Name = "durationLabel";
            resources.ApplyResources(this.locationLabel, "locationLabel");
            this.locationLabel.BackColor = Color.Transparent;
            this.locationLabel.Name = "locationLabel";
            resources.ApplyResources(this.fileFormatLabel, "fileFormatLabel");
            this.fileFormatLabel.AutoEllipsis = true;
            this.fileFormatLabel.BackColor = Color.Transparent;
            this.fileFormatLabel.Name = "fileFormatLabel";
            resources.ApplyResources(this.speciesLabel, "speciesLabel");
            this.speciesLabel.AutoEllipsis = true;
            this.speciesLabel.BackColor = Color.Transparent;
            this.speciesLabel.Name = "speciesLabel";
            resources.ApplyResources(this.animalIdLabel, "animalIdLabel");
            this.animalIdLabel.AutoEllipsis = true;
            this.animalIdLabel.BackColor = Color.Transparent;
            this.animalIdLabel.Name = "animalIdLabel";
            resources.ApplyResources(this.subjectIdValueLabel, "label13");
            this.subjectIdValueLabel.AutoEllipsis = true;
            this.subjectIdValueLabel.BackColor = Color.Transparent;
            this.subjectIdValueLabel.Name = "label13";
            resources.ApplyResources(this.speciesValueLabel, "label14");
            this.speciesValueLabel.AutoEllipsis = true;
            this.speciesValueLabel.BackColor = Color.Transparent;
            this.speciesValueLabel.Name = "label14";
            resources.ApplyResources(this.recordingDateValueLabel, "label15");
            this.recordingDateValueLabel.AutoEllipsis = true;
            this.recordingDateValueLabel.BackColor = Color.Transparent;
            this.recordingDateValueLabel.Name = "label15";
            resources.ApplyResources(this.durationValueLabel, "label16");
            this.durationValueLabel.AutoEllipsis = true;
            this.durationValueLabel.BackColor = Color.Transparent;
            this.durationValueLabel.Name = "label16";
            resources.ApplyResources(this.notesLabel, "notesLabel");
            this.notesLabel.BackColor = Color.Transparent;
            this.notesLabel.Name = "notesLabel";
            resources.ApplyResources(this.notesText, "notesText");
            this.notesText.BorderStyle = BorderStyle.None;
            this.notesText.Name = "notesText";
            this.notesText.ReadOnly = true;
            resources.ApplyResources(this.locationLink, "locationLink");
            this.locationLink.AutoEllipsis = true;
            this.locationLink.BackColor = Color.Transparent;
            this.locationLink.LinkBehavior = LinkBehavior.HoverUnderline;
            this.locationLink.Name = "locationLink";
            this.locationLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.locationLink_LinkClicked);
            resources.ApplyResources(this.formatLabel, "formatLabel");
            this.formatLabel.AutoEllipsis = true;
            this.formatLabel.BackColor = Color.Transparent;
            this.formatLabel.Name = "formatLabel";
            resources.ApplyResources(this.formatValueLabel, "label21");
            this.formatValueLabel.AutoEllipsis = true;
            this.formatValueLabel.BackColor = Color.Transparent;
            this.formatValueLabel.Name = "label21";
            resources.ApplyResources(this.tagsLink, "tagsLink");
            this.tagsLink.AutoEllipsis = true;
            this.tagsLink.BackColor = Color.Transparent;
            this.tagsLink.LinkBehavior = LinkBehavior.HoverUnderline;
            this.tagsLink.Name = "tagsLink";
            this.tagsLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkTags_LinkClicked);
            resources.ApplyResources(this.advancedPropertiesLink, "advancedProperties");
            this.advancedPropertiesLink.Name = "advancedProperties";
            this.advancedPropertiesLink.TabStop = true;
            this.advancedPropertiesLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.advancedProperties_LinkClicked);
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel1");
            this.tableLayoutPanel.Controls.Add(this.durationLabel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.animalIdLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.notesText, 1, 9);
            this.tableLayoutPanel.Controls.Add(this.tagsLink, 1, 8);
            this.tableLayoutPanel.Controls.Add(this.notesLabel, 0, 9);
            this.tableLayoutPanel.Controls.Add(this.formatValueLabel, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.locationLink, 1, 7);
            this.tableLayoutPanel.Controls.Add(this.fileFormatLabel, 0, 8);
            this.tableLayoutPanel.Controls.Add(this.formatLabel, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.subjectIdValueLabel, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.locationLabel, 0, 7);
            this.tableLayoutPanel.Controls.Add(this.speciesValueLabel, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.speciesLabel, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.recordingDateValueLabel, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.recordingDateLabel, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.durationValueLabel, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.subjectLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.subjectValueLabel, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.experimentLabel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.experimentValueLabel, 1, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel1";
            resources.ApplyResources(this.subjectLabel, "label1");
            this.subjectLabel.AutoEllipsis = true;
            this.subjectLabel.BackColor = Color.Transparent;
            this.subjectLabel.Name = "label1";
            resources.ApplyResources(this.subjectValueLabel, "label2");
            this.subjectValueLabel.AutoEllipsis = true;
            this.subjectValueLabel.BackColor = Color.Transparent;
            this.subjectValueLabel.Name = "label2";
            resources.ApplyResources(this.experimentLabel, "label6");
            this.experimentLabel.AutoEllipsis = true;
            this.experimentLabel.BackColor = Color.Transparent;
            this.experimentLabel.Name = "label6";
            resources.ApplyResources(this.experimentValueLabel, "label8");
            this.experimentValueLabel.AutoEllipsis = true;
            this.experimentValueLabel.BackColor = Color.Transparent;
            this.experimentValueLabel.Name = "label8";
            resources.ApplyResources(this, "$this");
            this.BackColor = Color.White;
            base.Controls.Add(this.tableLayoutPanel);
            base.Controls.Add(this.advancedPropertiesLink);
            base.Name = "RecordingInfoPanel";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void locationLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the folder named by the link text. Any exception is caught, so a missing or
            // invalid path does nothing instead of ending the UI event.
            try
            {
                Utilities.BrowseToFolder(this.locationLink.Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Edits the tags of the workspace's current recording, which is read from Workspace and
        /// not from the entry shown in this panel. On OK the recording is re-indexed, so the
        /// indexer's UsedTags include the new keywords. The dialog is disposed whether or not
        /// editing succeeds.
        /// </summary>
        private void lnkTags_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditTagsDialog dialog = new EditTagsDialog();
            try
            {
                dialog.Keywords = this.workspace.Recording.Info.RecordingTags;
                IRecordingIndexer recordingIndexer = this.workspace.Application.RecordingIndexer;
                dialog.AvailableKeywords = recordingIndexer.UsedTags;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.workspace.Recording.Info.RecordingTags = dialog.Keywords;
                    recordingIndexer.Index(this.workspace.Recording.Info, null);
                }
            }
            finally
            {
                dialog.Dispose();
            }
        }

        /// <summary>
        /// Must be set before the tags or advanced-properties links are used, since both handlers
        /// dereference it.
        /// </summary>
        public IWorkspace Workspace
        {
            get
            {
                return this.workspace;
            }
            set
            {
                this.workspace = value;
            }
        }

        private void advancedProperties_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the recording properties dialog through the workspace's dialog service.
            this.workspace.Dialogs.Show(DialogID.RecordingProperties);
        }
    }
}

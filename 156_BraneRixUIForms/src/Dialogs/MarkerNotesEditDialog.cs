/*
 * Edits the "notes" property of one marker in a small tool window. On load the dialog fills its
 * text box from the marker and takes its caption from the label of the marker's event type. Two
 * drop-down menus append subject or recording details, or the marker's start time, to the text. OK
 * copies the marker, puts the text on the copy as "notes" and passes old and new to
 * ScoreActionWrapper.Modify, after which the dialog holds the copy. If the marker or the workspace
 * is null, the dialog cancels itself on load.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using Lorvitor.DataManagement;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Dialogs {
    public class MarkerNotesEditDialog : Form {

        /// <summary>
        /// The marker being edited; after OK it is replaced by its modified copy, so a second save
        /// starts from the saved state.
        /// </summary>
        Marker _marker;
        /// <summary>
        /// Supplies the recording details and event types, and is passed to
        /// ScoreActionWrapper.Modify.
        /// </summary>
        IWorkspace _workspace;

        #region ctor
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TextBox _notesTextBox;
        private Button _cancelButton;
        private Button _okButton;
        /// <summary>
        /// Only stores the references; null checks wait until Load, so a null argument makes the
        /// dialog cancel itself when shown.
        /// </summary>
        public MarkerNotesEditDialog(IWorkspace workspace, Marker marker) {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();
            _marker = marker;
            _workspace = workspace;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Reads and writes the text box directly; a value set before showing is overwritten on
        /// Load whenever marker and workspace are both present.
        /// </summary>
        public string Notes {
            get {
                return _notesTextBox.Text;
            }
            set {
                _notesTextBox.Text = value;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Without both a marker and a workspace there is nothing to edit, so the dialog cancels
        /// and closes itself. Otherwise the existing notes are prefilled and selected, so
        /// typing replaces them.
        /// </summary>
        private void MarkerNotesEditDialog_Load(object sender, EventArgs e) {
            if (_marker != null && _workspace != null) {
                // A missing notes property yields null through ?., which leaves the box empty.
                Notes = _marker.Properties["notes"]?.Value;
                _notesTextBox.SelectAll();
                // The window title follows the event type's label only when that label is
                // non-empty; otherwise the designer caption stays.
                IEventType et = _workspace.Application.Events.Types[_marker.Key.Type];
                if (!String.IsNullOrEmpty(et.Properties.Label)) {
                    Text = et.Properties.Label;
                }
            }
            else {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }
        #endregion

        /// <summary>
        /// The button's DialogResult is OK, so a modal dialog closes after this handler even when
        /// it returns early without saving.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e) {
            if (_marker == null) {
                return;
            }

            if (_workspace.Recording == null) {
                return;
            }

            // The edit is made on a copy so that the old and new markers can both be handed to
            // Modify as a replacement.
            Marker newMarker = _marker.Copy();
            newMarker.Properties.Add("notes", Notes);

            ScoreActionWrapper.Modify(_workspace, _marker, newMarker);

            _marker = newMarker;
        }

        /// <summary>
        /// Each insert handler appends to the end of the text, not at the caret, and does nothing
        /// when no recording is loaded.
        /// </summary>
        private void subjectNameToolStripMenuItem_Click(object sender, EventArgs e) {
            if (_workspace.Recording != null) {
                _notesTextBox.AppendText(_workspace.Recording.Info.SubjectInfo.FullName);
            }
        }

        private void iDToolStripMenuItem_Click(object sender, EventArgs e) {
            if (_workspace.Recording != null) {
                _notesTextBox.AppendText(_workspace.Recording.Info.SubjectInfo.ID);
            }
        }

        private void dateOfBirthToolStripMenuItem_Click(object sender, EventArgs e) {
            if (_workspace.Recording != null) {
                // A subject without a date of birth inserts nothing; ToShortDateString uses the
                // current culture's short date format.
                if (_workspace.Recording.Info.SubjectInfo.DateOfBirth != null) {
                    _notesTextBox.AppendText(_workspace.Recording.Info.SubjectInfo.DateOfBirth.Value.ToShortDateString());
                }
            }
        }

        private void startTimeToolStripMenuItem_Click(object sender, EventArgs e) {
            if (_workspace.Recording != null) {
                _notesTextBox.AppendText(_workspace.Recording.StartTime.ToString());
            }
        }

        private void durationToolStripMenuItem_Click(object sender, EventArgs e) {
            if (_workspace.Recording != null) {
                _notesTextBox.AppendText(TimeSpanUtils.TimeSpanToText(_workspace.Recording.Duration));
            }
        }

        private void currentTimeToolStripMenuItem_Click(object sender, EventArgs e) {
            if (_marker != null) {
                // Inserts the marker's own start time, not a playback position.
                _notesTextBox.AppendText(_marker.Period.From.ToString());
            }
        }

        #region Boilerplate
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerNotesEditDialog));
            this._notesTextBox = new System.Windows.Forms.TextBox();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.subjectNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dateOfBirthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.startTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.durationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currentTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _notesTextBox
            // 
            resources.ApplyResources(this._notesTextBox, "_notesTextBox");
            this._notesTextBox.Name = "_notesTextBox";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton2});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.subjectNameToolStripMenuItem,
            this.iDToolStripMenuItem,
            this.dateOfBirthToolStripMenuItem});
            resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // subjectNameToolStripMenuItem
            // 
            this.subjectNameToolStripMenuItem.Name = "subjectNameToolStripMenuItem";
            resources.ApplyResources(this.subjectNameToolStripMenuItem, "subjectNameToolStripMenuItem");
            this.subjectNameToolStripMenuItem.Click += new System.EventHandler(this.subjectNameToolStripMenuItem_Click);
            // 
            // iDToolStripMenuItem
            // 
            this.iDToolStripMenuItem.Name = "iDToolStripMenuItem";
            resources.ApplyResources(this.iDToolStripMenuItem, "iDToolStripMenuItem");
            this.iDToolStripMenuItem.Click += new System.EventHandler(this.iDToolStripMenuItem_Click);
            // 
            // dateOfBirthToolStripMenuItem
            // 
            this.dateOfBirthToolStripMenuItem.Name = "dateOfBirthToolStripMenuItem";
            resources.ApplyResources(this.dateOfBirthToolStripMenuItem, "dateOfBirthToolStripMenuItem");
            this.dateOfBirthToolStripMenuItem.Click += new System.EventHandler(this.dateOfBirthToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startTimeToolStripMenuItem,
            this.durationToolStripMenuItem,
            this.currentTimeToolStripMenuItem});
            resources.ApplyResources(this.toolStripDropDownButton2, "toolStripDropDownButton2");
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            // 
            // startTimeToolStripMenuItem
            // 
            this.startTimeToolStripMenuItem.Name = "startTimeToolStripMenuItem";
            resources.ApplyResources(this.startTimeToolStripMenuItem, "startTimeToolStripMenuItem");
            this.startTimeToolStripMenuItem.Click += new System.EventHandler(this.startTimeToolStripMenuItem_Click);
            // 
            // durationToolStripMenuItem
            // 
            this.durationToolStripMenuItem.Name = "durationToolStripMenuItem";
            resources.ApplyResources(this.durationToolStripMenuItem, "durationToolStripMenuItem");
            this.durationToolStripMenuItem.Click += new System.EventHandler(this.durationToolStripMenuItem_Click);
            // 
            // currentTimeToolStripMenuItem
            // 
            this.currentTimeToolStripMenuItem.Name = "currentTimeToolStripMenuItem";
            resources.ApplyResources(this.currentTimeToolStripMenuItem, "currentTimeToolStripMenuItem");
            this.currentTimeToolStripMenuItem.Click += new System.EventHandler(this.currentTimeToolStripMenuItem_Click);
            // 
            // MarkerNotesEditDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._notesTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "MarkerNotesEditDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.MarkerNotesEditDialog_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem subjectNameToolStripMenuItem;
        private ToolStripMenuItem iDToolStripMenuItem;
        private ToolStripMenuItem dateOfBirthToolStripMenuItem;
        private ToolStripDropDownButton toolStripDropDownButton2;
        private ToolStripMenuItem startTimeToolStripMenuItem;
        private ToolStripMenuItem durationToolStripMenuItem;
        private ToolStripMenuItem currentTimeToolStripMenuItem;
        private ToolStrip toolStrip1;

    }
}

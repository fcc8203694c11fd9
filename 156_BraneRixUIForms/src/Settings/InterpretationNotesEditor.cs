/*
 * Shows a recording's interpretation notes read-only, with an Edit button that opens a separate
 * notes editor. InitializeSettings keeps the raw notes in _notes and fills the box either with RTF
 * whose fields are replaced by values or with plain text. OnApply writes _notes back to the
 * recording. After an edit is accepted and applied, the page reloads the notes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using BraneRix.CommonStrings;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Properties;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// A settings page for editing notes.
    /// </summary>
    public class InterpretationNotesEditor : SettingsPage
    {
        #region Fields

        private IWorkspace _workspace;
        /// <summary>
        /// The notes exactly as loaded, before field replacement; this is what OnApply writes back.
        /// </summary>
        private string _notes;

        private IContainer components;
        private RichTextBox _notesTextBox;
        private Label _nameLabel;
        private Button _editButton;
        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="InterpretationNotesEditor"/> settings page.
        /// </summary>
        public InterpretationNotesEditor(IWorkspace workspace)
        {
            _workspace = workspace;
            
            InitializeComponent();

            _notesTextBox.BorderStyle = BorderStyle.None;
            _nameLabel.Text = Strings.InterpertationNotesReadOnly;
            _notesTextBox.ReadOnly = true;
            _editButton.Text = Strings.Edit;
        }

        public override int HelpID
        {
            get { return (int)HelpKeyword.InterpretationNotes; }
        }


        /// <summary>
        /// Draws the border for the text box, whose own border is removed in the constructor.
        /// Inflate(1, 1) widens the bounds by one pixel on each side, so the rectangle sits just
        /// outside the box.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var bounds = _notesTextBox.Bounds;
            bounds.Inflate(1, 1);
            var color = VisualStyleInformation.TextControlBorder;
            using (var pen = new Pen(color)) e.Graphics.DrawRectangle(pen, bounds);

            base.OnPaint(e);
        }
        #endregion

        #region SettingsPage implementation

        /// <summary>
        /// Saves the settings.
        /// </summary>
        public override async System.Threading.Tasks.Task OnApply()
        {
            base.OnApply();
            // The notes as loaded are stored, not the box's RTF, whose fields are already replaced
            // by values.
            _workspace.Recording.Info.InterpretationNotes = _notes;
        }

        /// <summary>
        /// Gets the heading.
        /// </summary>
        public override string Heading
        {
            get { return Strings.InterpertationNotes; }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        public override Image Image
        {
            get { return Properties.Resources.Notes; }
        }
        #endregion

        #region Private methods

        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            // _notes keeps the unmodified text, while rtf is changed only for display.
            var rtf = _notes = _workspace.Recording.Info.InterpretationNotes;
            // Text starting with the RTF header is loaded as RTF after its fields are replaced;
            // anything else is shown as plain text.
            if (rtf.StartsWith("{\\rtf1")) // Hack to check for proper rtf file contents
            {
                rtf = rtf.ReplaceFieldsWithValues(_workspace);
                _notesTextBox.Rtf = rtf;
            }
            else
            {
                _notesTextBox.Text = rtf;
            }
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// On OK the editor's changes are applied first, and then InitializeSettings refreshes both
        /// _notes and the box from the recording. The editor is disposed once ShowDialog returns,
        /// whatever the result.
        /// </summary>
        private void OnEditButtonClick(Object sender, EventArgs e)
        {
            var notesEditor = new TechNotesEditor(_workspace);
            notesEditor.StartPosition = FormStartPosition.CenterParent;

            if (notesEditor.ShowDialog(this) == DialogResult.OK)
            {
                notesEditor.Apply();
                InitializeSettings();
            }

            notesEditor.Dispose();
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixed pixel layout; the label text "xxx" and the button text set here are replaced in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            _notesTextBox = new RichTextBox();
            _nameLabel = new Label();
            _editButton = new Button();
            SuspendLayout();
            // 
            // _notesTextBox
            // 
            _notesTextBox.AcceptsTab = true;
            _notesTextBox.Location = new Point(18, 35);
            _notesTextBox.Name = "_notesTextBox";
            _notesTextBox.Size = new Size(430, 367);
            _notesTextBox.TabIndex = 1;
            _notesTextBox.Text = Strings.None;
            // 
            // _nameLabel
            // 
            _nameLabel.AutoSize = true;
            _nameLabel.Location = new Point(15, 10);
            _nameLabel.Name = "_nameLabel";
            _nameLabel.Size = new Size(22, 13);
            _nameLabel.TabIndex = 0;
            _nameLabel.Text = "xxx";
            // 
            // _editButton
            // 
            _editButton.Location = new Point(18, 408);
            _editButton.Name = "_editButton";
            _editButton.Size = new Size(75, 23);
            _editButton.TabIndex = 2;
            _editButton.Text = "Edit...";
            _editButton.UseVisualStyleBackColor = true;
            _editButton.Click += OnEditButtonClick;
            // 
            // InterpretationNotesEditor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_editButton);
            Controls.Add(_nameLabel);
            Controls.Add(_notesTextBox);
            Name = "InterpretationNotesEditor";
            Size = new Size(462, 438);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}

/*
 * Hosts a TechNotePanel bound to the workspace and, when Apply is called, copies its notes into
 * the open recording's interpretation notes.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// A dialog for editing tech notes of the <see cref="Lorvitor.ComponentModel.IRecording"/>
    /// </summary>
    public partial class TechNotesEditor : Form
    {
        private IWorkspace _workspace;
        private TechNotePanel _techNotePanel;

        public TechNotesEditor(IWorkspace workspace)
        {
            _workspace = workspace;
            // Must run first, because it creates _editorPanel and the buttons used below.
            InitializeComponent();
            _okButton.Text = Strings.OK;
            _cancelButton.Text = Strings.Cancel;

            _techNotePanel = new TechNotePanel(false, false);
            _techNotePanel.Dock = DockStyle.Fill;
            _techNotePanel.SetApplication(_workspace.Application);
            _techNotePanel.SetWorkspace(_workspace);
            _editorPanel.Controls.Add(_techNotePanel);

            // Enlarges the designed size by 250 pixels each way to give the panel room.
            Width = Width + 250;
            Height = Height + 250;
        }

        /// <summary>
        /// Applies the TechNotes Changes to the <see cref="RecordingInfo"/>
        /// </summary>
        public void Apply()
        {
            // Needs a recording to be open at call time; the panel's current text replaces the
            // previous notes.
            _workspace.Recording.Info.InterpretationNotes = _techNotePanel.Notes;
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches the panel from the application and workspace before the components are
            // disposed.
            _techNotePanel.SetApplication(null);
            _techNotePanel.SetWorkspace(null);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

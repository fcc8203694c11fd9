// Written from its callers: the dialog WorkflowRunnerControl opens to choose the batch's recordings,
// SelectRecordingsControl (the recording library) with OK and Cancel.
using System.Windows.Forms;

namespace BraneRix.UI.BatchProcessing
{
    public class ChooseBatchRecordingsForm : Form
    {
        private readonly SelectRecordingsControl _selectRecordings = new SelectRecordingsControl { Dock = DockStyle.Fill };

        public ChooseBatchRecordingsForm()
        {
            Text = Resources.Strings.SelectRecordings;
            Size = new System.Drawing.Size(800, 600);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(_selectRecordings);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public void SetWorkspace(IWorkspace workspace)
        {
            _selectRecordings.SetWorkspace(workspace);
        }

        /// <summary>The recordings chosen in the library.</summary>
        public RecordingEntry[] Entries => _selectRecordings.Entries;
    }
}

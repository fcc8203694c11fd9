using System.Linq;
using System.Windows.Forms;

namespace BraneRix.UI.Core.RecordingMoving
{
    /// <summary>
    /// Shown by LiveFolderLibrarySet after moving recordings into a library folder when not every move
    /// succeeded: one row per failed recording with its subject, status and error. Written from its callers
    /// (the dialog stands in no part); only the constructor and ShowDialog are called.
    /// </summary>
    public class BatchMoveFailureSummaryDialog : Form
    {
        public BatchMoveFailureSummaryDialog(BatchRecordingMoveResult result)
        {
            Text = Lorvitor.CommonStrings.Strings.UnableToMoveRecordings;
            StartPosition = FormStartPosition.CenterParent;
            Width = 640;
            Height = 360;

            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("", 160);
            list.Columns.Add("", 120);
            list.Columns.Add("", 320);
            foreach (var failed in result.Results.Where(r => !r.Success))
                list.Items.Add(new ListViewItem(new[] { failed.SubjectName, failed.Status.ToString(), failed.ErrorDetailed }));

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            AcceptButton = ok;
            Controls.Add(list);
            Controls.Add(ok);
        }
    }
}

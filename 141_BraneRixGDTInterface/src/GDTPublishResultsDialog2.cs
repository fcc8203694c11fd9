// Written from its callers (from its caller GDTDataExchange.PublishResults): the dialog that picks
// the report sheet exported into the result file, or none. It lists the workspace's report sheets.
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.GDTInterface
{
    public class GDTPublishResultsDialog2 : Form
    {
        private readonly ComboBox _reportComboBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public GDTPublishResultsDialog2(IWorkspace workspace)
        {
            Text = Lorvitor.CommonStrings.Strings.GDT_PublishReportDialog;
            var label = new Label { Dock = DockStyle.Top, Text = Lorvitor.CommonStrings.Strings.GDT_SelectReportToExport };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = Lorvitor.CommonStrings.Strings.Cancel, DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = Lorvitor.CommonStrings.Strings.OK, DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_reportComboBox);
            Controls.Add(label);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;

            _reportComboBox.DisplayMember = nameof(ISheet.DisplayName);
            _reportComboBox.Items.Add(Lorvitor.CommonStrings.Strings.GDT_DoNotExportReports);
            foreach (ISheet sheet in workspace.Sheets)
            {
                if (sheet is IReportSheet) _reportComboBox.Items.Add(sheet);
            }
            _reportComboBox.SelectedIndex = _reportComboBox.Items.Count > 1 ? 1 : 0;
        }

        /// <summary>The chosen report sheet; null when "do not export" is chosen.</summary>
        public ISheet ExportReport => _reportComboBox.SelectedItem as ISheet;
    }
}

/*
 * Shows a fixed-size dialog with name and category boxes and enables OK only while the trimmed
 * name is non-empty and no template with that trimmed name and category exists. Every text change
 * in either box re-runs this check, and callers read the trimmed TemplateName and Category after
 * the dialog closes.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// Asks for a template's name and category; OK only for a name that no template of that category has (the report
    /// manager's ReportExists). Written from its callers (the template editor, the management
    /// dialog, which hands it the report manager).
    /// </summary>
    public class RenameReportTemplateDialog : Form
    {
        /// <summary>
        /// When null, only the non-empty name rule applies.
        /// </summary>
        private readonly IReportManager _reports;
        private readonly TextBox _nameTextBox = new TextBox { Left = 100, Top = 12, Width = 200 };
        private readonly TextBox _categoryTextBox = new TextBox { Left = 100, Top = 40, Width = 200 };
        private readonly Button _okButton = new Button { Left = 144, Top = 72, DialogResult = DialogResult.OK };
        private readonly Button _cancelButton = new Button { Left = 225, Top = 72, DialogResult = DialogResult.Cancel };

        public RenameReportTemplateDialog(string name, string category, IReportManager reports)
        {
            _reports = reports;
            Text = Strings.Report;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(312, 104);
            _okButton.Text = Strings.OK;
            _cancelButton.Text = Strings.Cancel;
            Controls.AddRange(new Control[] { new Label { Text = Strings.Name, Left = 8, Top = 15, Width = 90 }, _nameTextBox,
                new Label { Text = "Category", Left = 8, Top = 43, Width = 90 }, _categoryTextBox, _okButton, _cancelButton });
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            _nameTextBox.TextChanged += (s, e) => UpdateOk();
            _categoryTextBox.TextChanged += (s, e) => UpdateOk();
            _nameTextBox.Text = name;
            _categoryTextBox.Text = category;
            // The text assignments above run the check only when they change the text, so an empty
            // initial name still needs this call.
            UpdateOk();
        }

        public string TemplateName => _nameTextBox.Text.Trim();

        public string Category => _categoryTextBox.Text.Trim();

        /// <summary>
        /// Setting the text raises TextChanged, so the OK state is updated too.
        /// </summary>
        protected void SetTemplateName(string name) => _nameTextBox.Text = name;

        /// <summary>
        /// Example: name " Sales " and category "" check ReportExists("Sales", "").
        /// </summary>
        private void UpdateOk() =>
            _okButton.Enabled = TemplateName.Length > 0 && (_reports == null || !_reports.ReportExists(TemplateName, Category));
    }
}

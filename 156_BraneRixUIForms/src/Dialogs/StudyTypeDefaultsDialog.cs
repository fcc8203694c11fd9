// Written from its caller AutomationPage: edits one study type's defaults
// (its label, default analysis, report and workspace layout) in the "StudyTypeDefaults" settings handed in.
// The entry is named after its study type; the study type itself
// is typed in only for a new entry. OK writes StudyType, StudyTypeLabel, DefaultAnalysis, DefaultReport and
// DefaultWorkspaceLayout (the layout's ID) into the settings; Cancel leaves them as they were.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
    public class StudyTypeDefaultsDialog : Form
    {
        /// <summary>
        /// OnOk edits this settings object in place; Cancel never touches it.
        /// </summary>
        private readonly SettingsProperties _settings;
        /// <summary>
        /// When this is true, the study type box can be edited and OK also renames the entry.
        /// </summary>
        private readonly bool _isNew;
        private readonly TextBox _studyTypeTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _labelTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly ComboBox _analysisComboBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox _reportComboBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox _layoutComboBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };

        public StudyTypeDefaultsDialog(IWorkspace workspace, SettingsProperties settings, string studyTypeLabel, bool isNew)
        {
            _settings = settings;
            _isNew = isNew;
            Text = Strings.RecordingType;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 200);

            // There are two columns: 130 px for captions and the rest for the editors. Each AddRow
            // call puts a caption and then its editor into the panel, so each call fills one row.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, Strings.RecordingType, _studyTypeTextBox);
            AddRow(table, Strings.Label, _labelTextBox);
            AddRow(table, Strings.Analysis, _analysisComboBox);
            AddRow(table, Strings.Report, _reportComboBox);
            AddRow(table, Strings.Workspace_Layouts, _layoutComboBox);

            // OK's DialogResult closes the form after OnOk runs, unless OnOk resets it to None.
            var okButton = new Button { Text = Strings.OK, DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
            // The strip flows right to left, so Cancel, added first, sits rightmost and OK sits to
            // its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            // Docking is laid out from the last added control, so the bottom button strip takes
            // its height first and the table fills what remains.
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            okButton.Click += OnOk;

            // The lists offer "none" (empty) first, then the protocols, reports and layouts the application has.
            _analysisComboBox.Items.Add(string.Empty);
            // These items are plain name strings, which is why OnOk can read SelectedItem as a
            // string. The empty entry at index 0 means "none".
            _analysisComboBox.Items.AddRange(workspace.Application.AnalysisProtocolManager.Protocols.List().Select(x => (object)x.Name).ToArray());
            _reportComboBox.Items.Add(string.Empty);
            // Distinct keeps each report name once, so the list shows no repeats.
            _reportComboBox.Items.AddRange(workspace.Application.ReportManager.Reports.Select(x => (object)x.Name).Distinct().ToArray());
            // Layout items are WorkspacePerspective objects shown by their Label; the leading
            // empty string is shown as a blank entry.
            _layoutComboBox.DisplayMember = "Label";
            _layoutComboBox.Items.Add(string.Empty);
            _layoutComboBox.Items.AddRange(workspace.Application.WorkspaceLayoutManager.GetPerspectives());

            _studyTypeTextBox.Text = settings.GetStringValue("StudyType", string.Empty);
            // An existing entry's study type is shown but locked.
            _studyTypeTextBox.ReadOnly = !isNew;
            _labelTextBox.Text = studyTypeLabel;
            // A stored name that is not in the list falls back to index 0, the empty "none" entry.
            Select(_analysisComboBox, settings.GetStringValue("DefaultAnalysis", string.Empty));
            Select(_reportComboBox, settings.GetStringValue("DefaultReport", string.Empty));
            var layoutId = settings.GetStringValue("DefaultWorkspaceLayout", string.Empty);
            // A layout is stored by ID, not by label. It is matched case-insensitively against
            // ID.ToString(), and when nothing matches the blank entry is selected.
            _layoutComboBox.SelectedItem = _layoutComboBox.Items.OfType<WorkspacePerspective>()
                .FirstOrDefault(x => string.Equals(x.ID.ToString(), layoutId, StringComparison.OrdinalIgnoreCase)) ?? (object)string.Empty;
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        private static void Select(ComboBox comboBox, string name)
        {
            // FindStringExact compares the whole item text, ignoring case, and returns -1 when
            // nothing matches.
            var index = comboBox.FindStringExact(name);
            comboBox.SelectedIndex = index >= 0 ? index : 0;
        }

        private void OnOk(object sender, EventArgs e)
        {
            // An entry needs a study type: it names a new entry.
            if (string.IsNullOrEmpty(_studyTypeTextBox.Text.Trim()))
            {
                // The OK button has already set the form's DialogResult to OK before this Click
                // handler runs. Resetting it to None keeps the dialog open, and nothing is
                // written.
                DialogResult = DialogResult.None;
                return;
            }
            // This is null when the blank entry is selected.
            var layout = _layoutComboBox.SelectedItem as WorkspacePerspective;
            // An edited entry keeps its name; a new one is named after its study type.
            if (_isNew)
                _settings.Name = _studyTypeTextBox.Text.Trim();
            // The study type is stored trimmed, while the label is stored exactly as typed.
            _settings.SetValue("StudyType", _studyTypeTextBox.Text.Trim());
            _settings.SetValue("StudyTypeLabel", _labelTextBox.Text);
            // "as string" gives the chosen name; the fallback covers a null selection. Choosing
            // the empty entry stores an empty string.
            _settings.SetValue("DefaultAnalysis", _analysisComboBox.SelectedItem as string ?? string.Empty);
            _settings.SetValue("DefaultReport", _reportComboBox.SelectedItem as string ?? string.Empty);
            // The layout is saved as its ID string, the same form that the constructor matches
            // against when it reopens the entry.
            _settings.SetValue("DefaultWorkspaceLayout", layout != null ? layout.ID.ToString() : string.Empty);
        }
    }
}

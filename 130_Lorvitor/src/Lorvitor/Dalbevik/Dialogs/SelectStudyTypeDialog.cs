using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace Lorvitor.Dalbevik.Dialogs
{
    /// <summary>
    /// Lets the user pick one of the study types the console configured before a device starts
    /// (WorkspaceWindow.AskUserForStudyType). Written from its caller: Initialize
    /// fills the list, SelectedStudyType is the chosen type (null when none is chosen); OK closes with OK.
    /// </summary>
    public class SelectStudyTypeDialog : Form
    {
        private readonly ListBox _studyTypesListBox;

        public SelectStudyTypeDialog()
        {
            Text = string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 260);

            _studyTypesListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            var okButton = new Button { Text = Strings.OK, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
            var cancelButton = new Button { Text = Strings.Cancel, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            _studyTypesListBox.DoubleClick += (s, e) =>
            {
                if (_studyTypesListBox.SelectedItem != null)
                    DialogResult = DialogResult.OK;
            };

            Controls.Add(_studyTypesListBox);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public string SelectedStudyType => _studyTypesListBox.SelectedItem as string;

        public void Initialize(string[] studyTypes)
        {
            _studyTypesListBox.Items.Clear();
            if (studyTypes != null)
                _studyTypesListBox.Items.AddRange(studyTypes);
            if (_studyTypesListBox.Items.Count > 0)
                _studyTypesListBox.SelectedIndex = 0;
        }
    }
}

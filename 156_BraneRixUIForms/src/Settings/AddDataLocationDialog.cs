// Written from its callers: the dialog that adds or edits one data location (DataLocationPage calls it) came with no part. From
// its caller: a name, a folder (typed or browsed) and, in archive mode, whether the location is an archive; OK/Cancel.
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// A fixed dialog that collects a name, a folder path and, in archive mode, an archive flag for
    /// one data location. The caller presets and reads these through LocationName, DataLocation and
    /// IsArchive, which pass straight through to the controls. OK and Cancel only set DialogResult,
    /// so the caller decides by the result, and nothing is checked here. The browse button opens a
    /// folder picker at the typed path and writes back only when the picker returns OK.
    /// </summary>
    public class AddDataLocationDialog : Form
    {
        private readonly TextBox _nameTextBox = new TextBox { Location = new Point(100, 12), Width = 300 };
        private readonly TextBox _locationTextBox = new TextBox { Location = new Point(100, 42), Width = 265 };
        private readonly CheckBox _archiveCheckBox = new CheckBox { Location = new Point(100, 72), AutoSize = true };

        public AddDataLocationDialog(bool archiveMode)
        {
            Text = Strings.DataLocations;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(415, 140);
            var browse = new Button { Text = "...", Location = new Point(370, 41), Width = 30 };
            browse.Click += (s, e) =>
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = _locationTextBox.Text })
                    if (dialog.ShowDialog(this) == DialogResult.OK) _locationTextBox.Text = dialog.SelectedPath;
            };
            _archiveCheckBox.Text = Strings.Archive;
            // Outside archive mode the check box is only hidden, not removed, so IsArchive still
            // reads and stores its Checked value.
            _archiveCheckBox.Visible = archiveMode;
            var ok = new Button { Text = Strings.OK, DialogResult = DialogResult.OK, Location = new Point(244, 105) };
            var cancel = new Button { Text = Strings.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(325, 105) };
            // These let Enter and Escape close the dialog with OK or Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] {
                new Label { Text = Strings.Name, Location = new Point(12, 15), AutoSize = true }, _nameTextBox,
                new Label { Text = Strings.Location, Location = new Point(12, 45), AutoSize = true }, _locationTextBox, browse,
                _archiveCheckBox, ok, cancel });
        }

        public string LocationName { get => _nameTextBox.Text; set => _nameTextBox.Text = value; }
        public string DataLocation { get => _locationTextBox.Text; set => _locationTextBox.Text = value; }
        public bool IsArchive { get => _archiveCheckBox.Checked; set => _archiveCheckBox.Checked = value; }
    }
}

using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.RecordingTypes
{
    /// <summary>
    /// Asks which kind of recording type to add (came with no part; written from RecordingTypesController, which
    /// shows it without an owner and reads SelectedType after OK). Offers the kinds the controller builds new types
    /// for: Online, A1 ambulatory, T3 ambulatory, under their group names.
    /// </summary>
    public class AddRecordingTypeDialog : Form
    {
        private readonly ListBox _typesListBox;

        public AddRecordingTypeDialog()
        {
            Text = Strings.RecordingType;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 180);

            _typesListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            foreach (var type in new[] { RecordingTypeEnum.Online, RecordingTypeEnum.A1Ambulatory, RecordingTypeEnum.T3Ambulatory })
                _typesListBox.Items.Add(new ValueTitlePair<RecordingTypeEnum, string>(type, RecordingType.RecordingTypeString(type)));
            _typesListBox.DisplayMember = "Title";
            _typesListBox.SelectedIndex = 0;

            var okButton = new Button { Text = Strings.OK, DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            _typesListBox.DoubleClick += (sender, args) => { DialogResult = DialogResult.OK; };

            Controls.Add(_typesListBox);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>The kind picked in the list.</summary>
        public RecordingTypeEnum SelectedType => ((ValueTitlePair<RecordingTypeEnum, string>)_typesListBox.SelectedItem).Value;
    }
}

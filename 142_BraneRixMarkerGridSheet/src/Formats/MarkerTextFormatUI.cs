// Written from its callers: SignalGridTextEditorUI (the text format's editor page), for MarkerTextFormat.
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.MarkerGridSheet.Resources;
using System.Drawing;

namespace BraneRix.MarkerGridSheet.Formats
{
    [DesignTimeVisible(false)]
    public partial class MarkerTextFormatUI : UserControl
    {
        private MarkerTextFormatEditor _editor;
        private bool _hasLoaded;

        public MarkerTextFormatUI(MarkerTextFormatEditor editor )
        {
            InitializeComponent();
            _editor = editor;
        }

        private void SignalGridTextEditorUI_Load(object sender, System.EventArgs e)
        {
            _textAlignmentComboBox.SuspendLayout();
            // The order Left, Center, Right must match StringAlignment Near, Center, Far (0, 1,
            // 2), because the index is cast directly.
            _textAlignmentComboBox.Items.Add(Strings.AlignLeft);
            _textAlignmentComboBox.Items.Add(Strings.AlignCenter);
            _textAlignmentComboBox.Items.Add(Strings.AlignRight);
            _textAlignmentComboBox.ResumeLayout();
            // This runs before _hasLoaded is set, so ApplyChanges before Load writes nothing.
            UpdateProperties();

            _hasLoaded = true;
        }

        private void UpdateProperties()
        {
            _textAlignmentComboBox.SelectedIndex = (int)_editor.TextFormat.Alignment;
            // The picture box colour holds the pending colour until ApplyChanges.
            _textColorPictureBox.BackColor = _editor.TextFormat.TextColor;
        }

        private void _textColorButton_Click(object sender, System.EventArgs e)
        {
            // The dialog opens on the pending colour. Cancel keeps it unchanged.
            _textColorDialog.Color = _textColorPictureBox.BackColor;
            if (_textColorDialog.ShowDialog(this) == DialogResult.OK)
            {
                _textColorPictureBox.BackColor = _textColorDialog.Color;
            }
        }

        /// <summary>
        /// The colour is always written back. An alignment index of -1 leaves the alignment
        /// unchanged.
        /// </summary>
        internal void ApplyChanges()
        {
            if (_hasLoaded)
            {
                _editor.TextFormat.TextColor = _textColorPictureBox.BackColor;
                if (_textAlignmentComboBox.SelectedIndex >=0)
                {
                    _editor.TextFormat.Alignment = (StringAlignment)_textAlignmentComboBox.SelectedIndex;
                }
                _editor.TextFormat.RaisePropertyChanged();
            }
        }
    }
}

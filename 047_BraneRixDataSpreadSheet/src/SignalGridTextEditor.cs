/*
 * Provides the property page for columns carrying a TextFormat, offering alignment and text
 * colour. On Load the page fills its alignment list and copies the format into the controls. The
 * colour dialog only changes the on-screen swatch, and nothing reaches the format until
 * ApplyChanges, which the editor forwards to the control created by CreateUI.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.DataSpreadSheet.Resources;
using System.Drawing;

namespace BraneRix.DataSpreadSheet
{
    public class SignalGridTextEditor : SignalGridEditor
    {
        private SignalGridTextEditorUI _control;


        public SignalGridTextEditor() : base() { }

        protected override bool IsVisible(Column column)
        {
            return column.HasFormat(typeof(TextFormat));
        }

        public TextFormat TextFormat
        {
            // Null when there is no active column or the column has no TextFormat.
            get { return (this.ActiveColumn != null) ? this.ActiveColumn.GetFormat(typeof(TextFormat)) as TextFormat : null; }
        }

        public override string Name
        {
            get { return Strings.SignalGridTextEditorName; }
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new SignalGridTextEditorUI(this);
            return _control;
        }

        public override void ApplyChanges()
        {
            _control.ApplyChanges();
        }
    }

    [DesignTimeVisible(false)]
    public partial class SignalGridTextEditorUI : UserControl
    {
        private SignalGridTextEditor _editor;
        private bool _hasLoaded;

        public SignalGridTextEditorUI(SignalGridTextEditor editor )
        {
            InitializeComponent();
            _editor = editor;
        }

        private void SignalGridTextEditorUI_Load(object sender, System.EventArgs e)
        {
            _textAlignmentComboBox.SuspendLayout();
            // Item order follows StringAlignment, Near 0, Center 1 and Far 2, because the index is
            // cast to and from the enum.
            _textAlignmentComboBox.Items.Add(Strings.AlignLeft);
            _textAlignmentComboBox.Items.Add(Strings.AlignCenter);
            _textAlignmentComboBox.Items.Add(Strings.AlignRight);
            _textAlignmentComboBox.ResumeLayout();
            UpdateProperties();

            // Set after UpdateProperties so that ApplyChanges called before Load writes nothing.
            _hasLoaded = true;
        }

        private void UpdateProperties()
        {
            _textAlignmentComboBox.SelectedIndex = (int)_editor.TextFormat.Alignment;
            _textColorPictureBox.BackColor = _editor.TextFormat.TextColor;
        }

        private void _textColorButton_Click(object sender, System.EventArgs e)
        {
            _textColorDialog.Color = _textColorPictureBox.BackColor;
            // Cancelling the dialog leaves the swatch as it was.
            if (_textColorDialog.ShowDialog(this) == DialogResult.OK)
            {
                _textColorPictureBox.BackColor = _textColorDialog.Color;
            }
        }

        internal void ApplyChanges()
        {
            if (_hasLoaded)
            {
                // The colour is always written; alignment only when an item is selected, since
                // index -1 maps to no alignment.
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

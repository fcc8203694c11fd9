/*
 * A name prompt: SuggestedSaveName pre-fills and selects the text, and callers read SavedName
 * after the dialog closes with DialogResult.OK.
 */
namespace BraneRix.SignalSheets {
    using System;
    using System.Windows.Forms;

    public partial class SaveScoringDialog : Form {
        public SaveScoringDialog() {
            InitializeComponent();
        }

        internal string SuggestedSaveName {
            set {
                _nameBox.Text = value;
                _nameBox.SelectAll();
            }
        }

        internal string SavedName {
            get { return _nameBox.Text; }
        }

        private void OnOkButtonClick(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelButtonClick(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnTextChanged(object sender, EventArgs e) {
            // An empty box disables OK, so a blank name cannot be confirmed.
            _okButton.Enabled = (_nameBox.Text != string.Empty);
        }
    }
}

/*
 * Edits one numeric setting: the value is shown as text, OK is enabled only while the box is
 * non-empty, and on OK the text is parsed and stored in Value as a double, a tick-based DateTime
 * or a long, by the setting's field type.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;


namespace BraneRix.UI.Forms.Settings
{
    // Inside the namespace: BraneRix.CommonStrings (a namespace) would otherwise win the name.
    using CommonStrings = Lorvitor.CommonStrings.Strings;

    public partial class EditNumberDialog : Form
    {
        readonly SettingsValue _settings;

        public EditNumberDialog(SettingsValue value)
        {
            InitializeComponent();

            _settings = value;

            _numberTextbox.Text = value.Value.ToString();
            _okButton.Text = CommonStrings.OK;
            _cancelButton.Text = CommonStrings.Cancel;
        }

        private void _numberTextbox_TextChanged(object sender, EventArgs e)
        {
            _okButton.Enabled = _numberTextbox.Text.Length > 0;
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            // The OK button's own DialogResult has already set the form's result before Click
            // runs, so only an OK close goes on.
            if (DialogResult != DialogResult.OK)
                return;

            var number = 0.0;

            if (!double.TryParse(_numberTextbox.Text, out number))
            {
                // Setting None keeps the dialog open when the text does not parse.
                DialogResult = DialogResult.None;
                return;
            }

            // Convert.ToInt64 rounds to the nearest whole number, with halves going to even, so
            // 12.7 gives 13 and 2.5 gives 2.
            if (_settings.Type == FieldType.Double)
                Value = number;
            else if (_settings.Type == FieldType.DateTime)
                Value = new DateTime(Convert.ToInt64(number));
            else
                Value = Convert.ToInt64(number);
        }

        public object Value { get; private set; }
    }
}

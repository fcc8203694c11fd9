/*
 * Edits one filter preference: a name, optional low and high frequencies, and a powerline flag.
 * The constructor copies an existing preference into the controls, or leaves them as loaded when
 * it gets null. While the dialog is closing with any result other than Cancel, the name is checked
 * against the other preferences, and an overwrite prompt can keep the dialog open. Once it has
 * closed, GetPreference builds a fresh preference from the controls, or returns null if the user
 * declined the overwrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
    public partial class FilterPreferenceEditorDialog : Form
    {
        private List<FilterPreference> _existingFilterPreferences;
        private FilterPreference _originalFilterPreference;

        /// <summary>
        /// Reset to true on every non-Cancel close attempt, and set to false only when the
        /// overwrite prompt is answered No.
        /// </summary>
        private bool _saveFilterPreference = true;

        public FilterPreferenceEditorDialog(FilterPreference preference, List<FilterPreference> existingFilterPreferences)
        {
            InitializeComponent();

            if (preference != null)
            {
                _nameTextBox.Text = preference.Name;
                // NaN means the bound is unset, so it shows as an empty box; GetPreference turns
                // an empty box back into NaN.
                _lowTextBox.Text = double.IsNaN(preference.LowFrequency) ? string.Empty : preference.LowFrequency.ToString();
                _highTextBox.Text = double.IsNaN(preference.HighFrequency) ? string.Empty : preference.HighFrequency.ToString();
                _powerlineCheckbox.Checked = preference.Powerline;
            }

            _originalFilterPreference = preference;
            _existingFilterPreferences = existingFilterPreferences;
        }

        public FilterPreference GetPreference()
        {
            if (_saveFilterPreference)
            {
                // A new object is returned each time, so the preference passed to the constructor
                // is never changed.
                var preference = new FilterPreference();
                preference.Name = _nameTextBox.Text;
                preference.LowFrequency = string.IsNullOrEmpty(_lowTextBox.Text) ? double.NaN : _lowTextBox.Text.LocaleIndependentDouble();
                preference.HighFrequency = string.IsNullOrEmpty(_highTextBox.Text) ? double.NaN : _highTextBox.Text.LocaleIndependentDouble();
                preference.Powerline = _powerlineCheckbox.Checked;

                //Do not overwrite ID for existing filter preference
                if (_originalFilterPreference != null)
                {
                    preference.Id = _originalFilterPreference.Id;
                }

                return preference;
            }
            return null;
        }

        private void _dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel)
                return;

            // Names are compared trimmed and case-insensitively, so " Alpha" and "alpha" count as
            // the same name.
            var otherExists = _existingFilterPreferences.Exists(a => string.Compare(a.Name.Trim(), _nameTextBox.Text.Trim(), StringComparison.CurrentCultureIgnoreCase) == 0);
            // Keeping the edited preference's own name, or changing only its case or padding, must
            // not trigger the overwrite prompt.
            var isSeletedEntry = _originalFilterPreference != null && string.Compare(_nameTextBox.Text.Trim(), _originalFilterPreference.Name.Trim(), StringComparison.CurrentCultureIgnoreCase) == 0;

            DialogResult = System.Windows.Forms.DialogResult.OK;
            _saveFilterPreference = true;

            if (otherExists && !isSeletedEntry)
            {
                var result = MessageBoxEx.Show(this, Strings.OverwriteFilterPreferencesQuery, Strings.OverwriteFilterPreferencesCaption, MessageBoxButtons.YesNo);
                _saveFilterPreference = result != System.Windows.Forms.DialogResult.No;
                if (result == System.Windows.Forms.DialogResult.No)
                {
                    // Cancelling the close keeps the dialog open so the user can pick another
                    // name.
                    e.Cancel = true;
                }
            }
        }

        private void _nameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Shared by all three text boxes, so OK is enabled only with a name and at least one
            // frequency bound.
            _okButton.Enabled = !string.IsNullOrEmpty(_nameTextBox.Text)
                                && (!string.IsNullOrEmpty(_lowTextBox.Text) || !string.IsNullOrEmpty(_highTextBox.Text));
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}

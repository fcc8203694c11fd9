/*
 * Lets the user build a new event type name from a chosen event class and a typed suffix. Suffixes
 * that fail a word-character pattern are rejected, as are names already in the supplied list. On
 * load the combo box gets one entry per settings name. Each selection or text edit rebuilds the
 * name, refreshes the error icon and enables OK only when a class is selected and the text is
 * valid. OK checks both rules again and keeps the dialog open if either fails; callers read
 * EventType after an OK result.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
    public partial class AddEventTypeDialog : Form
    {
        /// <summary>
        /// Pairs the text shown in the list (ToString returns Label) with the settings name used as
        /// the event type prefix.
        /// </summary>
        private class ComboBoxEntry
        {
            public string Label { get; set; }
            public string Name { get; set; }

            public ComboBoxEntry(string label, string name)
            {
                Label = label;
                Name = name;
            }

            public override string ToString()
            {
                return Label;
            }
        }

        private SettingsProperties _eventClassProperties;
        private string[] _eventTypes;
        private string _eventType = string.Empty;

        public AddEventTypeDialog(string[] eventTypes, SettingsProperties eventClassProperties)
        {
            InitializeComponent();
            _eventTypes = eventTypes;
            _eventClassProperties = eventClassProperties;
        }

        public string EventType
        {
            get
            {
                // Leading and trailing dashes are removed, so class Foo and text bar give Foo-bar.
                // The value stays empty until a class has been selected.
                return _eventType.Trim(new char[] { '-' });
            }
        }

        private void AddEventTypeDialog_Load(object sender, EventArgs e)
        {
            PopulateEventClasses();
        }

        private void PopulateEventClasses()
        {
            foreach (string name in _eventClassProperties.GetNames())
            {
                // Selects this entry on the shared properties object before reading from it; after
                // the loop it is left on the last name.
                _eventClassProperties.Name = name;
                bool isScoring = _eventClassProperties.GetBoolValue("IsScoring", false);
                string label = _eventClassProperties.GetStringValueOrDefault("Label", name);

                if (isScoring)
                {
                    label = string.Format("{0} ({1})", label, Strings.ScoringEvents);
                }

                _eventClassComboBox.Items.Add(new ComboBoxEntry(label, name));
            }
        }

        private void _eventClassComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            UpdateName();
            UpdateErrors();

            _okButton.Enabled = _eventClassComboBox.SelectedIndex >= 0
                                && EventTypeTextIsValid();
        }

        private void UpdateErrors()
        {
            if (!EventTypeTextIsValid())
            {
                this._errorProvider.SetError(this._eventTypeTextBox, "Only alphanumeric characters can be used when defining event types");
                return;
            }


            if (_eventTypes.Contains(_eventType))
            {
                this._errorProvider.SetError(this._eventTypeTextBox, Strings.EventTypeInUse);
                return;
            }
        }

        private void UpdateName()
        {
            if (_eventClassComboBox.SelectedIndex >= 0)
            {
                // Only rebuilt while a class is selected; for example, class Foo with text " bar "
                // gives Foo-bar.
                _eventType = ((ComboBoxEntry)_eventClassComboBox.SelectedItem).Name + "-" + _eventTypeTextBox.Text.Trim();
            }
        }

        private void OnOkButtonClick(object sender, EventArgs e)
        {
            _errorProvider.Clear();

            if (!EventTypeTextIsValid())
            {
                // None keeps the modal dialog open so the user can correct the input.
                DialogResult = DialogResult.None;
                return;
            }

            if (_eventTypes.Contains(_eventType))
            {
                DialogResult = DialogResult.None;
                return;
            }

            DialogResult = DialogResult.OK;
            _errorProvider.Clear();
            Close();
        }

        private void OnEventTypeTextChanged(object sender, EventArgs e)
        {
            _errorProvider.Clear();
            UpdateControls();
        }

        private bool EventTypeTextIsValid()
        {
            // The text is trimmed first, so surrounding spaces pass, while inner spaces, dashes or
            // an empty box fail.
            return Regex.IsMatch(_eventTypeTextBox.Text.Trim(), @"^(\w|\d)+$");
        }
    }
}

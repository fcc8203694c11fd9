/*
 * Form for a time format: five radio buttons pick the format kind, and a text box holds a custom
 * pattern that is enabled only while the custom button is checked. Load copies the editor's format
 * into the controls. ApplyChanges does nothing before Load; after it, it copies the controls back
 * and raises the format's change notification.
 */
using System;
using System.Windows.Forms;

namespace BraneRix.MarkerGridSheet.Formats
{
    public partial class MarkerTimeFormatUI : UserControl
    {
        private readonly MarkerTimeFormatEditor _editor;
        private bool _hasLoaded;

        public MarkerTimeFormatUI(MarkerTimeFormatEditor editor)
        {
            InitializeComponent();
            _editor = editor;
        }

        internal void ApplyChanges()
        {
            if (!_hasLoaded)
            {
                return;
            }
            // Buttons are checked in this order, and if none is checked the format falls through
            // to Custom.
            if (_timeButton.Checked)
            {
                _editor.TimeFormat.Format = MarkerTimeFormat.TimeFormat.Time;
            }
            else if (_dateButton.Checked)
            {
                _editor.TimeFormat.Format = MarkerTimeFormat.TimeFormat.Date;
            }
            else if (_dateTimeButton.Checked)
            {
                _editor.TimeFormat.Format = MarkerTimeFormat.TimeFormat.DateTime;
            }
            else if (_secondsButton.Checked)
            {
                _editor.TimeFormat.Format = MarkerTimeFormat.TimeFormat.Seconds;
            }
            else
            {
                _editor.TimeFormat.Format = MarkerTimeFormat.TimeFormat.Custom;
            }

            // Copied whichever kind is chosen, so a custom pattern survives switching to another
            // kind and back.
            _editor.TimeFormat.CustomFormat = _customTimeFormatTextBox.Text;

            _editor.TimeFormat.RaisePropertyChanged();
        }

        private void UpdateProperties()
        {
            // A format with no matching case leaves all buttons unchecked, so a later ApplyChanges
            // would store Custom.
            switch (_editor.TimeFormat.Format)
            {
                case MarkerTimeFormat.TimeFormat.DateTime:
                    _dateTimeButton.Checked = true;
                    break;
                case MarkerTimeFormat.TimeFormat.Date:
                    _dateButton.Checked = true;
                    break;
                case MarkerTimeFormat.TimeFormat.Time:
                    _timeButton.Checked = true;
                    break;
                case MarkerTimeFormat.TimeFormat.Seconds:
                    _secondsButton.Checked = true;
                    break;
                case MarkerTimeFormat.TimeFormat.Custom:
                    _customButton.Checked = true;
                    break;
            }
            _customTimeFormatTextBox.Text = _editor.TimeFormat.CustomFormat;
            // Also set here because the CheckedChanged handler fires only for the custom button
            // and only when its state actually changes.
            _customTimeFormatTextBox.Enabled = _customButton.Checked;

        }

        private void MarkerIdentityFormatUI_Load(object sender, EventArgs e)
        {
            UpdateProperties();
            _hasLoaded = true;
        }

        private void _customButton_CheckedChanged(object sender, EventArgs e)
        {
            _customTimeFormatTextBox.Enabled = _customButton.Checked;
        }
    }
}

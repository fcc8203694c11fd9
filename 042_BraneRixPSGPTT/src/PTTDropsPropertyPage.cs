/*
 * Edits the three PTTDropsSettings values in text boxes, formatting and parsing them with the
 * invariant culture. Assigning DataSource copies the settings into the boxes. Reading DataSource
 * first writes the boxes back through Apply, so the returned object reflects the current text. Any
 * text change raises DataSourceChanged, and the task-pane flags are fixed constants.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.PSGPTT.Properties;

namespace BraneRix.PSGPTT
{
    [DesignTimeVisible(false)]
    public partial class PTTDropsPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {
        private PTTDropsSettings _settings;
        private IWorkspace _workspace;

        public PTTDropsPropertyPage()
        {
            InitializeComponent();
        }

        #region ITaskControl Members

        public event EventHandler DataSourceChanged;

        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Only parsing decides what is stored. Each box that parses replaces its setting, and a
        /// box that fails to parse leaves its setting as it was.
        /// </summary>
        public void Apply()
        {
            if (_settings == null)
                return;

            double value;
            if (Utilities.TryParseInvariant(_minimumPTTDropTextBox.Text, out value))
                _settings.MinimumPTTDrop = value;

            if (Utilities.TryParseInvariant(_movingAverageDurationTextBox.Text, out value))
                _settings.MovingAverageDuration = value;

            if (Utilities.TryParseInvariant(_minimumArousalDurationTextBox.Text, out value))
                _settings.MinimumArousalDuration = value;
        }

        public object DataSource
        {
            get
            {                
                // Reading the property commits the text first, so callers never get values older
                // than what is on screen.
                Apply();
                return _settings;
            }
            set
            {
                // An object that is not PTTDropsSettings makes _settings null. PopulateValues then
                // returns at once, the boxes keep their old text, and the getter returns null.
                _settings = value as PTTDropsSettings;
                PopulateValues();
            }
        }

        #endregion
     
        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
            set
            {
                _workspace = value;
            }
        }

        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }

        private void PopulateValues()
        {
            if (_settings == null)
                return;

            // Setting the text here fires TextChanged, so assigning DataSource can raise
            // DataSourceChanged up to three times.
            _minimumPTTDropTextBox.Text = _settings.MinimumPTTDrop.ToString(CultureInfo.InvariantCulture);
            _movingAverageDurationTextBox.Text = _settings.MovingAverageDuration.ToString(CultureInfo.InvariantCulture);
            _minimumArousalDurationTextBox.Text = _settings.MinimumArousalDuration.ToString(CultureInfo.InvariantCulture);
        }

        #region ITaskPaneActions Memebrs

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return true; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        public bool ShowNumber
        {
            get { return true; }
        }

        public bool CanCollapse
        {
            get { return true; }
        }

        #endregion

        private void AllControls_TextChanged(object sender, EventArgs e)
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }

        private void _minimumPTTDropTextBox_Validating(object sender, CancelEventArgs e)
        {
            double value;
            if (Utilities.TryParseInvariant(_minimumPTTDropTextBox.Text, out value))
            {
                // The accepted range is 1 to 1000 inclusive. For example, 0.5 or 1500 shows the
                // range message, while unparsable text shows InvalidValue. e.Cancel is never set,
                // so focus can still leave the box.
                if (value < 1 || value > 1000)
                    _errorProvider.SetError(_minimumPTTDropTextBox, String.Format(Resources.ValueRange, 1, 1000));
                else
                    _errorProvider.Clear();
            }
            else
            {
                _errorProvider.SetError(_minimumPTTDropTextBox, Resources.InvalidValue);
            }
        }

        private void _movingAverageDurationTextBox_Validating(object sender, CancelEventArgs e)
        {

        }
        
        private void _minimumArousalDurationTextBox_Validating(object sender, CancelEventArgs e)
        {

        }
    }
}

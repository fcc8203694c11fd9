/*
 * Edits the pediatric detector settings in a task-pane user control. Setting DataSource takes a
 * PediatricApneaHypopneaDetectorSettings and copies its values into the controls. Reading
 * DataSource first calls Apply, which parses the controls back into the same settings object, so
 * the caller gets what is on screen. Control change handlers raise DataSourceChanged and enable or
 * disable the dependent inputs to match their check boxes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.ComponentModel.ViewModels;

namespace BraneRix.PSGPediatrics
{
    [DesignTimeVisible(false)]
    public partial class PediatricXpneaDetectorPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Null when DataSource was set to something other than this settings type; Apply and
        /// PopulateValues then do nothing.
        /// </summary>
        private PediatricApneaHypopneaDetectorSettings _settings;
        private IWorkspace _workspace;
        
        public PediatricXpneaDetectorPropertyPage()
        {
            InitializeComponent();
        }

        public event EventHandler DataSourceChanged;

        public bool Closing()
        {
            return true;
        }

        public void Apply()
        {
            if (_settings == null)
            {
                return;
            }

            var values = (DetectorLibrary.Components.PediatricApneaHypopneaSettings)_settings.Values;

            values.MinimumNumberOfMissedBreaths = Convert.ToInt32(this._minNumberOfBreaths.SelectedItem);
            values.LongestDuration = TimeSpan.FromSeconds(Convert.ToDouble(this._longest.Text));

            _settings.ApneaDropPercentage = Convert.ToDouble(this._apneaDropInput.Text);
            _settings.HypopneaDropPercentage = Convert.ToDouble(this._hypopneaDropInput.Text);
            values.DesatDrop = Convert.ToDouble(this._desaturationDropInput.Text);
            values.LowestSaturationValue = Convert.ToDouble(this._lowestSaturationInput.Text);
            values.CentralHasMinimumDuration = this._centralHasMinDuration.Checked;
            values.ShortestCentralDuration = TimeSpan.FromSeconds(Convert.ToDouble(_centralMinDurationInput.Text));

            values.LinkToDesat = this._linkToDesatDrop.Checked;
            values.LinkToArousal = this._linkToArousals.Checked;
        }

        public object DataSource
        {
            get
            {
                // Apply runs on every read, so the returned settings match the controls even if
                // the caller never called Apply.
                Apply();

                return _settings;
            }
            set
            {
                _settings = value as PediatricApneaHypopneaDetectorSettings;

                PopulateValues();
            }
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        public void RaiseDataSourceChangedEvent()
        {
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }

        private void PopulateValues()
        {
            if (_settings == null)
            {
                return;
            }

            var values = (DetectorLibrary.Components.PediatricApneaHypopneaSettings)_settings.Values;

            // Selects the item whose text parses to the stored breath count; if none matches, the
            // previous selection stays.
            for (var i = 0; i < _minNumberOfBreaths.Items.Count; ++i)
            {
                var item = _minNumberOfBreaths.Items[i];
                if (Convert.ToInt32(item) != values.MinimumNumberOfMissedBreaths)
                {
                    continue;
                }

                _minNumberOfBreaths.SelectedIndex = i;
                break;
            }

            _longest.Text = values.LongestDuration.TotalSeconds.ToString();

            _apneaDropInput.Text = _settings.ApneaDropPercentage.ToString();
            _hypopneaDropInput.Text = _settings.HypopneaDropPercentage.ToString();
            _desaturationDropInput.Text = values.DesatDrop.ToString();
            _lowestSaturationInput.Text = values.LowestSaturationValue.ToString();
            _centralHasMinDuration.Checked = values.CentralHasMinimumDuration;
            _centralMinDurationInput.Text = values.ShortestCentralDuration.TotalSeconds.ToString();

            // Setting Checked fires CheckedChanged only when the value changes, and those handlers
            // raise DataSourceChanged; the text assignments above raise it likewise through
            // OnInputChanged.
            _linkToArousals.Checked = values.LinkToArousal;
            _linkToDesatDrop.Checked = values.LinkToDesat;
        }

        public bool CanClose => true;
        public bool HasInfo => true;
        public int HelpID => 0;
        public bool ShowNumber => true;
        public bool CanCollapse => true;

        private void OnInputChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// The desaturation drop and lowest saturation inputs follow the link-to-desaturation check
        /// box, so they can be edited only while it is checked.
        /// </summary>
        private void UpdateDesatEnabledDisabled()
        {
            var enabled = _linkToDesatDrop.Checked;
            _desaturationDropInput.Enabled = enabled;
            _lowestSaturationInput.Enabled = enabled;
        }

        /// <summary>
        /// The duration input can be edited only while centrals require a minimum duration.
        /// </summary>
        private void OnRequireDurationForCentralsChecked(object sender, EventArgs e)
        {
            _centralMinDurationInput.Enabled = _centralHasMinDuration.Checked;
            RaiseDataSourceChangedEvent();
        }

        private void OnLinkToDesatChecked(object sender, EventArgs e)
        {
            UpdateDesatEnabledDisabled();
            RaiseDataSourceChangedEvent();
        }
    }
}

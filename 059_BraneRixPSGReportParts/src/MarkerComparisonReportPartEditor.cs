/*
 * Edits three report settings, a detail flag, a warning flag and a warning threshold percentage,
 * kept in a PropertyBag. The constructor seeds defaults, the host may swap in its own bag through
 * DataSource, and the Load handler copies the bag's values into the controls. Apply writes the
 * control values back into the bag, so edits reach the bag only when Apply is called. Any edit to
 * a control raises DataSourceChanged to tell the host.
 */
using System;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Utilities = BraneRix.ComponentModel.Utilities;

namespace BraneRix.PSGReportParts
{
    public partial class MarkerComparisonReportPartEditor : System.Windows.Forms.UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Read by the Load handler and written by Apply; the DataSource setter replaces it with
        /// the host's bag.
        /// </summary>
        private PropertyBag _properties;
        private IWorkspace _workspace;

        public MarkerComparisonReportPartEditor()
        {
            InitializeComponent();

            _wanringLabel.Text = CommonStrings.Strings.Report_WarningThreshold;
            _percentageLabel.Text = CommonStrings.Strings.Unit_Percent;
            _showDetailsCheckBox.Text = CommonStrings.Strings.Report_ShowMoreDetailedComparison;
            _showWarningCheckBox.Text = CommonStrings.Strings.Report_ShowWarning;

            // Defaults match the fallbacks in the Load handler (false, true, 20.0), so a fresh
            // editor and a bag missing keys display the same values.
            _properties = new PropertyBag();
            _properties[Schema.Verbose] = false;
            _properties[Schema.ShowWarning] = true;
            _properties[Schema.WarningThreshold] = 20.0;
        }

        /// <summary>
        /// Key names under which the settings are stored in the PropertyBag.
        /// </summary>
        internal static class Schema
        {
            internal const string Verbose = "Verbose";
            internal const string ShowWarning = "ShowWarning";
            internal const string WarningThreshold = "WarningThreshold";
        }
        #region ITaskControl Members

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return false; }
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

        public event EventHandler DataSourceChanged;

        bool ITaskControl.Closing()
        {
            return true;
        }

        /// <summary>
        /// The threshold is written only when the text box holds text; if the user clears it, the
        /// previous value (for example the default 20.0) stays in the bag.
        /// </summary>
        void ITaskControl.Apply()
        {
            _properties[Schema.Verbose] = _showDetailsCheckBox.Checked;
            _properties[Schema.ShowWarning] = _showWarningCheckBox.Checked;

            if (!string.IsNullOrEmpty(_warningThresholdTextBox.Text))
            {
                _properties[Schema.WarningThreshold] = Utilities.DoubleStringToValue(_warningThresholdTextBox.Text);
            }
        }
        #endregion
        #region ITaskPane Members

        public object DataSource
        {
            get 
            {
                return _properties as object;                
            }
            set 
            {                
                // Values that are not a PropertyBag, including null, are ignored and the current
                // bag is kept.
                if (value is PropertyBag)
                {
                    _properties = value as PropertyBag;
                }                
            }
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        public void RaiseDataSourceChangedEvent()
        {
            // The null check skips raising the event when the host has no subscribed handlers.
            if (DataSourceChanged != null)
            {
                DataSourceChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Each key is used only if present with the expected type; otherwise the default is shown.
        /// Setting the control values here may itself trigger the change handlers below.
        /// </summary>
        private void PlaceHolderEditor_Load(object sender, EventArgs e)
        {
            _showDetailsCheckBox.Checked = _properties.ValueExists(Schema.Verbose, typeof(Boolean))
                                        ? (Boolean)_properties[Schema.Verbose]
                                        : false;

            _showWarningCheckBox.Checked = _properties.ValueExists(Schema.ShowWarning, typeof(Boolean))
                                        ? (Boolean)_properties[Schema.ShowWarning]
                                        : true;
            if (_properties.ValueExists(Schema.WarningThreshold, typeof(Double)))
            {
                _warningThresholdTextBox.Text = Utilities.DoubleValueToString((Double) _properties[Schema.WarningThreshold]);
            }
            else
            {
                _warningThresholdTextBox.Text = Utilities.DoubleValueToString(20.0);
            }
        }

        /// <summary>
        /// Wired to both checkboxes, so toggling either one notifies the host.
        /// </summary>
        private void _showWarningCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _warningThresholdTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }
    }
}

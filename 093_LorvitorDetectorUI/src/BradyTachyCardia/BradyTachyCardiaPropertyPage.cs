/*
 * Lets a user edit six bradycardia and tachycardia settings in text boxes. Setting DataSource
 * copies a BradyTachyCardiaSettings object into the boxes. Every text edit raises
 * DataSourceChanged. Reading DataSource first runs Apply, which parses each box back into that
 * same settings object. A box that fails to parse keeps its old setting and shows an error icon
 * from errorProvider.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStrings;
using Lorvitor.Detectors.BradyTachiCardia;

namespace Lorvitor.DetectorUI.BradyTachyCardia
{
    public partial class BradyTachyCardiaPropertyPage : UserControl,
       ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Null when DataSource was given anything other than a BradyTachyCardiaSettings; Apply and
        /// IntializeUI then do nothing.
        /// </summary>
        private BradyTachyCardiaSettings settings;

        #region Constructors

        public BradyTachyCardiaPropertyPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because these localized texts replace the ones
            // the designer code sets; for example, the duration label reads MinimumDuration
            // followed by the sec unit in parentheses.
            grpBradycardia.Text = Strings.BradycardiaName;
            lblBradyCardiaMinimumDurationUnits.Text = Strings.MinimumDuration + " (" + Strings.sec + ")";
            lblBradyCardiaMinimumIntervalUnits.Text = Strings.MinimumInterval + " (" + Strings.sec + ")";
            lblBradyThresholdUnits.Text = Strings.Threshold + " (" + Strings.Unit_BeatsPerMinute + ")";
            grpTachyCardia.Text = Strings.TachycardiaName;
            lblTachyCardiaMinimumDurationUnits.Text = Strings.MinimumDuration + " (" + Strings.sec + ")";
            lblTachyCardiaMinimumIntervalUnits.Text = Strings.MinimumInterval + " (" + Strings.sec + ")";
            lblTachyThresholdUnits.Text = Strings.Threshold + " (" + Strings.Unit_BeatsPerMinute + ")";
        }
        #endregion Constructors

        #region Events
        /// <summary>
        /// Raised when DataSource changes
        /// </summary>
        public event EventHandler DataSourceChanged;
        #endregion

        #region Public Operations
        /// <summary>
        /// Called when the property page is closing
        /// </summary>
        /// <returns>True if user wants to close the property page</returns>
        public bool Closing()
        {
            return true;

        }
        public void Apply()
        {
            if (settings != null)
            {
                // Each field is read on its own, so one invalid box leaves only its own setting
                // unchanged while the others are still written.
                settings.MinimumTachyCardiaDuration = ReadValue(txtTachyCardiaMinimumDuration, settings.MinimumTachyCardiaDuration);
                settings.MinimumTachyCardiaInterval = ReadValue(txtTachyCardiaMinimumInterval, settings.MinimumTachyCardiaInterval);
                settings.MinimumBradyCardiaDuration = ReadValue(txtBradyCardiaMinimumDuration, settings.MinimumBradyCardiaDuration);
                settings.MinimumBradyCardiaInterval = ReadValue(txtBradyCardiaMinimumInterval, settings.MinimumBradyCardiaInterval);
                settings.BradyCardiaThreshold = ReadValue(txtBradyThreshold, settings.BradyCardiaThreshold);
                settings.TachyCardiaThreshold = ReadValue(txtTachyThreshold, settings.TachyCardiaThreshold);
            }
        }

        /// <summary>
        /// Uses double.TryParse with the current culture. On success it clears the box's error and
        /// returns the parsed number. On failure, including empty text or "abc", it sets the
        /// InvalidNumber error and returns current, so the setting keeps its previous value.
        /// </summary>
        private double ReadValue(TextBox box, double current)
        {
            double value;
            if (double.TryParse(box.Text, out value))
            {
                errorProvider.SetError(box, string.Empty);
                return value;
            }
            errorProvider.SetError(box, Strings.InvalidNumber);
            return current;
        }

        public object DataSource
        {
            // The getter has a side effect: every read commits pending edits through Apply and
            // refreshes the error icons before returning the settings object.
            get {
                Apply();
                return settings;
            }

            set {
                settings = value as BradyTachyCardiaSettings;
                // Writing the boxes fires control_TextChanged for each box whose text changes, so
                // assigning DataSource can raise DataSourceChanged up to six times.
                IntializeUI();
            }
        }
        private IWorkspace workspace;

        public IWorkspace Workspace { get => workspace; set => workspace = value; }

        /// <summary>
        /// Raise the DataSourceChanged event
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Private Operations
        private void IntializeUI()
        {
            if (settings != null)
            {
                // ToString uses the same current culture that ReadValue parses with, so text shown
                // here parses back in Apply.
                txtTachyCardiaMinimumDuration.Text = settings.MinimumTachyCardiaDuration.ToString();
                txtTachyCardiaMinimumInterval.Text = settings.MinimumTachyCardiaInterval.ToString();
                txtBradyCardiaMinimumDuration.Text = settings.MinimumBradyCardiaDuration.ToString();
                txtBradyCardiaMinimumInterval.Text = settings.MinimumBradyCardiaInterval.ToString();
                txtBradyThreshold.Text = settings.BradyCardiaThreshold.ToString();
                txtTachyThreshold.Text = settings.TachyCardiaThreshold.ToString();
            }
        }
        #endregion

        #region ITaskControl Members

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

        #region Private Event Handlers
        /// <summary>
        /// All six text boxes share this handler. It only notifies listeners; parsing and error
        /// marking happen later, in Apply.
        /// </summary>
        private void control_TextChanged(object sender, EventArgs e)
        {
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}

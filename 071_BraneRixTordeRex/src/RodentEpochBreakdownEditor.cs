/*
 * Edits two task-pane settings, a minimum epoch duration in seconds and a flag for using group
 * colors, kept in a PropertyBag that the host reaches through DataSource. OnLoad copies stored
 * values into the controls, Validating and Apply write them back, and any edit in either control
 * raises DataSourceChanged. The host has to set DataSource and Workspace before the control loads,
 * because OnLoad fills nothing while the workspace is null.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Utilities = BraneRix.ComponentModel.Utilities;

namespace BraneRix.TordeRex
{
	public partial class RodentEpochBreakdownEditor : UserControl, ITaskControl, ITaskPaneActions
	{
		private IWorkspace _workspace;
		private PropertyBag _propertyBag;

		public RodentEpochBreakdownEditor ()
		{
			// Starts with an empty bag so Apply and Validating have somewhere to write even if the
			// host never assigns DataSource.
			_propertyBag = new PropertyBag();
			InitializeComponent ();
		}

		public bool CanClose
		{
			get
			{
				return true;
			}
		}

		public bool HasInfo
		{
			get
			{
				return false;
			}
		}

		public int HelpID
		{
			get
			{
				return 0;
			}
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

        #region ITaskControl Members

        bool ITaskControl.Closing()
        {
            return true;
        }

        void ITaskControl.Apply()
        {
            double minimumEpochDuration;

            // A duration that fails to parse or parses as NaN leaves the stored value as it was,
            // while the checkbox state below is written every time.
            if (Utilities.TryParseInvariant(txtMinimumEpoch.Text, out minimumEpochDuration)
                && !double.IsNaN(minimumEpochDuration))
            {
                _propertyBag["MinimumEpochDuration"] = minimumEpochDuration;
            }
            _propertyBag["UseGroupColors"] = chkUseGroupColors.Checked;
        }

        #endregion

        #region ITaskPaneActionsMembers

        public object DataSource
        {
            get { return _propertyBag; }
            set
            {
                // Anything that is not a PropertyBag, null included, is ignored and the current
                // bag is kept.
                if (value is PropertyBag)
                {
                    _propertyBag = value as PropertyBag;
                }
            }
        }

        public IWorkspace Workspace
        {
            set { _workspace = value; }
            get { return _workspace; }
        }

        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
            {
                DataSourceChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Event Handlers

        void OnLoad(object sender, EventArgs e)
        {
            // Without a workspace or bag the controls keep their designer state.
            if ((_workspace != null) && (_propertyBag != null))
            {
                if (_propertyBag.ValueExists("MinimumEpochDuration", typeof(double)))
                {
                    txtMinimumEpoch.Text = ((double)_propertyBag["MinimumEpochDuration"]).ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    // Falls back to 1.0 seconds, the lowest value Validating accepts; the checkbox
                    // has no fallback and keeps its designer state when no bool is stored.
                    txtMinimumEpoch.Text = "1.0";
                }
                if (_propertyBag.ValueExists("UseGroupColors", typeof(bool)))
                {
                    chkUseGroupColors.Checked = (bool)_propertyBag["UseGroupColors"];
                }
            }
        }

        void txtMinimumEpoch_TextChanged(object sender, EventArgs e)
        {
            // Fires on every text change, before validation runs, so listeners may see text that
            // later fails the range check.
            RaiseDataSourceChangedEvent();
        }

        void txtMinimumEpoch_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_propertyBag == null)
            {
                return;
            }

            double enteredDurationValue;
            if (Utilities.TryParseInvariant(txtMinimumEpoch.Text, out enteredDurationValue))
            {
                // Accepts from 1 up to but not including 36000 seconds: 1.0 and 35999.5 are
                // stored, 0.5 and 36000 are rejected. A valid entry reaches the bag here as soon
                // as focus leaves, before Apply runs.
                if ((enteredDurationValue >= 1.0) && (enteredDurationValue < 36000))
                {
                    _propertyBag["MinimumEpochDuration"] = enteredDurationValue;
                    errorProvider.Clear();
                }
                else
                {
                    errorProvider.SetError(txtMinimumEpoch, String.Format(Strings.MinimumEpochRangeError, 1, 36000));
                    // Cancelling holds focus in the text box until the entry is corrected.
                    e.Cancel = true;
                }
            }
            else
            {
                errorProvider.SetError(txtMinimumEpoch, Strings.MinimumEpochInvalidError);
                e.Cancel = true;
            }
        }

        void chkUseGroupColors_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

		#endregion
	}
}

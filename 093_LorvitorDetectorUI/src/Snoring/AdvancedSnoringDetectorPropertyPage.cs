/*
 * Lets the user edit an AdvancedSnoringDetectorSettings object. Setting DataSource stores the
 * object and copies its values into the text boxes, radio buttons and check boxes. Reading
 * DataSource first runs Apply, which writes the parsed control values back into that same object,
 * and then returns it. Every wired control edit raises DataSourceChanged so a host can react. The
 * shared text handler also writes the relative threshold into the settings at once and shows its
 * decibel equivalent.
 */
using System;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStrings;
using Lorvitor.Detectors.Snoring;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities;

namespace Lorvitor.DetectorUI.Snoring
{
	public partial class AdvancedSnoringDetectorPropertyPage : UserControl, ITaskControl, ITaskPaneActions
	{
		/// <summary>
		/// The object being edited; null until DataSource receives an
		/// AdvancedSnoringDetectorSettings. While it is null, Apply and UpdateControls do nothing.
		/// </summary>
		private AdvancedSnoringDetectorSettings m_oSnoreDetectorSettings;
		private IWorkspace m_oWorkspace;

		#region Construction

		public AdvancedSnoringDetectorPropertyPage()
		{
			InitializeComponent();

            // Replaces the designer texts with localized strings, appending ":" to field captions.
            grpSnore.Text = Strings.SnoreDetection + ":";
            lblShortestSnoreDuration.Text = Strings.ShortestSnoreDuration + ":";
            lblShortestSnoreDurationUnit.Text = lblLongestSnoreDurationUnit.Text = Strings.seconds;
            lblLongestSnoreDuration.Text = Strings.LongestSnoreDuration + ":";
            rdAbsoluteThreshold.Text = Strings.AbsoluteThreshold + ":";
            rdRelativeThreshold.Text = Strings.RelativeThreshold + ":";
            lblAbsoluteThresholdUnit.Text = Strings.Unit_Decibel;

            lblSnoreSettingsInfo.Text = "(" + Strings.TimesAveBackgroundActivity;
            grpSnoreTrain.Text = Strings.SnoreTrain;
            label9.Text = Strings.MinimumNoOfSnores + ":";

            groupBox1.Text = Strings.Validation;
            cbSynchronizeWithInhalation.Text = Strings.TestForInhalationOverlap;
            cbTestCenterFrequency.Text = Strings.TestCenterFreq;
            cbExcludeDuringMovement.Text = Strings.ExcludeDuringMovement;
		}

		#endregion

		#region Events

		public event EventHandler DataSourceChanged;

		/// <summary>
		/// Always returns true, so this page never blocks closing.
		/// </summary>
		public bool Closing()
		{
			return true;
		}

		public void Apply()
		{
			if (m_oSnoreDetectorSettings == null)
				return;

			double parsedValue;

			// Decimal fields are parsed with invariant culture. Text that fails to parse is
			// skipped, so the setting keeps its previous value.
			if (DoubleUtils.TryParseInvariant(tbShortestSnoreDuration.Text, out parsedValue))
			{
				m_oSnoreDetectorSettings.ShortestDuration = parsedValue;
			}

			if (DoubleUtils.TryParseInvariant(tbLongestSnoreDuration.Text, out parsedValue))
			{
				m_oSnoreDetectorSettings.LongestDuration = parsedValue;
			}

			// Only the absolute radio button is read; if it is unchecked, the type is Relative.
			m_oSnoreDetectorSettings.ThresholdType = rdAbsoluteThreshold.Checked ? SnoringThresholdType.Absolute : SnoringThresholdType.Relative;

            if (DoubleUtils.TryParseInvariant(tbxDynamicThreshold.Text, out parsedValue))
            {
                m_oSnoreDetectorSettings.DynamicThreshold = parsedValue;
            }
            
            if (DoubleUtils.TryParseInvariant(tbxAbsoluteThreshold.Text, out parsedValue))
			{
				m_oSnoreDetectorSettings.AbsoluteThreshold = parsedValue;
			}

			int iValue;
			// Parsed as an integer, so an entry such as "3.5" fails and the previous count is
			// kept.
			if ( int.TryParse( tbxMinimumNumberOfSnores.Text, out iValue ) )
			{
				m_oSnoreDetectorSettings.MinimumNumberOfSnores = iValue;
			}
			
			m_oSnoreDetectorSettings.ExcludeDuringMovement = cbExcludeDuringMovement.Checked;
			m_oSnoreDetectorSettings.SynchronizeWithInhalation = cbSynchronizeWithInhalation.Checked;
			m_oSnoreDetectorSettings.TestCenterFreqeucny = cbTestCenterFrequency.Checked;
		}

		/// <summary>
		/// Reading has a side effect: Apply commits the current control values before the object is
		/// returned.
		/// </summary>
		public object DataSource 
		{ 
			get 
			{ 
				this.Apply();
				return m_oSnoreDetectorSettings;
			}
			set
			{
				// The as-cast yields null for any other type, and UpdateControls then leaves the
				// controls as they are.
				m_oSnoreDetectorSettings = value as AdvancedSnoringDetectorSettings;
				UpdateControls();
			}
		}

        public IWorkspace Workspace
        {
            get { return m_oWorkspace; }
            set { m_oWorkspace = value; }
        }

		public void RaiseDataSourceChangedEvent()
		{
			if (DataSourceChanged != null)
				DataSourceChanged(this, EventArgs.Empty);
		}
		#endregion

		#region Updating UI
		private void UpdateControls()
		{
			if (m_oSnoreDetectorSettings == null)
				return;

			tbShortestSnoreDuration.Text = m_oSnoreDetectorSettings.ShortestDuration.ToString();
			tbLongestSnoreDuration.Text = m_oSnoreDetectorSettings.LongestDuration.ToString();

			tbxDynamicThreshold.Text = m_oSnoreDetectorSettings.DynamicThreshold.ToString();
			tbxAbsoluteThreshold.Text = m_oSnoreDetectorSettings.AbsoluteThreshold.ToString();
			tbxMinimumNumberOfSnores.Text = m_oSnoreDetectorSettings.MinimumNumberOfSnores.ToString();
			// Exactly one radio button ends up checked: any ThresholdType other than Absolute
			// shows Relative. Setting Checked fires the handlers, which raise DataSourceChanged.
			rdAbsoluteThreshold.Checked = m_oSnoreDetectorSettings.ThresholdType == SnoringThresholdType.Absolute;
			rdRelativeThreshold.Checked = m_oSnoreDetectorSettings.ThresholdType != SnoringThresholdType.Absolute;
			cbExcludeDuringMovement.Checked = m_oSnoreDetectorSettings.ExcludeDuringMovement;
			cbTestCenterFrequency.Checked = m_oSnoreDetectorSettings.TestCenterFreqeucny;
			cbSynchronizeWithInhalation.Checked = m_oSnoreDetectorSettings.SynchronizeWithInhalation;
		}


		#endregion

        #region ITaskPaneActions Members

        /// <summary>
        /// Fixed task-pane flags; HelpID 0 is returned for this page.
        /// </summary>
        public bool CanClose { get { return true; } }
        public bool HasInfo { get { return true; } }
        public int HelpID { get { return 0; } }
        public bool ShowNumber { get { return true; } }
        public bool CanCollapse { get { return true; } }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            grpSnoreTrain.AutoSize = true;
            base.OnLoad(e);
        }


		#region Control Events

		/// <summary>
		/// All five numeric boxes share this handler. Whichever box changed, only the relative
		/// threshold box is parsed and stored. The label shows 20·log10 of that value: for example,
		/// 2 gives about 6.02, displayed as "-6.02… dB)". NaN or values at or below zero clear the
		/// label, because the logarithm is undefined there.
		/// </summary>
		private void OnTextChanged(object sender, EventArgs e)
		{
			double parsedValue;

			if (DoubleUtils.TryParseInvariant(tbxDynamicThreshold.Text, out parsedValue))
			{
				m_oSnoreDetectorSettings.DynamicThreshold = parsedValue;
			}

			if (double.IsNaN(parsedValue) || parsedValue <= 0)
				lblAbsoluteValueInDecibels.Text = string.Empty;
			else
				lblAbsoluteValueInDecibels.Text = string.Format("-{0} {1})", 20 * Math.Log10(parsedValue), Strings.Unit_Decibel);

			RaiseDataSourceChangedEvent();
		}

		private void OnAbsoluteThresholdCheckedChanged(object sender, EventArgs e)
		{
			// The radio buttons are complementary: the checked one enables its own text box and
			// disables the other. A switch fires both handlers, so DataSourceChanged is raised
			// twice.
			tbxAbsoluteThreshold.Enabled = this.rdAbsoluteThreshold.Checked;
			tbxDynamicThreshold.Enabled = !this.rdAbsoluteThreshold.Checked;
			
			RaiseDataSourceChangedEvent();
		}

		private void OnRelativeThresholdCheckedChanged(object sender, EventArgs e)
		{
			tbxAbsoluteThreshold.Enabled = !this.rdRelativeThreshold.Checked;
			tbxDynamicThreshold.Enabled = this.rdRelativeThreshold.Checked;

			RaiseDataSourceChangedEvent();
		}

		private void cbCheckedChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}
		#endregion
    }
}

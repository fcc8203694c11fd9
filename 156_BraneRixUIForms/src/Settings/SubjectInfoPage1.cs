/*
 * Loads a subject's name, ID, social security number, date of birth, gender, height and weight
 * into the page's controls, marks the page dirty on any edit, and writes the values back to the
 * shared ISubjectInfo on apply. InitializeSettings fills the controls from the subject and clears
 * IsDirty last, because filling them fires the change handlers that set it. Height and weight are
 * shown in the workspace's unit system, and the same SystemUnits instance converts them back on
 * apply and for the BMI label. In cloud mode the built-in fields are made read-only or disabled.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using log4net;
using log4net.Core;

using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Mode = Lorvitor.ComponentModel.Mode;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.CommonImages;
using BraneRix.Licensing;
using Lorvitor.ParameterLibrary;
using Lorvitor.DataManagementFW;

using BraneRix.Statistics;
using static BraneRix.Statistics.Extensions;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.UI.Forms.Settings
{
	public partial class SubjectInfoPage1 : SettingsPage
	{
		readonly SystemUnits _units = new SystemUnits();
		private readonly bool _allowEditingOfID;
		private readonly ISubjectInfo _subjectInfo;
		private string _recId = string.Empty;
		private ILog _auditor = LogManager.GetLogger("AuditLogger");
		public SubjectInfoPage1(IWorkspace workspace, ISubjectInfo subjectInfo)
		{
			_subjectInfo = subjectInfo;
			InitializeComponent();

			if (workspace != null)
			{
				// The setting is stored as an int, 0 when absent, and must be set before the unit
				// labels below are filled.
				SystemUnits.UnitSystem unitSystem = (SystemUnits.UnitSystem)workspace.Application.Settings.GetIntValue("UnitSystem", 0);
				_units.System = unitSystem;
                // Without a workspace this stays false, so an ID that the subject marks read-only
                // cannot be edited.
                _allowEditingOfID = workspace.Application.Settings.GetBoolValue("AllowEditingOfPatientID", false);
				_recId = workspace.Recording?.Info?.RecID ?? string.Empty;
            }

			_heightLabel.Text = _units.LengthUnit;
			_weightLabel.Text = _units.WeightUnit;

		   _namePanelx.Visible = true;
			_genderPanelx.Visible = true;

			_genderGroupBox.Parent = _genderPanelx;

			// only for Lorvitor.ComponentModel.Mode.CloudMode
			if (Constants.Settings.CloudMode != Mode.CloudMode.None)
			{
				_idTextBox.ReadOnly = true;
				_allowEditingOfID = false;
				_firstNameTextBox.ReadOnly = true;
                _lastNameTextBox.ReadOnly = true;
                _socialSecurityNumberTextBox.ReadOnly = true;
				_dateOfBirthDateTimePicker.Enabled = false;
				_dateOfBirthRadio.Enabled = false;
				_birthNARadio.Enabled = false;
				_maleGender.Enabled = false;
				_femaleGender.Enabled = false;
				_unknownGender.Enabled = false;
				_weightTextBox.ReadOnly = true;
				_heightTextBox.ReadOnly = true;
			}

			// Unlike workspace, subjectInfo must not be null, since its SubjectGuid is read here.
			AddCustomProperties(workspace, _subjectInfo.SubjectGuid);
		}

		/// <summary>
		/// Matches both the page's own heading and the fixed "Patient" group.
		/// </summary>
		public override bool MatchesTabGroup(string tabGroup) => tabGroup == Heading || tabGroup == "Patient";

		public override Task OnApply()
		{
			ISubjectInfo subjectInfo = _subjectInfo;
			subjectInfo.FirstName = _firstNameTextBox.Text;
            subjectInfo.LastName = _lastNameTextBox.Text;
            subjectInfo.ID = _idTextBox.Text;
            subjectInfo.SocialSecurity = _socialSecurityNumberTextBox.Text;
			// The not-available radio wins over whatever the picker holds.
			if (_birthNARadio.Checked)
				subjectInfo.DateOfBirth = null;
			else
				subjectInfo.DateOfBirth = _dateOfBirthDateTimePicker.Value;
			// Gender falls to Unknown whenever neither male nor female is checked.
			if (_maleGender.Checked)
				subjectInfo.Gender = GenderType.Male;
			else
				subjectInfo.Gender = _femaleGender.Checked ? GenderType.Female : GenderType.Unknown;
			// Empty or unparsable text is stored as -1.0; a parsed value is converted from display
			// units.
			if (DoubleUtils.TryParseInvariant(_heightTextBox.Text, out var result))
			{
				subjectInfo.Height = _units.FromLength(result);
			}
			else
			{
				subjectInfo.Height = -1.0;
			}
			if (DoubleUtils.TryParseInvariant(_weightTextBox.Text, out result))
			{
				subjectInfo.Weight = _units.FromWeight(result);
			}
			else
			{
				subjectInfo.Weight = -1.0;
			}
            // Logs an audit entry only when something changed since the last load or apply.
            if (IsDirty)
            {
                _auditor.Logger.Log(null, Level.Finest, new { Message = "Patient info changed", RecID = _recId }, null);
            }
            IsDirty = false;
			return Task.CompletedTask;
		}

		public override Image Image => Images.User_3_32;

		public override string Heading => Lorvitor.CommonStrings.Strings.Patient;

		private void OnDateOfBirthValueChanged(object sender, EventArgs e)
		{
			// Picking a date implies the date is known, so the date radio is selected.
			_dateOfBirthRadio.Checked = true;
			_birthNARadio.Checked = false;
			IsDirty = true;
		}

		private void _heightTextBox_TextChanged(object sender, EventArgs e)
		{
			UpdateBMI();
			IsDirty = true;
		}

		private void UpdateBMI()
		{
			// BMI is shown only when both boxes parse; values are converted to base units first,
			// otherwise the label is cleared.
			if (DoubleUtils.TryParseInvariant(_heightTextBox.Text, out var result) && DoubleUtils.TryParseInvariant(_weightTextBox.Text, out var result2))
			{
				result = _units.FromLength(result);
				result2 = _units.FromWeight(result2);
				_bmiLabelValue.Text = _subjectInfo.CalculateBMI(result, result2).ToString();
			}
			else
				_bmiLabelValue.Text = "";
		}

		private void _weightTextBox_TextChanged(object sender, EventArgs e)
		{
			UpdateBMI();
			IsDirty = true;
		}

		protected override Task InitializeSettings()
		{
			ISubjectInfo subjectInfo = _subjectInfo;
			_firstNameTextBox.Text = subjectInfo.FirstName;
            _lastNameTextBox.Text = subjectInfo.LastName;
            _idTextBox.Text = subjectInfo.ID;
            // Read-only in cloud mode, or when the subject marks its ID read-only and editing is
            // not allowed.
            _idTextBox.ReadOnly = Constants.Settings.CloudMode != Mode.CloudMode.None || (subjectInfo.IDIsReadOnly && !_allowEditingOfID);
            _socialSecurityNumberTextBox.Text = subjectInfo.SocialSecurity;

			try
			{
				// Setting the picker's Value fires OnDateOfBirthValueChanged, which checks the
				// date radio, so the radio is set after the value. A value outside the picker's
				// range throws and is swallowed here.
				if (!subjectInfo.DateOfBirth.HasValue || subjectInfo.DateOfBirth.Value <= DateTime.MinValue ||
					subjectInfo.DateOfBirth.Value >= DateTime.MaxValue)
				{
					_dateOfBirthDateTimePicker.Value = new DateTime(1960, 1, 1);
					_birthNARadio.Checked = true;
				}
				else
				{
					_dateOfBirthDateTimePicker.Value = subjectInfo.DateOfBirth.Value;
					_dateOfBirthRadio.Checked = true;
				}
			}
			catch
			{
			}

			if (subjectInfo.Gender == GenderType.Male)
			{
				_maleGender.Checked = true;
			}
			else if (subjectInfo.Gender == GenderType.Female)
			{
				_femaleGender.Checked = true;
			}
			else
			{
				_unknownGender.Checked = true;
			}
			if (subjectInfo.IsWeightValid)
			{
				// Shown with one decimal in display units; an invalid value leaves the box as it
				// was.
				_weightTextBox.Text = _units.ToWeight(subjectInfo.Weight).ToString("F1");
			}
			if (subjectInfo.IsHeightValid)
			{
				_heightTextBox.Text = _units.ToLength(subjectInfo.Height).ToString("F1");
			}
			if (subjectInfo.IsHeightValid && subjectInfo.IsWeightValid)
			{
				_bmiLabelValue.Text = subjectInfo.BMI.ToString();
			}
			// Cleared last, because the assignments above raise the handlers that set it.
			IsDirty = false;
			return Task.CompletedTask;
		}

		private void TextBox_TextChanged(object sender, EventArgs e)
		{
			IsDirty = true;
		}
		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			IsDirty = true;
		}
	}
}

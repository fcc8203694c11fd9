/*
 * Fills the patient section of a report with the current recording's subject data each time the
 * section formats. The designer part hooks the PatientInfo section's Format event to
 * OnSectionFormatData, which reads everything through Context, so Context must be set before the
 * report runs. Height and weight are converted to the unit system stored in application settings.
 */
using System;
using System.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BraneRix.PSGReportParts
{
  /// <summary>
	/// Summary description for PatientInfoSubReport.
	/// </summary>
	public partial class PatientInfoSubReport : ActiveReport, IReportPart
	{
    /// <summary>
    /// Null until assigned through Context; the format handler reads it without a null check.
    /// </summary>
    private IReportContext _context = null;

	  public PatientInfoSubReport()
		{
			InitializeComponent();
		}


    public bool KeepWithNext
    {
      get { return false; }
    }


    void OnSectionFormatData(object sender, System.EventArgs e)
    {
      IRecordingInfo info = Context.Workspace.Recording.Info;
      _nameTextBox.Text = info.SubjectInfo.GetFullName(false);
      _idTextBox.Text = info.SubjectInfo.ID;
      _cityTextBox.Text = info.SubjectInfo.City;      
      _zipCodeTextBox.Text = info.SubjectInfo.PostalCode;
      _emailTextBox.Text = info.SubjectInfo.Email;
      _phoneTextBox.Text = info.SubjectInfo.Phone;
      _addressTextBox.Text = info.SubjectInfo.Address;
      // Date of birth and age are assigned only when present, so otherwise those boxes are left
      // unset.
      if (info.SubjectInfo.DateOfBirth != null)
        _dateOfBirthTextBox.Value = info.SubjectInfo.DateOfBirth.Value;
      // RecordingStart only gates this; the age itself is computed at today's date.
      if ((info.RecordingStart != null) && (info.SubjectInfo.GetAgeAt(DateTime.Today) != null))
        _ageTextBox.Value = info.SubjectInfo.GetAgeAt(DateTime.Today).Value;


      SystemUnits units = new SystemUnits();
      // Reads the stored integer under "UnitSystem", defaulting to Metric, and casts it to the
      // enum.
      units.System = (SystemUnits.UnitSystem)Context.Workspace.Application.Settings.GetIntValue(Schema.UnitSystem, (int)(SystemUnits.UnitSystem.Metric));

      _genderTextBox.Text = Utilities.GenderToString(info.SubjectInfo.Gender);
      // A height or weight of zero or less leaves its box blank; otherwise the converted value is
      // followed by a space and the unit name.
      if (info.SubjectInfo.Height > 0)
        _heightTextBox.Text = ReportFormat.Value0(units.ToLength(info.SubjectInfo.Height)) + Schema.Space + units.LengthUnit;
      if (info.SubjectInfo.Weight > 0)
        _weightTextBox.Text = ReportFormat.Value0(units.ToWeight(info.SubjectInfo.Weight)) + Schema.Space + units.WeightUnit;
      _BMITextBox.Text = ReportFormat.Value(info.SubjectInfo.BMI);
    }


    public IReportContext Context
    {
      get { return _context; }
      set { _context = value; }
    }
	}
}

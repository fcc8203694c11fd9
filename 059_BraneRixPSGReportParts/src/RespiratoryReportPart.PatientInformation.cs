/*
 * Fills the patient-information labels of the respiratory report from the subject and recording
 * data reached through the report context. The Context setter stores the field that
 * PopulatePatientInformation reads, so Context must be assigned before that method runs. Height
 * and weight are converted into the unit system chosen in the application settings before display.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.Chart;


using Lorvitor.ComponentModel;


using Lorvitor.ApplicationModel;


using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using UnitSystem = Lorvitor.ComponentModel.SystemUnits.UnitSystem;
using BraneRix.ReportEngine;
using BraneRix.Statistics;


#endregion

namespace BraneRix.PSGReportParts
{
	public partial class RespiratoryReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
	{
		#region IReportPeriodsProvider

		public StatsInPeriod StatsInPeriod { get; set; }

		#endregion

		#region IReportPart

		/// <summary>
		/// The stored context is dereferenced without null checks when the labels are populated.
		/// </summary>
		public IReportContext Context
		{
			get { return _context; }
			set { _context = value; }
		}

		#endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		void PopulatePatientInformation()
		{
			IRecordingInfo info = _context.Workspace.Recording.Info;
			_lastNameLabel.Text = info.SubjectInfo.LastName;
			_firstNameLabel.Text = info.SubjectInfo.FirstName;
			_dobLabel.Text = info.SubjectInfo.DateOfBirth == null ? BraneRix.ComponentModel.ReportFormat.Empty : info.SubjectInfo.DateOfBirth.Value.ToShortDateString();
			// The stored setting is an int cast to UnitSystem; when no setting exists, US (English)
			// units are used.
			UnitSystem unitSystem = (UnitSystem)(_context.Workspace.Application.Settings != null ? _context.Workspace.Application.Settings.GetIntValue("UnitSystem", (int)UnitSystem.US) : (int)UnitSystem.US);
			SystemUnits units = new SystemUnits(unitSystem);
			// A height or weight of zero or less leaves that label's text unchanged.
			if (info.SubjectInfo.Height > 0)
			{
				_heightLabel.Text = ReportFormat.Value0(units.ToLength(info.SubjectInfo.Height)) + " " + units.LengthUnit.ToUpper();
			}
			if (info.SubjectInfo.Weight > 0)
			{
				_weightLabel.Text = ReportFormat.Value0(units.ToWeight(info.SubjectInfo.Weight)) + " " + units.WeightUnit.ToUpper();
			}
			DateTime? start = info.RecordingStart;
			// Age is cleared first so it stays blank when the recording start or the age is
			// unknown; when known, it is computed for today's date.
			_ageLabel.Text = BraneRix.ComponentModel.ReportFormat.Empty;
			if (start != null)
			{
				int? age = info.SubjectInfo.GetAgeAt(DateTime.Today);
				if (age != null)
				{
					_ageLabel.Text = age.Value.ToString();
				}
			}
			_bmiLabel.Text = ReportFormat.Value(info.SubjectInfo.BMI);
			_idNumberLabel.Text = info.SubjectInfo.ID;

			// For example, a recording from 23:00 to 06:30 shows its start date followed by
			// "23:00-06:30(7.5 HR)".
			_caseRecordedOnLabel.Text = String.Format("{0} {1}-{2}({3:F1} HR)", _context.Workspace.Recording.StartTime.ToShortDateString(), _context.Workspace.Recording.StartTime.ToString("HH:mm"), _context.Workspace.Recording.StopTime.ToString("HH:mm"), _context.Workspace.Recording.Duration.TotalHours);
		}
	}
}

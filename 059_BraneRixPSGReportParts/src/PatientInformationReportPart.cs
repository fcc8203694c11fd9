using System;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The patient information report part (written from its plugin, PatientInformationReportPartPlugin, and
    /// its editor, which saves "LastNameFirst"): the subject's name (last name first when set), ID, date of birth, age,
    /// gender, height, weight and BMI in the application's unit system, as the patient information sub-report fills them
    /// ("_name", "_id", "_dateOfBirth", "_age", "_gender", "_height", "_weight", "_bmi").
    /// </summary>
    public class PatientInformationReportPart : ActiveReport, IReportPart
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public PatientInformationReportPart()
        {
            Sections.Add(detail);
            ReportStart += OnReportStart;
        }

        public IReportContext Context { get; set; }

        public bool KeepWithNext
        {
            get { return false; }
        }

        private void OnReportStart(object sender, EventArgs e)
        {
            detail.Controls.Clear();
            ISubjectInfo subject = Context.Workspace.Recording.Info.SubjectInfo;
            bool lastNameFirst = Context.Properties.ValueExists("LastNameFirst", typeof(bool)) && (bool)Context.Properties["LastNameFirst"];
            var units = new SystemUnits { System = (SystemUnits.UnitSystem)Context.Workspace.Application.Settings.GetIntValue("UnitSystem", (int)SystemUnits.UnitSystem.Metric) };
            int? age = subject.GetAgeAt(DateTime.Today);
            string[,] rows =
            {
                { "_name", subject.GetFullName(lastNameFirst) },
                { "_id", subject.ID },
                { "_dateOfBirth", subject.DateOfBirth != null ? subject.DateOfBirth.Value.ToShortDateString() : "" },
                { "_age", age != null ? age.Value.ToString() : "" },
                { "_gender", Utilities.GenderToString(subject.Gender) },
                { "_height", subject.Height > 0 ? ReportFormat.Value0(units.ToLength(subject.Height)) + " " + units.LengthUnit : "" },
                { "_weight", subject.Weight > 0 ? ReportFormat.Value0(units.ToWeight(subject.Weight)) + " " + units.WeightUnit : "" },
                { "_bmi", ReportFormat.Value(subject.BMI) },
            };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                detail.Controls.Add(new Label { Name = "_label" + rows[i, 0], Text = rows[i, 0].Substring(1), Top = i * 0.2F, Width = 1.5F, Height = 0.2F });
                detail.Controls.Add(new TextBox { Name = rows[i, 0], Text = rows[i, 1], Left = 1.5F, Top = i * 0.2F, Width = 3F, Height = 0.2F });
            }
            detail.Height = rows.GetLength(0) * 0.2F;
        }
    }
}

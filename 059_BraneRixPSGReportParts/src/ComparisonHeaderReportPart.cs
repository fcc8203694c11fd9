using System;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The scoring comparison header report part (written from its plugin, ComparisonHeaderReportPartPlugin, a
    /// comparison part: the report viewer asks for the two scorings and keeps them in the workspace's properties
    /// SubjectScoring and ReferenceScoring, which the comparison parts read): the subject ("_subject"), the recording's
    /// start ("_recordingStart") and the compared scorings ("_subjectScoring", "_referenceScoring").
    /// </summary>
    public class ComparisonHeaderReportPart : ActiveReport, IReportPart
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public ComparisonHeaderReportPart()
        {
            Sections.Add(detail);
            ReportStart += OnReportStart;
        }

        public IReportContext Context { get; set; }

        public bool KeepWithNext
        {
            get { return true; }
        }

        private void OnReportStart(object sender, EventArgs e)
        {
            detail.Controls.Clear();
            IRecordingInfo info = Context.Workspace.Recording.Info;
            string[,] rows =
            {
                { "_subject", info.SubjectInfo.GetFullName(false) + " (" + info.SubjectInfo.ID + ")" },
                { "_recordingStart", info.RecordingStart != null ? info.RecordingStart.Value.ToString() : "" },
                { "_subjectScoring", Strings.Report_SubjectScoring + ": " + Context.Workspace.Properties.GetStringValue("SubjectScoring", String.Empty) },
                { "_referenceScoring", Strings.Report_ReferenceScoring + ": " + Context.Workspace.Properties.GetStringValue("ReferenceScoring", String.Empty) },
            };
            for (int i = 0; i < rows.GetLength(0); i++)
                detail.Controls.Add(new TextBox { Name = rows[i, 0], Text = rows[i, 1], Top = i * 0.2F, Width = 6.5F, Height = 0.2F });
            detail.Height = rows.GetLength(0) * 0.2F;
        }
    }
}

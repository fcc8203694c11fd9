/*
 * Describes the subject information report part, filed under the study summaries category, with
 * version 1.0.0 and its own thumbnail. CreateReportPart returns a new SubjectInfoSubreport without
 * passing it the workspace, so its Context has to be set by the caller before the report formats.
 * CreateEditor returns null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;


namespace BraneRix.TordeRex
{
    public sealed class SubjectInfoSubReportPlugin : ReportPartPlugin
    {
        public override Image Thumbnail
        {
            get { return Resources.PartSubjectInfo; }
        } 

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new SubjectInfoSubreport();
        }

        public override string ID
        {
            get { return "SS1.SubjectInfoSubReport"; }
        }

        public override string Name
        {
            get { return Strings.SubjectInfoSubreportName; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            return null;
        }

        public override string Category
        {
            get { return Strings.StudySummariesCategory; }
        }
    }
}

/*
 * Describes the subject notes report part to the report framework: its category, name, fixed ID
 * and version 1.0.0, with no thumbnail. Each CreateReportPart call ignores the workspace argument
 * and returns a new SubjectNotesSubReport. Each CreateEditor call returns a new
 * SubjectNotesSubReportEditor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.ReportingSheets
{
    public class SubjectNotesSubReportPlugin : ReportPartPlugin
    {
        public override String Category
        {
            get { return Strings.CategroryInformation; }
        }

        public override Image Thumbnail
        {
            get { return null; }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new SubjectNotesSubReport();
        }

        public override String ID
        {
			get { return "BraneRix.ReportPart.SubjectNotes"; }
        }

        public override String Name
        {
            get { return Strings.SubjectNotes; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            return new SubjectNotesSubReportEditor();
        }
    }
}

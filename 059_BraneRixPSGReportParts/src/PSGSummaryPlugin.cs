/*
 * Describes the sleep-category PSG summary report part, returning fixed identity values and
 * creating a new PSGSummarySubReport on each request; it has no thumbnail and no editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.UI.Forms;

namespace BraneRix.PSGReportParts
{
    public class PSGSummaryPlugin : ReportPartPlugin
    {
        #region ReportPartPlugin Members

        public override string Category
        {
            get { return Strings.CategorySleep; }
        }

        public override Image Thumbnail
        {
            get { return null; }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace is ignored; every call yields a separate sub-report.
            return new PSGSummarySubReport();
        }

        public override string ID
        {
            get { return "BraneRix.ReportPart.SleepFirstPageSummary"; }
        }

        public override string Name
        {
            get { return Strings.PSGSummary; }
        }

        public override Version Version
        {
            // A two-part Version, so its Build and Revision read as -1 rather than 0.
            get { return new Version(1, 0); }
        }

        public override Control CreateEditor()
        {
            return null;
        }

        #endregion
    }
}

/*
 * Describes an apnea statistics report part to the host through fixed metadata, and creates a new
 * ApneaStatisticsReportPart on each CreateReportPart call without passing it the workspace.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Windows.Forms;
using System.Drawing;


namespace BraneRix.PSGReportParts
{
    public sealed class ApneaStatisticsReportPartPlugin : ReportPartPlugin
    {
        public override string Category
        {
            get { return CommonStrings.Strings.CategoryRespiratory; }
        }
        public override System.Drawing.Image Thumbnail
        {
            get { return Properties.Resources.ApneaInfo; }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new ApneaStatisticsReportPart();
        }

        public override string ID
        {
            // The ID is a constant literal, unlike Name and Category, which are read from
            // CommonStrings.
            get { return "BraneRix.ReportPart.ApneaStatisticsReportPart"; }
        }

        public override string Name
        {
            get { return CommonStrings.Strings.Report_ApneaStatisticsName; }
        }

        public override Version Version
        {
            // Each read builds a new Version instance with the value 1.0.0.
            get { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            return null;
        }
    }
}

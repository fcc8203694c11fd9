/*
 * Describes the CPAP overview report part to the host through its category, ID, name and version,
 * and builds a new part on each request; it supplies no thumbnail or editor.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.PSGReportParts
{
    public sealed class CPAPOverviewReportPartPlugin : ReportPartPlugin
    {
        public override string Category
        {
            get
            {
                return CommonStrings.Strings.CategoryFlowGenerator;
            }
        }

        public override System.Drawing.Image Thumbnail { get { return null; } }

        /// <summary>
        /// The workspace argument is ignored, and each call returns a separate new part.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            CPAPOverviewReportPart part = new CPAPOverviewReportPart();

            return part;
        }

        public override string ID => "BraneRix.ReportPart.CPAPOverview";
        public override string Name => CommonStrings.Strings.Report_CPAPOverview;
        public override Version Version => new Version(1, 0, 0);

        /// <summary>
        /// Returns null, so this part provides no editor control.
        /// </summary>
        public override Control CreateEditor()
        {
            return null;
        }
    }
}

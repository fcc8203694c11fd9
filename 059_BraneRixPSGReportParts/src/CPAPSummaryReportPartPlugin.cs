/*
 * Describes the first CPAP summary report part type, grouped under the flow generator category
 * alongside the sequence and second summary plugins. It exposes a fixed ID, a localized name,
 * version 1.0.0 and no thumbnail image. Its factory methods return a new CPAPSummaryReportPart or
 * CPAPReportPartEditor on every call.
 */
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
    public sealed class CPAPSummaryReportPartPlugin : Lorvitor.ApplicationModel.ReportPartPlugin
    {
        #region Overrides of ReportPartPlugin

        public override string Category
        {
            get { return Strings.CategoryFlowGenerator; }    
        }

        public override Image Thumbnail
        {
            get { return null; }
        }

        public override Lorvitor.ApplicationModel.IReportPart CreateReportPart(Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            return new CPAPSummaryReportPart();
        }

        public override string ID
        {
            // Differs from the second summary plugin's ID only by its missing trailing 2.
            get { return "BraneRix.ReportPart.CPAPSummaryReport"; }
        }

        public override string Name
        {
            get { return Strings.Report_CPAPSummary; }
        }

        public override System.Version Version
        {
            get { return new System.Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            // The editor keeps CPAP.Resolution and CPAP.MinimumSegmentDuration as doubles in a
            // PropertyBag.
            return new CPAPReportPartEditor();
        }
        #endregion
    }
}

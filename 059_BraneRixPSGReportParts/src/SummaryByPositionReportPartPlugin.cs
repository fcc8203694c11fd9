/*
 * Describes a respiration-category report part as a plugin: it supplies a localized name, a
 * thumbnail image, a fixed identifier and version, and builds a new summary-by-position report
 * part on request.
 */
using System;
using System.Windows.Forms;
using BraneRix.Statistics;
using BraneRix.PSGReportParts.Properties;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DetectorLibrary;
using BraneRix.ParameterLibrary;

namespace BraneRix.PSGReportParts
{
    public sealed class SummaryByPositionReportPartPlugin : ReportPartPlugin
    {
        public override string Category
        {
            get
            {
                return BraneRix.CommonStrings.Strings.CategoryRespiration;
            }
        }
        public override System.Drawing.Image Thumbnail
        {
            get { return Resources.SummarybyPosition; }
        }
        /// <summary>
        /// The workspace argument is not used, and each call returns a new report part instance.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new SummaryByPositionReportPart();
        }
        public override string ID
        {
            // Unlike Name, this identifier is a constant string and does not depend on the
            // localized resources.
            get { return "BraneRix.ReportPart.SummaryByPositionReportPart"; }
        }
        public override string Name
        {
            get { return BraneRix.CommonStrings.Strings.Report_SummaryByPosition; }
        }
        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }
        /// <summary>
        /// Returns null, so this plugin supplies no editor control.
        /// </summary>
        public override Control CreateEditor()
        {
            return null;
        }
    }
}

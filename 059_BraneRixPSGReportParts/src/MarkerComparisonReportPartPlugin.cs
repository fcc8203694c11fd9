/*
 * Registers the marker comparison part with the report framework. It gives a category, a localized
 * name, a fixed ID and a version, supplies no thumbnail, marks itself as a comparison part, and
 * creates an editor control.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
    public sealed class MarkerComparisonReportPartPlugin : ReportPartPlugin
    {
        public override string Category
        {
            get { return Strings.CategoryScoringComparison; }
        }

        public override Image Thumbnail
        {
            get { return null; }
        }

        /// <summary>
        /// Each call returns a new part; its Context is not assigned here and must be set by the
        /// caller before the report runs.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new MarkerComparisonReportPart();
        }

        public override string ID
        {
            get  { return "BraneRix.ReportPart.MarkerComparison"; }
        }

        public override string Name
        {
            get { return Strings.Report_MarkerComparison; }
        }

        public override Version Version
        {
            get  { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            return new MarkerComparisonReportPartEditor();
        }

        public override bool ComparisonPart
        {
            get { return true; }
        }
    }
}

/*
 * Describes the comparison header report part to the host through fixed metadata and marks it as a
 * comparison part. Each CreateReportPart call returns a new ComparisonHeaderReportPart, and the
 * workspace argument is ignored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.PSGReportParts
{
    public sealed class ComparisonHeaderReportPartPlugin : ReportPartPlugin
    {
        #region Overrides of ReportPartPlugin

        public override string Category
        {
            get { return Strings.CategoryScoringComparison; }
        }

        public override Image Thumbnail
        {
            // No thumbnail image is supplied.
            get { return null; }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new ComparisonHeaderReportPart();
        }

        public override string ID
        {
            // The ID is a constant string, so renaming it would change the identity under which
            // this part is known.
            get { return "BraneRix.ReportPart.ComparisonHeader"; }
        }

        public override string Name
        {
            get { return Strings.Report_ComparisonHeader; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override System.Windows.Forms.Control CreateEditor()
        {
            // No editor control is offered for this part.
            return null;
        }

        public override bool ComparisonPart
        {
            get { return true; }
        }

        #endregion
    }
}

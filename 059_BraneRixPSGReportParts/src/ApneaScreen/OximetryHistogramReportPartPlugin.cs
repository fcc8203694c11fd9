/*
 * Describes the apnea-screen oximetry histogram report part, with a fixed identifier, a name and
 * category from resource strings, a thumbnail image and version 1.0.0, and creates the part itself
 * on request.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.Statistics;
using BraneRix.PSGReportParts.Properties;

namespace BraneRix.PSGReportParts.ApneaScreen
{
    public sealed class OximetryHistogramReportPartPlugin : ReportPartPlugin
    {
        #region Public Members

        public override string ID
        {
            // The ID is a literal, so it does not change with the resource strings used for Name
            // and Category.
            get { return "BraneRix.ReportPart.ApneaScreenOximetryHistogram"; }
        }

        public override string Name
        {
            get { return Strings.Report_ApneaScreenOximetryHistogramReport; }
        }

        public override string Category
        {
            get { return Strings.Report_ApneaScreenCategory; }
        }

        public override Image Thumbnail
        {
            get { return Resources.ApneaScreenOximetryHistogramReport; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace argument is not used, and each call returns a new instance.
            return new OximetryHistogramReportPart();
        }

        public override Control CreateEditor()
        {
            // No editor control is built, so callers always get null.
            return null;
        }
        #endregion
    }
}

/*
 * Describes a desaturation summary report part: category and thumbnail come from string and image
 * resources, while ID, name and version are fixed, and each factory call yields a new
 * DesaturationReportPart.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms;
using BraneRix.PSGReportParts.Properties;

namespace BraneRix.PSGReportParts
{
    public sealed class DesaturationReportPartPlugin : ReportPartPlugin
    {
        public override string Category
        {
            get
            {
                return Strings.Report_PulseOximetryCategory;
            }
        }

        public override System.Drawing.Image Thumbnail
        {
            get
            {
                return Resources.DesaturationSummary;
            }
        }

        /// <summary>
        /// The workspace argument is ignored, so every part is built the same way.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new DesaturationReportPart();
        }

        public override string ID
        {
            get { return "BraneRix.ReportPart.Desaturation"; }
        }

        public override string Name
        {
            get { return "Desaturation Summary"; }
        }

        public override Version Version
        {
            // Each read builds a new Version object with equal value.
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        /// Returns null, so no editor control is supplied.
        /// </summary>
        public override Control CreateEditor()
        {
            return null;
        }

    }
}

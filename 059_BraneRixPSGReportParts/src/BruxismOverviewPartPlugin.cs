/*
 * Registers a bruxism overview report part by exposing fixed descriptive metadata: category,
 * thumbnail image, ID, display name and version. It also acts as a factory that builds a fresh
 * report part instance whenever one is requested. No settings editor is supplied.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.CommonStrings;
using System.Drawing;

namespace BraneRix.PSGReportParts
{
    public sealed class BruxismOverviewPartPlugin : ReportPartPlugin
    {
        public override string Category
        {
            get
            {
                return Strings.Report_MovementPositionCategory;
            }
        }

        public override Image Thumbnail
        {
            get { return Properties.Resources.BruxismOverview; }
        }

        /// <summary>
        /// The workspace argument is not used, and each call returns a separate new part.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new BruxismOverviewReportPart();
        }

        public override string ID
        {
            get
            {
                return "BraneRix.ReportPart.BruxismOverview";
            }
        }

        public override string Name
        {
            get
            {
                return "Bruxism Overview";
            }
        }

        public override Version Version
        {
            get
            {
                // A new 1.0.0 Version object is built on every read.
                return new Version(1, 0, 0);
            }
        }

        /// <summary>
        /// Returning null means this plugin provides no editor control.
        /// </summary>
        public override Control CreateEditor()
        {
            return null;
        }
    }
}

/*
 * Registers the sleep summary report part with the host by overriding ReportPartPlugin members
 * that supply its category, thumbnail, display name, identifier and version, plus a factory that
 * builds the part.
 */
namespace BraneRix.PSGReportParts
{
    using BraneRix.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using BraneRix.PSGReportParts.Properties;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed class SleepSummaryReportPartPlugin : ReportPartPlugin
    {
        public override string Category
        {
            get { return Strings.CategorySleep; }
        }

        public override Image Thumbnail
        {
            get { return Resources.SleepSummary1; }
        }

        /// <summary>
        /// The workspace argument is not used; each call returns a new, separate part.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new SleepSummaryReportPart();
        }

        public override string ID
        {
            get { return "BraneRix.ReportPart.LorvitorSleepSummary"; }
        }

        public override string Name
        {
            get { return Resources.SleepSummary; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            // Returning null means this plugin provides no editor control.
            return null;
        }
    }
}

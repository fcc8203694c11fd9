using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.SignalProcessing;
using BraneRix.Statistics;
using System;
using System.Windows.Forms;
using CS = BraneRix.CommonStrings.Strings;
using psgReportParts = BraneRix.PSGReportParts.Properties;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// Plugin for the respiration overview report part
    /// </summary>
    public sealed class RespirationOverviewPartPlugin : ReportPartPlugin
    {
        /// <summary>
        /// Category your report part will fall under in the Plugin Manager
        /// </summary>
        public override string Category
        {
            get { return CS.CategoryRespiratory; } //CS is Common Strings
        }

        /// <summary>
        /// Thumbnail for the plugin, will show up in Plugin Manager and Editor if you have an editing UI
        /// </summary>
        public override System.Drawing.Image Thumbnail
        {
            // The resource key is spelled "Sumamry"; the name must match the .resx entry exactly
            // or the lookup fails.
            get { return psgReportParts.Resources.LorvitorRespSumamry; }
        }

        /// <summary>
        /// Creates a new instance of IReportPart from this plugin
        /// </summary>
        /// <returns>Instance of this plugin's report part</returns>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
			// Each call returns a new part, so report parts are never shared between callers; the
			// workspace argument is not used.
			return new RespirationOverviewReportPart();
        }

        /// <summary>
        /// Unique ID for part. Should be in this format [YourCompany].[Part].[Name]
        /// Example: "BraneRix.ReportPart.SleepOverview"
        /// </summary>
        public override string ID
        {
            // Other code may look this part up by this string, so changing it can orphan existing
            // references; keep the Company.Part.Name shape.
            get { return "BraneRix.ReportPart.LorvitorRespirationOverview"; }
        }

        /// <summary>
        /// Display name of plugin
        /// </summary>
        public override string Name
        {
            get { return CS.Report_RespirationOverviewName; }
        }

        /// <summary>
        /// Version of plugin [1.0.0]
        /// </summary>
        public override Version Version
        {
            // A new Version object is built on every read, so compare versions by value, not by
            // reference.
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        /// Inherited from ReportPartPlugin. This part has no editor, so null is returned.
        /// </summary>
        public override Control CreateEditor()
        {
            // Returning null tells the host there is no editing UI for this part.
            return null;
        }
    }
}

namespace BraneRix.PSGReportParts
{
    using System;
    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using System.Drawing;
    using System.Windows.Forms;

    using BraneRix.CommonStrings;

    /// <summary>
    /// Plugin class for BruxismSummaryPart
    /// </summary>
    public sealed class BruxismSummaryPartPlugin : ReportPartPlugin
    {
        /// <summary>
        /// Gets the ID for this plugin. Should be in the format similar to: Manufacturer.ModelNumber.PluginName.
        /// </summary>
        public override string ID
        {
            // This ID identifies the plugin and should stay unchanged once released, unlike the
            // display name.
            get { return "BraneRix.ReportPart.BruxismSummary"; }
        }
        /// <summary>
        /// Gets the name of this plugin.
        /// </summary>
        public override string Name
        {
            get { return "Bruxism Summary"; }
        }
        /// <summary>
        /// Gets the version of this plugin.
        /// </summary>
        public override Version Version
        {
            // A new Version instance is created on each read.
            get { return new Version(1, 0, 0); }
        }
        /// <summary>
        /// Gets the category of this report part plugin.
        /// </summary>
        public override string Category
        {
            // The category text comes from shared localized strings, so it follows the current UI
            // language.
            get { return Strings.Report_MovementPositionCategory; }
        }
        /// <summary>
        /// Gets the thumbnail image of this plugin.
        /// </summary>
        public override Image Thumbnail
        {
            get
            {
                return Properties.Resources.BruxismEpisodes;
            }
        }
        /// <summary>
        /// Creates the report part.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace argument is not used; every call returns a fresh part with no state
            // taken from the workspace.
            return new BruxismSummaryReportPart();
        }
        /// <summary>
        /// Creates the editor control.
        /// </summary>
        public override Control CreateEditor()
        {
            // Returning null means this part offers no editor control, so callers must handle a
            // null editor.
            return null;
        }
    }
}

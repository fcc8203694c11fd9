using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Drawing;
using BraneRix.UI.Forms;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// Plugin for the recording information report part.
    /// </summary>
    public sealed class RecordingInformationReportPartPlugin : ReportPartPlugin
    {
        /// <summary>
        /// Gets a value representing the category of this report part.
        /// </summary>
        public override string Category
        {
            get
            {
                // The category text comes from shared localized strings, so it follows the current
                // UI culture.
                return BraneRix.CommonStrings.Strings.CategoryInformation;
            }
        }

        /// <summary>
        /// Gets the thumbnail of this report part.
        /// </summary>
        public override Image Thumbnail
        {
            get
            {
                return BraneRix.PSGReportParts.Properties.Resources.LorvitorRecordingInfo;
            }
        }

        /// <summary>
        /// Creates this report part.
        /// </summary>
        /// <param name="workspace">The workspace containing this report part.</param>
        /// <returns>Created report part.</returns>
        public override IReportPart CreateReportPart( IWorkspace workspace )
        {
            // The workspace argument is not used; each call returns a new, independent report part
            // instance.
            return new RecordingInformationReportPart();
        }

        /// <summary>
        /// Create a report part editor, or null if none exists.
        /// </summary>
        /// <returns>The editor control, or null if none exists.</returns>
        public override Control CreateEditor()
        {
            // Returning null tells the host this report part has no editor control.
            return null;
        }

        /// <summary>
        /// Gets the ID of the plugin.
        /// </summary>
        /// <value>The ID of the plugin.</value>
        public override string ID
        {
            // This ID is a fixed string, so changing it makes the plugin a different one to
            // anything that looks plugins up by ID.
            get { return "BraneRix.ReportPart.LorvitorRecordingInformation"; }
        }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        public override string Name
        {
            get { return BraneRix.CommonStrings.Strings.Report_RecordingInformationName; }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public override Version Version
        {
            // A new Version object is created on every read; callers should compare by value, not
            // by reference.
            get { return new Version( 1, 0, 0 ); }
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGReportParts.Properties;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// Plugin that registers the patient information section with the report designer and supplies
    /// its settings panel.
    /// </summary>
    public sealed class PatientInformationReportPartPlugin : ReportPartPlugin
    {
        /// <summary>Gets the thumbnail image.</summary>
        /// <value>The thumbnail image.</value>
        public override Image Thumbnail
        {
            get { return Resources.LorvitorPatientInfo; }
        }

        /// <summary>Gets the category.</summary>
        /// <value>The category.</value>
        public override String Category
        {
            get { return Strings.CategoryInformation; }
        }

        /// <summary>Creates the report part.</summary>
        /// <param name="workspace">The workspace.</param>
        /// <returns>
        /// The new report part.
        /// </returns>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // Each call returns a new part and ignores the workspace argument, so parts never
            // share state through it.
            return new PatientInformationReportPart();
        }

        /// <summary>Gets the ID.</summary>
        /// <value>The ID.</value>
        public override String ID
        {
            // This ID is a fixed string rather than a localized one, so changing it would stop
            // existing reports from matching this plugin.
            get { return "BraneRix.ReportPart.LorvitorPatientInformation"; }
        }

        /// <summary>Gets the name.</summary>
        /// <value>The name.</value>
        public override String Name
        {
            get { return Strings.Report_PatientInformationName; }
        }

        /// <summary>Gets the version.</summary>
        /// <value>The version.</value>
        public override Version Version
        {
            // A new Version object is built on each read, so compare versions by value rather than
            // by reference.
            get { return new Version(1, 0, 0); }
        }

        /// <summary>Creates the editor.</summary>
        /// <returns>
        /// The editor.
        /// </returns>
        public override Control CreateEditor()
        {
            return new PatientInformationReportPartEditor();
        }
    }
}

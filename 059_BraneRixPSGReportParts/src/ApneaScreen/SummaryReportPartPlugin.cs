namespace BraneRix.PSGReportParts.ApneaScreen
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using BraneRix.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using ReportFormat = BraneRix.ComponentModel.ReportFormat;
    using BraneRix.PSGReportParts.Properties;

    /// <summary>
    /// Apnea Screen Summary Report part plugin.
    /// </summary>
    public sealed class SummaryReportPartPlugin : ReportPartPlugin
    {
        #region Properties

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public override string Category
        {
            get { return Strings.Report_ApneaScreenCategory; }
        }

        /// <summary>
        /// Gets a thumbnail image.
        /// </summary>
        /// <value>
        /// A thumbnail image.
        /// </value>
        public override Image Thumbnail
        {
            // The thumbnail comes from the assembly's embedded resources.
            get { return Resources.ApneaScreenSummaryReport; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates a report part.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <returns>
        /// The Report Part.
        /// </returns>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // A new SummaryReportPart is built on every call, and the workspace argument is not
            // used.
            return new SummaryReportPart();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the unique ID.
        /// </summary>
        /// <value>
        /// The unique ID.
        /// </value>
        public override string ID
        {
            // The ID is a fixed literal, unlike the localized category and name, so it stays the
            // same across languages; changing it breaks the match with any stored reference to
            // this part.
            get { return "BraneRix.ReportPart.ApneaScreenSummary"; }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public override string Name
        {
            get { return Strings.Report_ApneaScreenSummaryReport; }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public override Version Version
        {
            // A new Version instance is returned on each read, so compare by value, not by
            // reference.
            get { return new Version(1, 0, 0); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates the editor.
        /// </summary>
        /// <returns>An editor control.</returns>
        public override Control CreateEditor()
        {
            // Returning null means this part offers no settings editor.
            return null;
        }
        #endregion
    }
}

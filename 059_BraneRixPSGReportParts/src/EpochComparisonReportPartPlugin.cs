using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// Defines the plugin that provides the epoch comparison report part.
    /// </summary>
    public sealed class EpochComparisonReportPartPlugin : ReportPartPlugin
    {
        /// <summary>
        /// Gets the category where the plugin's functionality belongs to.
        /// </summary>
        public override string Category
        {
            get { return CommonStrings.Strings.CategoryScoringComparison; }
        }

        /// <summary>
        /// Gets the thumbnal associated with the plugin.
        /// </summary>
        public override Image Thumbnail
        {
            // No thumbnail is provided; callers receive null.
            get { return null; }
        }

        /// <summary>
        /// Creates a new instance of the report part associated with the plugin.
        /// </summary>
        /// <param name="workspace">The workspace to create the report part in.</param>
        /// <returns>A report part instance.</returns>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace argument is not used; every call returns a new, independent part
            // instance.
            return new EpochComparisonReportPart();
        }

        /// <summary>
        /// Gets the globally unique plugin identifier.
        /// </summary>
        public override string ID
        {
            // This identifier must stay constant across releases, because it is what identifies
            // the part as globally unique rather than its localized name.
            get { return "BraneRix.ReportPart.EpochComparison"; }
        }


        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        public override string Name
        {
            get { return CommonStrings.Strings.Report_EpochComparison; }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        /// Creates an editor control used to modify the context of the plugin.
        /// </summary>
        /// <returns>An editor control.</returns>
        public override Control CreateEditor()
        {
            // Returning null means the part has no editor, so there are no settings to change.
            return null;
        }

        /// <summary>
        /// Marks this part as a comparison section, so it is listed with the other
        /// scoring-comparison parts rather than with ordinary report sections.
        /// </summary>
        public override bool ComparisonPart
        {
            get
            {
                return true;
            }
        }
    }
}

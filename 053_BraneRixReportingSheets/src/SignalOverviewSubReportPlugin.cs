using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.ReportingSheets.Properties;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// Represents the plugin for the Signal Overview sub-report.
    /// </summary>
    public class SignalOverviewSubReportPlugin : ReportPartPlugin
    {
        /// <summary>
        /// Gets the category that the sub-report belongs to.
        /// </summary>
        /// <value>A <see cref="T:System.String"/> that represents the category that the sub-report belongs to.</value>
        public override string Category
        {
            get
            {
                return Strings.CategoryGraphs;
            }
        }

        /// <summary>
        /// Gets an image that represents the sub-report.
        /// </summary>
        /// <value>An <see cref="T:System.Drawing.Image"/> that represents the sub-report.</value>
        public override Image Thumbnail
        {
            get
            {
                return Resources.TrendOverview;
            }
        }

        /// <summary>
        /// Creates the the sub-report.
        /// </summary>
        /// <param name="workspace">The <see cref="T:BraneRix.ComponentModel.IWorkspace"/> that the sub-report belongs to.</param>
        /// <returns>A <see cref="T:BraneRix.ComponentModel.IReportPart"/> object that represents the sub-report.</returns>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace is not passed on; a new sub-report is made for each call.
            return new SignalOverviewSubReport();
        }

        /// <summary>
        /// Gets the unique identifier of the plugin.
        /// </summary>
        /// <value>A <see cref="T:System.String"/> that represents the unique identifier of the plugin.</value>
        public override string ID
        {
            // The identifier must stay stable, as report definitions refer to this part by it;
            // changing it would break existing sheets.
            get { return "BraneRix.ReportPart.TrendOverview"; }
        }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        /// <value>A <see cref="T:System.String"/> that represents the name of the plugin.</value>
        public override string Name
        {
            get { return Strings.TrendOverview; }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        /// <value>A <see cref="T:System.Version"/> object that represents the version of the plugin.</value>
        public override System.Version Version
        {
            get { return new System.Version(1, 0, 0); }
        }

        /// <summary>
        /// Creates the editor.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.Forms.Control"/> that represents the editor.</returns>
        public override Control CreateEditor()
        {
            // A new editor each call; the host must set its DataSource and Workspace before it
            // loads so saved graphs appear.
            return new SignalOverviewSubReportEditor();
        }
    }
}

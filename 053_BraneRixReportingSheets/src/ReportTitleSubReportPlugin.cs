/*
 * A plugin describes the report-title part to the host: its category, thumbnail, ID, display name
 * and version. Its two factories return a new ReportTitleSubReport and a new ReportTitleEditor on
 * each call.
 */
#region => Imports <=

using System;

using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.ReportingSheets.Properties;
using BraneRix.CommonStrings;

#endregion

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// This class will create a new instance of our ReportTitleSubReport.
    /// </summary>
    public class ReportTitleSubReportPlugin : ReportPartPlugin
    {
        #region -> Miscellaneous <-

        public override string Category
        {
            get { return Strings.CategroyGrouping; }
        }

        public override System.Drawing.Image Thumbnail
        {
            get { return Resources.ReportTitle; }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // A new part is created on every call, and its Context is left unset here.
            return new ReportTitleSubReport();
        }
        #endregion //  Miscellaneous

        #region => Overriden Properties <=
        public override string ID
        {
            // This fixed string identifies the plugin, so changing it changes how the part is
            // identified.
            get { return "BraneRix.ReportPart.ReportTitle"; }
        }

        public override string Name
        {
            get { return Strings.ReportTitleSubReport ; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            return new ReportTitleEditor();
        }
        #endregion
    }
}

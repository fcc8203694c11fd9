/*
 * Registers the analysis protocol report part with the host, giving its category, thumbnail, name,
 * identifier and version. On request it creates both the report part and its settings editor.
 */
using System;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Windows.Forms;
using BraneRix.ReportingSheets.Properties;
using DataDynamics.ActiveReports;

namespace BraneRix.ReportingSheets
{
    public class AnalysisProtocolSubReportPlugin : ReportPartPlugin
    {
         #region ReportPartPlugin Members

         public override string Category
         {
             get { return BraneRix.CommonStrings.Strings.CategroryInformation; }
         }

         public override Image Thumbnail
         {
             get { return BraneRix.ReportingSheets.Properties.Resources.AnalysisProtocol; }
         }

         #endregion

        #region IReportPartPlugin Members

        /// <summary>
        /// Returns a new AnalysisProtocolSubReport on every call. The workspace argument is not
        /// used; the part gets its data later through its Context.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new AnalysisProtocolSubReport();
        }

        public override string ID
        {
            get { return "BraneRix.ReportPart.AnalysisProtocol"; }
        }

        public override string Name
        {
            get { return BraneRix.CommonStrings.Strings.AnalysisProtocol; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        #endregion

        #region IPlugin Members

        /// <summary>
        /// Pairs the part with AnalysisProtocolSubReportEditor, whose Apply writes the settings
        /// this report reads.
        /// </summary>
        public override System.Windows.Forms.Control CreateEditor()
        {
            return new AnalysisProtocolSubReportEditor();
        }

        #endregion
    }
}

/*
 * Registers the RodentSleepEpisodeSummary report part with the host, following the same pattern as
 * RodentSleepEpisodeSummary2Plugin except for its ID, name and the report class it creates. Each
 * CreateReportPart call returns a new RodentSleepEpisodeSummary, the workspace argument goes
 * unused, and CreateEditor supplies no editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BraneRix.TordeRex
{
    public sealed class RodentSleepEpisodeSummaryPlugin : ReportPartPlugin
    {
        #region Constructors
        public RodentSleepEpisodeSummaryPlugin()
        { }
        #endregion

        #region ReportPlugin Members
        public override Image Thumbnail
        {
            get { return Properties.Resources.Report; }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        { 
            return new RodentSleepEpisodeSummary();
        }

        /// <summary>
        /// Constant ID string, different from the one RodentSleepEpisodeSummary2Plugin returns.
        /// </summary>
        public override string ID
        {
            get { return "EE473DD2-A4ED-402a-B36D-04C001A63EA1"; }
        }

        public override string Name
        {
            get { return Strings.RodentSleepEpisodeSummaryName; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            return null;
        }
        #endregion

        public override string Category
        {
            get { return Strings.SummariesCategory; }
        }

    }
}

/*
 * Registers the RodentSleepEpisodeSummary2 report part with the host. It gives a constant ID, the
 * name from Strings, version 1.0.0, the shared report thumbnail and the category from
 * Strings.SummariesCategory. Each CreateReportPart call returns a fresh report whose Context is
 * still unset, and no editor control is offered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.UI.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BraneRix.TordeRex
{
    public sealed class RodentSleepEpisodeSummary2Plugin : ReportPartPlugin
    {
        #region Constructors
        public RodentSleepEpisodeSummary2Plugin()
        { }
        #endregion

        #region ReportPlugin Members
        public override Image Thumbnail
        {
            get { return Properties.Resources.Report; }
        }

        /// <summary>
        /// The workspace argument is not used. The caller must assign Context on the returned part
        /// before it runs.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new RodentSleepEpisodeSummary2();
        }

        public override string ID
        {
            get { return "65B6C002-3226-4e3c-A2C0-E8E895C5EB96"; }
        }

        public override string Name
        {
            get { return Strings.RodentSleepEpisodeSummary2Name; }
        }

        public override Version Version
        {
            get { return new Version(1,0,0); }
        }

        /// <summary>
        /// No editor control is created for this part.
        /// </summary>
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

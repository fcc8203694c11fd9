/*
 * Describes the spike train summary report part to the host: its ID, version 1.0.0, localized
 * name, category and thumbnail. CreateReportPart ignores the workspace and returns a fresh
 * SpikeTrainSummary on each call, and CreateEditor returns null, so the part offers no settings
 * control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;


namespace BraneRix.TordeRex
{
    public sealed class SpikeTrainSummaryPlugin : ReportPartPlugin
    {
        public override Image Thumbnail
        {
            get { return Resources.PartSpikeTrainSummary; }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new SpikeTrainSummary();
        }

        public override string ID
        {
            get { return "SS1.SpikeTrainSummary"; }
        }

        public override string Name
        {
            get { return Strings.SpikeTrainSummaryName; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            return null;
        }

        public override string Category
        {
            get { return Strings.SpikeTrainSummariesCategory; }
        }
    }
}

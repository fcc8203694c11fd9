/*
 * Describes one report part to the host through fixed metadata: an ID, name, version, category and
 * thumbnail. It creates new SpikeTrainEpisodes instances on request and supplies no editor
 * control. The plugin holds no state of its own.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.ReportEngine;
using BraneRix.TordeRex;
using System.Drawing;
using System.Reflection.Emit;

namespace BraneRix.TordeRex
{
    public sealed class SpikeTrainEpisodesPlugin : ReportPartPlugin
    {
        public SpikeTrainEpisodesPlugin()
            : base()
        {
        }

        public override Image Thumbnail
        {
            get
            {
                return Resources.SpikeTrainEpisode;
            }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace argument is not used, and each call builds a separate new part.
            return new SpikeTrainEpisodes();
        }

        public override string ID
        {
            get { return "445107f5-7187-4172-ac45-3033e58b3df5"; }
        }

        public override string Name
        {
            get { return "Spike Train Episode"; }
        }

        public override Version Version
        {
            // A new Version object of 1.0.0 is built on every read.
            get { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            // Callers always receive null here, so no editor control comes from this plugin.
            return null;
        }

        public override string Category
        {
            get { return "Training"; }
        }
    }
}

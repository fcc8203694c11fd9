/*
 * Registers a report part plugin that builds a large-animal sleep statistics graph and supplies
 * the host with its category, thumbnail, identifier, display name and version.
 */
namespace BraneRix.LargeAnimals.Reports
{
    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using BraneRix.SignalProcessing;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed class LargeAnimalSleepStatisticsGraphPlugin : ReportPartPlugin
    {
        public LargeAnimalSleepStatisticsGraphPlugin()
        {
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // Each call builds a new graph, and the workspace argument is not passed on, so the
            // part is created without it.
            return new LargeAnimalSleepStatisticsGraph();
        }

        public override Control CreateEditor()
        {
            return null;
        }

        public override string Category
        {
            get
            {
                return StringResources.GetTitleText();
            }
        }

        public override Image Thumbnail
        {
            get
            {
                return ImageResources.GetFooterBitmap();
            }
        }

        public override string ID
        {
            get
            {
                // ID and Name are both read through StringDecoder from integer keys rather than
                // kept as string literals.
                return StringDecoder.Decode(-397766388);
            }
        }

        public override string Name
        {
            get
            {
                return StringDecoder.Decode(-397766197);
            }
        }

        public override Version Version
        {
            get
            {
                // Each read returns a new Version object, always 1.0.0.
                return new Version(1, 0, 0);
            }
        }
    }
}

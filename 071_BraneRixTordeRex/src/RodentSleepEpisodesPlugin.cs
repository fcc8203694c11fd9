/*
 * Describes one report part to a plugin host: a thumbnail image, a fixed identifier, a display
 * name, a version, a category, and a factory method that builds the part, with no editor control.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Drawing;
using System.Windows.Forms;
using System;
namespace BraneRix.TordeRex
{
    public sealed class RodentSleepEpisodesPlugin : ReportPartPlugin
    {
        public RodentSleepEpisodesPlugin()
        {
        }

        public override Image Thumbnail
        {
            get
            {
                return BraneRix.TordeRex.Properties.Resources.RodentSleep;
            }
        }

        /// <summary>
        /// The workspace argument is not used; every call returns a new RodentSleepEpisodes
        /// instance.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new RodentSleepEpisodes();
        }

        public override string ID
        {
            get
            {
                // A constant string, so every instance reports the same identifier.
                return "D8B3EBFE-2B62-4046-B997-3ED24F266E87";
            }
        }

        public override string Name
        {
            get
            {
                return "Rodent Sleep Episodes Analysis";
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }

        /// <summary>
        /// Returns null instead of an editor control.
        /// </summary>
        public override Control CreateEditor()
        {
            return null;
        }

        public override string Category
        {
            get
            {
                return "Body Temperature, Sleep, and Activity";
            }
        }
    }
}

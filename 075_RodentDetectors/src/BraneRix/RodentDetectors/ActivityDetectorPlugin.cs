/*
 * Registers the activity detector with the host application: it supplies display text, help ID and
 * version, and serves as the factory for the detector's settings, property page and the detector
 * itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.RodentDetectors
{
	public sealed class ActivityDetectorPlugin : AppDetectorPlugin
	{
        /// <summary>
        /// Constructs a detector plugin instance.
        /// </summary>
		public ActivityDetectorPlugin() : base()
		{
		}

		public override string Category { get { return TextResources.LocalizedText04; } }
        public override string ID { get { return AssemblyConstants.ID; } }
        public override int HelpID { get { return 1701; } }
        public Image Image { get { return TextResources.GetBitmap(); } }
        /// <summary>
        /// The version is built here as 2.0.0 rather than read from the assembly.
        /// </summary>
        public override Version Version { get { return new Version(2, 0, 0); } }
        public override string Name { get { return TextResources.LocalizedText02; } }

        public override DetectorSettings CreateSettings() { return new ActivitySettings(); }
        public override System.Windows.Forms.Control CreateUI() { return new ActivityPropertyPage(); }

        /// <summary>
        /// Each call returns a new detector, whose constructor validates a license.
        /// </summary>
        public override IDetector CreateDetector() { return new ActivityDetector(); }

        public override string Description
        {
            get { return TextResources.LocalizedText01; }
        }
    }
}

/*
 * Registers activity detection with the host. It supplies a fresh ActivityDetector,
 * ActivitySettings and ActivityPropertyPage on each Create call, so the detector, its settings and
 * its editor are separate objects for the host to pair. It also gives the movement category,
 * localized name and description, and a fixed version of 1.0.0.
 */
namespace BraneRix.PSGDetectors
{
 using BraneRix.ComponentModel;
 using BraneRix.CommonStrings;
 using System;
 using System.Windows.Forms;


	public sealed class ActivityDetectorPlugin : AppDetectorPlugin
	{
		public override string Category
		{
			get
			{
				return Strings.CategoryMovement;
			}
		}

		public ActivityDetectorPlugin()
		{
		}

		public override IDetector CreateDetector()
		{
			return new ActivityDetector();
		}

		public override DetectorSettings CreateSettings()
		{
			return new ActivitySettings();
		}

		public override Control CreateUI()
		{
			return new ActivityPropertyPage();
		}

		public override string ID
		{
			get
			{
				// The identifier comes from a resolved string rather than a resource, so unlike
				// the name and description it does not change with the UI language.
				return StringResolver.DecryptString(-1696396771);
			}
		}

		public override string Name
		{
			get
			{
				return Strings.ActivityDetectorName;
			}
		}

		public override Version Version
		{
			get
			{
				return new Version(1, 0, 0);
			}
		}

		public override string Description
		{
			get
			{
				return Strings.ActivityDescription;
			}
		}
	}
}

/*
 * Registers the advanced snoring detector in the respiration category. It pairs a generic
 * CompositeEventDetector with PhaseThresholdSettings and its own property page, so the snoring
 * behaviour rests on those settings rather than on a dedicated detector class.
 */
namespace BraneRix.PSGDetectors
{
 using BraneRix.ComponentModel;
 using BraneRix.CommonStrings;
 using System;
 using System.Windows.Forms;


	public class AdvancedSnoringDetectorPlugin : AppDetectorPlugin
	{
		public AdvancedSnoringDetectorPlugin()
		{
		}

		
		public override Control CreateUI()
		{
			return new AdvancedSnoringDetectorPropertyPage();
		}
		

		public override string Category
		{
			get
			{
				return Strings.CategoryRespiration;
			}
		}

		public override IDetector CreateDetector()
		{
			return new CompositeEventDetector();
		}

		public override DetectorSettings CreateSettings()
		{
			return new PhaseThresholdSettings();
		}

		public override string ID
		{
			get
			{
				return StringResolver.DecryptString(-1696396331);
			}
		}

		public override string Name
		{
			get
			{
				return Strings.SnoringDetector;
			}
		}

		public override Version Version
		{
			get
			{
				return new Version(1, 0, 0);
			}
		}
	}
}

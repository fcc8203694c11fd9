/*
 * Plugin descriptor for the sleep scoring detector: it creates a RodentSleepScoringDetector, its
 * default RodentSleepScoringSettings and a RodentSleepScoringPropertyPage for editing them, and
 * exposes localized name, category and description text, a help ID and version 2.0.0. The fixed ID
 * string is the key under which the application finds this plugin.
 */
namespace BraneRix.RodentDetectors
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Lorvitor.ComponentModel;
	using Lorvitor.ApplicationModel;

	public sealed class RodentSleepScoringDetectorPlugin : AppDetectorPlugin
	{
		#region Concrete implementation of DetectorPlugin

		#region Action buttons
		public override string Category
		{
			get { return TextResources.LocalizedText05; }
		}

		/// <summary>
		/// Each call returns a new detector, which validates its license in its constructor.
		/// </summary>
		public override IDetector CreateDetector()
		{
			return ( new RodentSleepScoringDetector() );
		}

		public override int HelpID
		{
			get { return ( 1703 ); }
		}

		public Image Image
		{
			get { return ( TextResources.GetBitmap() ); }
		}

		public override DetectorSettings CreateSettings()
		{
			return new RodentSleepScoringSettings();
		}
		#endregion
		#endregion

		#region concrete implmentation of IPlugin
		public override Control CreateUI()
		{
			return ( new RodentSleepScoringPropertyPage() );
		}
		#endregion

		#region Concrete implementatin of IPluginInfo

		public override string ID
		{
			get { return ( "{001CCB96-8A36-4249-AD03-A467CBAAAFEC}" ); }
		}

		public override string Name
		{
			get { return ( TextResources.LocalizedText13 ); }
		}

		public override Version Version
		{
			get { return ( new Version( 2, 0, 0 ) ); }
		}

		public override string Description
		{
			get { return TextResources.LocalizedText12; }
		}

		#endregion
	}
}

/*
 * Registers the tuning sheet as a tool sheet under the scoring detector's plugin ID. Both
 * CreateSheet overloads return a new RodentScoringTuningSheet for the given workspace, the second
 * also passing a name, and InstanceCount reports OnlyOne.
 */
namespace BraneRix.RodentDetectors
{
	using System;
	using Lorvitor.ComponentModel;
	using Lorvitor.ApplicationModel;

	public class RodentScoring2TuningSheetPlugin : SheetsPlugin
	{
		#region concrete implmentation of Iplugin
		public override string ID
		{
			get { return RodentScoring2DetectorPlugin.PLUGINID; }
		}

		public override string Name
		{
			get { return Strings.MS5_DETECTOR_NAME; }
		}

		public override Version Version
		{
			get { return new Version( 1, 0, 0 ); }
		}
		#endregion

		#region concrete implmentation of ISheetPlugin
		public override ISheet CreateSheet( IWorkspace workspace )
		{
			return new RodentScoringTuningSheet( workspace );
		}

		/// <summary>
		/// Same as the one-argument overload, but the sheet receives a name.
		/// </summary>
		public override ISheet CreateSheet( IWorkspace workspace, string name )
		{
			return new RodentScoringTuningSheet( workspace, name );
		}

		public override SheetCategory Category
		{
			get { return SheetCategory.Tool; }
		}

		public override System.Drawing.Image Thumbnail
		{
			get { return null; }
		}
		#endregion

		public override InstanceCount InstanceCount
		{
			get { return( InstanceCount.OnlyOne ); }
		}

		public override Type SheetType
		{
			get { return typeof( RodentScoringTuningSheet ); }
		}
	}
}

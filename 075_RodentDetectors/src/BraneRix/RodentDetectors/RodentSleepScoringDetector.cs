/*
 * Sleep scoring detector whose Initialize adds one RodentSleepScoringPhase built from the
 * detector's Settings; its constructor validates a license through BasicLicenseProvider.
 */
namespace BraneRix.RodentDetectors
{
	using System;
	using Lorvitor.ComponentModel;
	using System.ComponentModel;
	using BraneRix.Licensing;

	[PluginComponentAttribute( typeof( RodentSleepScoringDetectorPlugin ) )]
	[LicenseProvider( typeof( BasicLicenseProvider ) )]
	public class RodentSleepScoringDetector : DetectorBase<RodentSleepScoringSettings>, IDisposable
	{
		private License license = null;

		public RodentSleepScoringDetector()
			: base()
		{
			// LicenseManager.Validate throws a LicenseException when no valid license is granted;
			// Dispose releases the license once and later calls do nothing.
			this.license = LicenseManager.Validate( typeof( RodentSleepScoringDetector ), this );
		}

		public void Dispose()
		{
			if( license != null )
			{
				this.license.Dispose();
				this.license = null;
			}
		}

		#region concrete implementation of DetectorBase<>
		protected override void Initialize()
		{
            AddPhase(new RodentSleepScoringPhase(Settings));
		}
		#endregion
	}
}

/*
 * Holds the activity detector's tunable values, which default to 0.2 threshold, 30.0 join interval
 * and 1.0 minimum duration. It loads and saves them under keys shared between Load and Save, and
 * it declares the movement marker and input source the detector uses.
 */
namespace BraneRix.PSGDetectors
{
 using BraneRix.ComponentModel;
 using BraneRix.CommonStrings;
 using System;
 using System.Drawing;


	public class ActivitySettings : AppDetectorSettings
	{
		private double threshold = 0.2;

		private double joinInterval = 30.0;

		private double minimumDuration = 1.0;

		public ActivitySettings()
		{
		}

		protected override void Load()
		{
			// Each default passed here matches the field initializer, so a missing stored value
			// gives the same result as a new object.
			this.threshold = base.LoadIfExists(StringResolver.DecryptString(-1696396435), 0.2);
			this.joinInterval = base.LoadIfExists(StringResolver.DecryptString(-1696396419), 30.0);
			this.minimumDuration = base.LoadIfExists(StringResolver.DecryptString(-1696396408), 1.0);
		}

		protected override void Save()
		{
			// The key passed to each SaveIfDirty call must match the one read in Load, or a saved
			// value would never be read back.
			base.SaveIfDirty(StringResolver.DecryptString(-1696396435), this.threshold, 0.2);
			base.SaveIfDirty(StringResolver.DecryptString(-1696396419), this.joinInterval, 30.0);
			base.SaveIfDirty(StringResolver.DecryptString(-1696396408), this.minimumDuration, 1.0);
		}

		public double Threshold
		{
			get
			{
				return this.threshold;
			}
			set
			{
				this.threshold = value;
			}
		}

		public double MinimumDuration
		{
			get
			{
				return this.minimumDuration;
			}
			set
			{
				this.minimumDuration = value;
			}
		}

		public double JoinInterval
		{
			get
			{
				return this.joinInterval;
			}
			set
			{
				this.joinInterval = value;
			}
		}

		protected override void CreateMarkerDescriptions()
		{
			// Declares the single movement marker with an orange colour and a ten-second span.
			base.AddMarkerDescription(FullTypes.Activity.Movement, Strings.MovementMarkerName, Color.Orange, TimeSpan.FromSeconds(10.0), true, false);
		}

		protected override void CreateInputSources()
		{
			base.AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696396790), true));
		}

		protected override string GetSettingsSummary()
		{
			// Only Threshold and MinimumDuration go into the summary. JoinInterval is not shown.
			return string.Format(Strings.MovementDescription, this.Threshold, this.MinimumDuration);
		}
	}
}

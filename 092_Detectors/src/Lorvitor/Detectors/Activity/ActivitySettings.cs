/*
 * Holds the three activity values, declares the movement marker and the snoring-signal input, and
 * saves and restores the values under fixed keys. GetDetectorSpecificSettings and
 * ApplyDetectorSpecificSettings must use the same key strings. The fallback values in Apply repeat
 * the field initializers, so both places must change together.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Settings;

namespace Lorvitor.Detectors.Activity
{
	/// <summary>
	/// Settings class for use in the ActivityDetector.
	/// </summary>
	public class ActivitySettings : AppDetectorSettings
	{
		private double threshold = 0.2;
		private double minimumDuration = 1.0;
		private double joinInterval = 30;

		public double Threshold
		{
			get { return threshold; }
			set	{ threshold = value; }
		}

		public double MinimumDuration
		{
			get	{	return minimumDuration; }
			set { minimumDuration = value; }
		}

		public double JoinInterval
		{
			get { return joinInterval; }
			set { joinInterval = value; }
		}

		#region Overrides of DetectorSettings

		protected override void CreateMarkerDescriptions()
		{
			AddMarkerDescription(FullTypes.Activity.Movement, Strings.Movement, System.Drawing.Color.Orange, TimeSpan.FromSeconds(10), true, false);
		}

		protected override void CreateInputSources()
		{
		    AddInputSource(KnownInputs.Describe(Names.Streams.SnoringSignal, true));
        }

		/// <summary>
		/// The summary shows only Threshold and MinimumDuration; JoinInterval does not appear in
		/// it.
		/// </summary>
		protected override string GetSettingsSummary()
		{
			return String.Format(Strings.MovementDescription, Threshold, MinimumDuration);
		}

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            detectorSettingsDescription.Add("threshold", Threshold);
            detectorSettingsDescription.Add("joinInterval", JoinInterval);
            detectorSettingsDescription.Add("minimumDuration", MinimumDuration);
        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // A missing key gives back the same value as the field initializer, so a description
            // without joinInterval yields 30.
            Threshold = detectorSettingsDescription.LoadIfExists("threshold", 0.2);
            JoinInterval = detectorSettingsDescription.LoadIfExists("joinInterval", 30.0);
            MinimumDuration = detectorSettingsDescription.LoadIfExists("minimumDuration", 1.0);
        }

        #endregion
    }
}

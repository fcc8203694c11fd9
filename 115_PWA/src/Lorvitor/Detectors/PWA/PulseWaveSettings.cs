using Lorvitor.ComponentModel;
using static Lorvitor.CommonStrings.Strings;

namespace Lorvitor.Detectors.PWA
{
	/// <summary>
	/// Settings for the pulse wave detection.
	/// </summary>
	public class PulseWaveSettings : AppDetectorSettings
	{
		/// <summary>
		/// The default minimum drop.
		/// </summary>
		public const double DefaultMinimumDrop = 30.0;

		/// <summary>
		/// The default minimum recovery.
		/// </summary>
		public const double DefaultMinimumRecovery = 20.0;

		/// <summary>
		/// The default minimum event duration (in seconds).
		/// </summary>
		public const double DefaultMinimumEventDuration = 3.0;

		/// <summary>
		/// The default maximum event duration (in seconds).
		/// </summary>
		public const double DefaultMaximumEventDuration = 50.0;

		/// <summary>
		/// The default maximum event interval (in seconds).
		/// </summary>
		public const double DefaultMaximumEventInterval = 10;

		/// <summary>
		/// The default maximum difference between pulse waves. If difference is bigger, there should be no event score.
		/// </summary>
		public const double DefaultMaximumDifferenceBetweenPulseWaves = 5000;

		/// <summary>
		/// The default maximum pulse wave duration (in seconds).
		/// </summary>
		public const double DefaultMaximumPulseWaveDuration = 10.0;

		/// <summary>
		/// The default minimum allowed interval between two pwa events in seconds.
		/// </summary>
		public const double DefaultMinimumIntervalBetweenPulseWaves = 0.3;

		/// <summary>
		/// The default for including or excluding events during movement.
		/// </summary>
		public const bool DefaultExcludeDuringMovement = true;

		double minimumDrop;
		double minimumRecovery;
		double minimumEventDuration;
		double maximumEventDuration;
		double maximumPulseWaveDuration;
		double minimumIntervalBetweenPulseWaves;
		bool excludeDuringMovement;

		/// <summary>
		/// Initializes a new instance of the PulseWaveSettings class with default values.
		/// </summary>
		public PulseWaveSettings()
		{
			// Every field starts at its published default, so a settings object that is never
			// loaded still runs with the documented values.
			MinimumDrop = DefaultMinimumDrop;
			// With the default of 20, the scoring stop criterion described on MinimumRecovery is
			// 100 - 20 = 80.
			MinimumRecovery = DefaultMinimumRecovery;
			MinimumEventDuration = DefaultMinimumEventDuration;
			MaximumEventDuration = DefaultMaximumEventDuration;
			MaximumPulseWaveDuration = DefaultMaximumPulseWaveDuration;
			MinimumIntervalBetweenPulseWaves = DefaultMinimumIntervalBetweenPulseWaves;
			ExcludeDuringMovement = DefaultExcludeDuringMovement;
		}

		/// <summary>
		/// Gets or sets the minimum drop in mmHg from the isoelectric line.
		/// </summary>
		/// <value>The minimum drop.</value>
		public double MinimumDrop
		{
			get { return this.minimumDrop; }
			set { this.minimumDrop = value; }
		}

		/// <summary>
		/// Gets or sets the minimum recovery in percent of the maximum drop (100-value = scoring stop criterion).
		/// </summary>
		/// <value>The minimum recovery.</value>
		public double MinimumRecovery
		{
			get { return this.minimumRecovery; }
			set { this.minimumRecovery = value; }
		}

		/// <summary>
		/// Gets or sets the minimum event duration in seconds.
		/// </summary>
		/// <value>The minimum event duration.</value>
		public double MinimumEventDuration
		{
			get { return this.minimumEventDuration; }
			set { this.minimumEventDuration = value; }
		}

		/// <summary>
		/// Gets or sets the maximum event duration in seconds.
		/// </summary>
		/// <value>The maximum event duration.</value>
		public double MaximumEventDuration
		{
			get { return this.maximumEventDuration; }
			set { this.maximumEventDuration = value; }
		}

		/// <summary>
		/// Gets or sets the maximum pwa duration in seconds.
		/// </summary>
		/// <value>The maximum pwa duration.</value>
		public double MaximumPulseWaveDuration
		{
			get { return this.maximumPulseWaveDuration; }
			set { this.maximumPulseWaveDuration = value; }
		}

		/// <summary>
		/// Gets or sets the minimum interval in seconds between pwa events.
		/// </summary>
		/// <value>The minimum interval between pwa events.</value>
		public double MinimumIntervalBetweenPulseWaves
		{
			get { return this.minimumIntervalBetweenPulseWaves; }
			set { this.minimumIntervalBetweenPulseWaves = value; }
		}

		/// <summary>
		/// Gets or sets the flag for excluding events during movement.
		/// </summary>
		/// <value>The flag for excluding events during movement.</value>
		public bool ExcludeDuringMovement
		{
			get { return this.excludeDuringMovement; }
			set { this.excludeDuringMovement = value; }
		}

		/// <summary>
		/// This detector describes no marker types of its own here.
		/// </summary>
		protected override void CreateMarkerDescriptions()
		{
		}

		protected override void CreateInputSources()
		{
			// Only the pleth channel is described with true. The detection phase also declines to
			// run without it, while the other two channels are optional to that phase.
			AddInputSource(KnownInputs.Describe(PlethChannel, true));
			AddInputSource(KnownInputs.Describe(PulseWaveThresholdingSignalChannel, false));
			AddInputSource(KnownInputs.Describe(PlethSignalTypeChannel, false));
		}

		/// <summary>
		/// The keys written here must match the keys read in ApplyDetectorSpecificSettings,
		/// including MaximunmPulseWaveDurationSetting as spelled. Otherwise a stored value is
		/// ignored and its default is used instead.
		/// </summary>
		protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
		{
			detectorSettingsDescription.Add(MinimumDropSetting, this.MinimumDrop);
			detectorSettingsDescription.Add(MinimumRecoverySetting, this.MinimumRecovery);
			detectorSettingsDescription.Add(MinimumEventDurationSetting, this.MinimumEventDuration);
			detectorSettingsDescription.Add(MaximumEventDurationSetting, this.MaximumEventDuration);
			detectorSettingsDescription.Add(MaximunmPulseWaveDurationSetting, this.MaximumPulseWaveDuration);
			detectorSettingsDescription.Add(MinimumIntervalBetweenPulseWavesSetting, this.MinimumIntervalBetweenPulseWaves);
			detectorSettingsDescription.Add(ExcludeDuringMovementSetting, this.ExcludeDuringMovement);
		}

		/// <summary>
		/// Each key missing from the description falls back to its Default constant. The casts
		/// assume a stored value has the same type as the default: double for the durations, drop
		/// and recovery, and bool for ExcludeDuringMovement. Any other type makes the cast throw.
		/// </summary>
		protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
		{
			// The order of assignments does not matter, because no setter here reads another
			// property.
			this.MinimumDrop = (double)detectorSettingsDescription.LoadIfExists(MinimumDropSetting, PulseWaveSettings.DefaultMinimumDrop);
			this.MinimumRecovery = (double)detectorSettingsDescription.LoadIfExists(MinimumRecoverySetting, PulseWaveSettings.DefaultMinimumRecovery);
			this.MinimumEventDuration = (double)detectorSettingsDescription.LoadIfExists(MinimumEventDurationSetting, PulseWaveSettings.DefaultMinimumEventDuration);
			this.MaximumEventDuration = (double)detectorSettingsDescription.LoadIfExists(MaximumEventDurationSetting, PulseWaveSettings.DefaultMaximumEventDuration);
			this.MaximumPulseWaveDuration = (double)detectorSettingsDescription.LoadIfExists(MaximunmPulseWaveDurationSetting, PulseWaveSettings.DefaultMaximumPulseWaveDuration);
			this.MinimumIntervalBetweenPulseWaves = (double)detectorSettingsDescription.LoadIfExists(MinimumIntervalBetweenPulseWavesSetting, PulseWaveSettings.DefaultMinimumIntervalBetweenPulseWaves);
			// ExcludeDuringMovement defaults to true, so events during movement are excluded
			// unless a stored value turns this off.
			this.ExcludeDuringMovement = (bool)detectorSettingsDescription.LoadIfExists(ExcludeDuringMovementSetting, PulseWaveSettings.DefaultExcludeDuringMovement);
		}
	}
}

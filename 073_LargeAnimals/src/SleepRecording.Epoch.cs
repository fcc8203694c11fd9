// Written for this build (no part holds it): the other half of SleepRecording.Epoch, what its callers read. The
// recording's statistics (StatisticsPhase) and SleepStaging pair each value with the level it is weighed against:
// the epoch's band powers (summed for the baseline) are its PostureSpan, its EMG level (the lower mean, the threshold
// value) its MovementIndex, its CO2 level (the upper mean, the activity value) its TDM; the transcutaneous CO2 peak,
// which no statistic takes, is the ActigraphyLevel SleepStaging compares with the settings' BaseDuration.
internal sealed partial class SleepRecording
{
	internal sealed partial class Epoch
	{
		public double[] getEmgData() => _emgData;

		public double getAbsoluteDelta() => m_absoluteDelta;

		public double getAmplitude() => m_amplitudeMax;

		public double[] PostureSpan => _emgData;

		public double MovementIndex => m_absoluteDelta;

		public double TDM => m_amplitudeMax;

		public double ActigraphyLevel => m_zeroCutsRate;
	}
}

// Written from its callers: the other half of SleepRecording.Epoch, what its callers read. The
// recording's statistics (StatisticsPhase) and SleepStaging pair each value with the level it is weighed against:
// the epoch's band powers (summed for the baseline) are its PostureSpan, its EMG level (the lower mean, the threshold
// value) its MovementIndex, its CO2 level (the upper mean, the activity value) its TDM; the transcutaneous CO2 peak,
// which no statistic takes, is the ActigraphyLevel SleepStaging compares with the settings' BaseDuration.
internal sealed partial class SleepRecording
{
	internal sealed partial class Epoch
	{
		public double[] getEmgData()
		{
			return _emgData;
		}

		public double getAbsoluteDelta()
		{
			return m_absoluteDelta;
		}

		public double getAmplitude()
		{
			return m_amplitudeMax;
		}

		public double[] PostureSpan { get { return _emgData; } }

		public double MovementIndex { get { return m_absoluteDelta; } }

		public double TDM { get { return m_amplitudeMax; } }

		public double ActigraphyLevel { get { return m_zeroCutsRate; } }
	}
}

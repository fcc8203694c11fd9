/*
 * Builds a pulse wave detector from two phases, a threshold phase and a detection phase, added in
 * that order; both get the same settings and one PeriodBuffer instance created here, so any
 * periods one records are visible to the other.
 */
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;
using static Lorvitor.CommonStrings.Strings;

namespace Lorvitor.Detectors.PWA
{
	/// <summary>
	/// Detects pulse waves.
	/// </summary>
	public class PulseWaveDetector : DetectorBase<PulseWaveSettings>
	{
		public PulseWaveDetector()
		{
		}

		protected override void Initialize()
		{
			PeriodBuffer pulseWavePeriodFinder = new PeriodBuffer();

			AddPhase(new PulseWaveThresholdPhase(Settings, pulseWavePeriodFinder));
			AddPhase(new PulseWaveDetectionPhase(Settings, pulseWavePeriodFinder));
		}
	}
}

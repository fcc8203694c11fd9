using BraneRix.ComponentModel;

namespace BraneRix.PSGDetectors {
    /// <summary>
    /// Detects pulse waves by looking for large enough drops in the pleth signal.
    /// </summary>
    public class PulseWaveDetector : DetectorBase<PulseWaveSettings> {

        /// <summary>
        /// Initializes the detector.
        /// </summary>
        protected override void Initialize () {
            // One checker instance is shared by both phases, so what the first phase records is
            // visible to the second. The order in which the phases are added matters for that.
            PeriodOverlapChecker scoreSet = new PeriodOverlapChecker();
            AddPhase (new PulseWavePhase (Settings, scoreSet));
            AddPhase (new PulseWavePhase2 (Settings, scoreSet));
        }
    }
}

using BraneRix.ComponentModel;

namespace BraneRix.PSGDetectors {
    /// <summary>
    /// Detects pulse artifacts.
    /// </summary>
    public class PulseArtifactDetector : DetectorBase<PulseArtifactSettings> {

        /// <summary>
        /// Initializes the detector.
        /// </summary>
        protected override void Initialize () {
            // The phase receives the same settings object the detector holds, so values edited on
            // the page are the ones the phase reads.
            AddPhase (new PulseArtifactPhase (Settings));
        }
    }
}

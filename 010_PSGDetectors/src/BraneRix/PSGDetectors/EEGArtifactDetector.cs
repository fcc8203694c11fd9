/*
 * Runs a single EEG artifact phase, which receives this detector's EEGArtifactSettings object
 * itself.
 */
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Phases;


namespace BraneRix.PSGDetectors
{
    public class EEGArtifactDetector : DetectorBase<EEGArtifactSettings>
    {
        public EEGArtifactDetector()
        {
        }

        protected override void Initialize()
        {
            this.AddPhase(new EegArtifactPhase(this.Settings));
        }
    }
}

/*
 * The detector registers exactly one phase, a PulseArtifactPhase built from this detector's own
 * Settings object.
 */
namespace Lorvitor.Detectors.PulseArtifact
{
    using Lorvitor.ComponentModel;
    using Lorvitor.CommonStrings;
    using Lorvitor.DetectorLibrary;

    public class PulseArtifactDetector : DetectorBase<PulseArtifactSettings>
    {
        protected override void Initialize()
        {
            this.AddPhase(new PulseArtifactPhase(this.Settings));
        }
    }
}

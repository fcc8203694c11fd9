/*
 * Sets up desaturation detection as two phases that share one XpneaLinkManager built from the
 * active scoring. An SpO2 artifact phase given the lowest saturation value runs first, then the
 * desaturation phase with the full settings.
 */
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Phases;
using BraneRix.DetectorLibrary.Components;
using Lorvitor.Detectors;


namespace Lorvitor.Detectors.Desaturation
{
    public class DesaturationDetector : DetectorBase<DesaturationDetectorSettings>
    {
        public DesaturationDetector()
        {
        }

        #region Initialize

        protected override void Initialize()
        {
            XpneaLinkManager linkManager = new XpneaLinkManager(Scorings.Active);

            AddPhase(new SpO2ArtifactPhase(Settings.Values.LowestSaturationValue, linkManager));
            AddPhase(new DesaturationDetectorPhase(Settings.Values, linkManager, true));
        }



        #endregion
    }
}

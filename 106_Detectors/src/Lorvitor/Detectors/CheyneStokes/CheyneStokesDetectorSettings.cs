/*
 * Settings for the Cheyne-Stokes detector that declare only the breath-rate input; no marker
 * descriptions are created and no detector-specific values are saved or loaded.
 */
using System.Xml.Serialization;
using Lorvitor.ComponentModel;

using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.CheyneStokes
{
    public class CheyneStokesDetectorSettings : AppDetectorSettings
    {


        public CheyneStokesDetectorSettings() { }



        protected override void CreateMarkerDescriptions()
        {
        }

        protected override void CreateInputSources()
        {
            // Passes true to Describe, where the flow-limitation settings pass false for the same
            // input.
            AddInputSource(KnownInputs.Describe(Constants.BreathRateInputName, true) );
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
        }
    }
}

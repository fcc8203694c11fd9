/*
 * Settings type for EEG sleep scoring whose four overrides are all empty. It adds no input
 * sources, no marker kinds and no settings of its own beyond what the base class supplies.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using System.Drawing.Design;
namespace BraneRix.PSGDetectors
{
    public class EEGSleepScoringDetectorSettings : AppDetectorSettings
    {
        public EEGSleepScoringDetectorSettings()
        {
        }
        /// <summary>
        /// Both descriptor overrides receive a DetectorSettingsDescription and leave it untouched.
        /// </summary>
        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            // not used
        }
        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            // not used
        }
        protected override void CreateMarkerDescriptions()
        {
            // not used
        }

        protected override void CreateInputSources()
        {
        }
    }
}

/*
 * Declares the Cheyne-Stokes detector's one input, "Respiration 2". The marker, Load and Save
 * overrides are empty, so this class registers no marker kinds and stores no values of its own.
 */
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.FullTypes;


namespace BraneRix.PSGDetectors.CheyneStokes
{
    public class CheyneStokesDetectorSettings : AppDetectorSettings
    {
        public CheyneStokesDetectorSettings()
        {
        }

      

        protected override void CreateMarkerDescriptions()
        {
          
        }

        protected override void CreateInputSources()
        {
             // CheyneStokesDetector passes this same channel name to each of its phases.
             AddInputSource(KnownInputs.Describe("Respiration 2", true));
        }


        #region Settings XML Persistence

        protected override void Load()
        {
        }

        protected override void Save()
        {
           
        }

        #endregion
    }
}

/*
 * Stores the flow limitation threshold, loading and saving it under the FLThreshold key with 0.15
 * as the default. It also declares the nasal input the task needs and formats a summary line from
 * the threshold.
 */
#region Using Directives

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

#endregion

namespace BraneRix.PSGDetectors
{
    public class FlowLimitationDetectorSettings : DetectorSettings
    {
        #region Members (4) 

        // Private Members (4) 

        private double flowLimitationTime = 40.0;
        private double flowLimitationWindowSize = 30.0;
        private double minimumFlowLimitionTime = 10.0;
        private double flThreshold = 0.15;

        #endregion Members 

        #region Properties (1) 

        // Public Properties (1) 

        public double FLThreshold
        {
            get { return flThreshold; }
            set { flThreshold = value; }
        }
        #endregion Properties 
        /// <summary>
        /// Load settings
        /// </summary>
        protected override void Load()
        {
            // A missing key gives 0.15, the same value the field starts with.
            flThreshold = LoadIfExists(KnownSettingKeys.FLThreshold, 0.15);
        }

        /// <summary>
        /// Save settings
        /// </summary>
        protected override void Save()
        {
            // Passes the same 0.15 default that Load uses.
            SaveIfDirty(KnownSettingKeys.FLThreshold, flThreshold, 0.15);
        }


        /// <summary>
        /// Tells what's needed to run the task.
        /// </summary>
        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe("Nasal", false));
        }

        protected override string GetSettingsSummary()
        {
            // The threshold is inserted into the localized protocol text, formatted by
            // string.Format with the current culture.
            return string.Format(Strings.Analysis_FlowLimitationProtocol, this.FLThreshold);
        }


    }
}

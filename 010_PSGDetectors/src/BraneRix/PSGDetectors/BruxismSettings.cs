/*
 * Holds the tuning values for bruxism detection and declares what the detector marks and reads.
 * The values are phasic duration, threshold, interval and event-count limits, tonic duration and
 * threshold limits, and a movement-exclusion flag. Each value lives in a private field whose
 * initializer matches the fallback given in Load and the reference value given in Save. A fresh
 * object and a loaded one with no stored entries therefore start from the same numbers. Load and
 * Save use key strings that equal the property names, and the two creation overrides register five
 * marker kinds and two input sources.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.FullTypes;
using BraneRix.CommonStrings;


namespace BraneRix.PSGDetectors
{
    public class BruxismSettings : AppDetectorSettings
    {
        public BruxismSettings()
        {
        }

        #region Private Members

        /// <summary>
        /// Default 0.25; the same number appears in the Load fallback and the Save reference value,
        /// so a change here must be made in all three places.
        /// </summary>
        private double phasicMinimumDuration = 0.25;
        private double phasicMaximumDuration = 2;
        private double phasicDetectionThreshold = 3.0;
        private double phasicMinimumInterval = 0.25;
        private double phasicMaximumInterval = 3.0;

        /// <summary>
        /// An int, unlike its neighbours; Load and Save pass the int literal 3, so the int
        /// overloads of LoadIfExists and SaveIfDirty are chosen.
        /// </summary>
        private int phasicMinimumNumberOfEvents = 3;


        /// <summary>
        /// Tonic limits are separate from the phasic ones; each default (2, 60, 2) is repeated as
        /// 2.0, 60.0 and 2.0 in Load and Save.
        /// </summary>
        private double tonicMinimumDuration = 2;
        private double tonicMaximumDuration = 60;
        private double tonicDetectionThreshold = 2;

        private bool excludeMovement = true;
        #endregion

        #region Public Members

        /// <summary>
        /// The setter stores the value as given, and nothing here keeps it at or below
        /// PhasicMaximumDuration.
        /// </summary>
        public double PhasicMinimumDuration
        {
            get
            {
                return phasicMinimumDuration;
            }
            set
            {
                phasicMinimumDuration = value;
            }
        }

        public double PhasicMaximumDuration
        {
            get
            {
                return phasicMaximumDuration;
            }
            set
            {
                phasicMaximumDuration = value;
            }
        }

        public double PhasicDetectionThreshold
        {
            get
            {
                return phasicDetectionThreshold;
            }
            set
            {
                phasicDetectionThreshold = value;
            }
        }

        public double PhasicMinimumInterval
        {
            get
            {
                return phasicMinimumInterval;
            }
            set
            {
                phasicMinimumInterval = value;
            }
        }

        public double PhasicMaximumInterval
        {
            get
            {
                return phasicMaximumInterval;
            }
            set
            {
                phasicMaximumInterval = value;
            }
        }

        public int PhasicMinimumNumberOfEvents
        {
            get
            {
                return phasicMinimumNumberOfEvents;
            }
            set
            {
                phasicMinimumNumberOfEvents = value;
            }
        }


        public double TonicMinimumDuration
        {
            get
            {
                return tonicMinimumDuration;
            }
            set
            {
                tonicMinimumDuration = value;
            }
        }

        public double TonicMaximumDuration
        {
            get
            {
                return tonicMaximumDuration;
            }
            set
            {
                tonicMaximumDuration = value;
            }
        }

        public double TonicDetectionThreshold
        {
            get
            {
                return tonicDetectionThreshold;
            }
            set
            {
                tonicDetectionThreshold = value;
            }
        }

        

        public bool ExcludeMovement
        {
            get
            {
                return excludeMovement;
            }
            set
            {
                excludeMovement = value;
            }
        }

        /// <summary>
        /// Every field is overwritten, so values set through the properties before Load runs are
        /// replaced; each second argument equals that field's initializer.
        /// </summary>
        protected override void Load()
        {
           
            phasicMinimumDuration = LoadIfExists("PhasicMinimumDuration", 0.25);
            phasicMaximumDuration = LoadIfExists("PhasicMaximumDuration", 2.0);
            phasicDetectionThreshold = LoadIfExists("PhasicDetectionThreshold", 3.0);
            phasicMinimumInterval = LoadIfExists("PhasicMinimumInterval", 0.25);
            phasicMaximumInterval = LoadIfExists("PhasicMaximumInterval", 3.0);
            // The int literal 3 selects the int overload, matching the field type.
            phasicMinimumNumberOfEvents = LoadIfExists("PhasicMinimumNumberOfEvents", 3);

           
            tonicMinimumDuration = LoadIfExists("TonicMinimumDuration", 2.0);
            tonicMaximumDuration = LoadIfExists("TonicMaximumDuration", 60.0);
            tonicDetectionThreshold = LoadIfExists("TonicDetectionThreshold", 2.0);      
            
            excludeMovement = LoadIfExists("ExcludeMovement", true);

        }

        /// <summary>
        /// Writes under exactly the keys Load reads; renaming a key in only one of the two methods
        /// would leave a stored value unread.
        /// </summary>
        protected override void Save()
        {
            SaveIfDirty("PhasicMinimumDuration", phasicMinimumDuration, 0.25);
            SaveIfDirty("PhasicMaximumDuration", phasicMaximumDuration, 2.0);
            SaveIfDirty("PhasicDetectionThreshold", phasicDetectionThreshold, 3.0);
            SaveIfDirty("PhasicMinimumInterval", phasicMinimumInterval, 0.25);
            SaveIfDirty("PhasicMaximumInterval", phasicMaximumInterval, 3.0);
            
            SaveIfDirty("PhasicMinimumNumberOfEvents", phasicMinimumNumberOfEvents, 3);

            SaveIfDirty("TonicMinimumDuration", tonicMinimumDuration, 2.0);
            SaveIfDirty("TonicMaximumDuration", tonicMaximumDuration, 60.0);
            SaveIfDirty("TonicDetectionThreshold", tonicDetectionThreshold, 2.0);
          
            SaveIfDirty("ExcludeMovement",excludeMovement,true);
        }


        #endregion

        /// <summary>
        /// Registers five marker kinds: three bruxism pattern kinds with a 5-second span, a burst
        /// kind with 1 second, and a teeth-grinding sound kind with 30 seconds; all pass false for
        /// both flags.
        /// </summary>
        protected override void CreateMarkerDescriptions()
        {
            AddMarkerDescription(Bruxism.Phasic, Strings.Phasic,Color.Salmon, 
                    TimeSpan.FromSeconds(5), false, false);
                
            AddMarkerDescription(Bruxism.Tonic, Strings.Tonic, Color.SeaGreen, 
                  TimeSpan.FromSeconds(5), false, false);

            AddMarkerDescription(Bruxism.Mixed, Strings.Mixed, Color.DarkBlue, 
                   TimeSpan.FromSeconds(5), false, false);

            AddMarkerDescription(BruxismBurst.Burst, Strings.Burst, Color.Blue, 
                   TimeSpan.FromSeconds(1), false, false); 

            AddMarkerDescription(Sounds.TeethGrinding, Strings.Bruxism_TeethGrinding,
                    Color.DarkGreen, TimeSpan.FromSeconds(30), false, false);

            

        }

        /// <summary>
        /// Two inputs are declared, and the second argument differs: true for EMG, false for
        /// Microphone.
        /// </summary>
        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe("EMG", true));
            AddInputSource(KnownInputs.Describe("Microphone", false));     
        }

        protected override string GetSettingsSummary()
        {
            System.Text.StringBuilder settingsText = new System.Text.StringBuilder();
            return settingsText.ToString();
        }

       

    }
}

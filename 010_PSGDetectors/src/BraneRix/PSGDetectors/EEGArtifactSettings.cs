/*
 * Holds the EEG artifact threshold, minimum duration and join interval. Each value is persisted
 * under a key equal to its property name, with the same default as its field initializer. The
 * class also registers one artifact marker kind and one input named "EEG ARTIFACT[F3-M2]".
 */
using System;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.FullTypes;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
    public class EEGArtifactSettings : AppDetectorSettings
    {
        public EEGArtifactSettings()
        {
        }

        #region Properties

        /// <summary>
        /// Stored unscaled; EEGArtifactPropertyPage shows it multiplied by 1000000, so 0.001
        /// appears as 1000.
        /// </summary>
        private double threshold = 0.001;
        private double minimumDuration = 1;
        private double joinInterval = 10;


        /// <summary>
        /// The key order differs from the field order, but each key feeds only its own field, so
        /// the order has no effect.
        /// </summary>
        protected override void Load()
        {
            threshold = this.LoadIfExists("Threshold", 0.001);
            joinInterval = this.LoadIfExists("JoinInterval", 10.0);
            minimumDuration = this.LoadIfExists("MinimumDuration", 1.0);
        }

        protected override void Save()
        {
            this.SaveIfDirty("Threshold", threshold, 0.001);
            this.SaveIfDirty("JoinInterval", joinInterval, 10.0);
            this.SaveIfDirty("MinimumDuration", minimumDuration, 1.0);
        }

        public double Threshold
        {
            get
            {
                return threshold;
            }
            set
            {
                threshold = value;
            }
        }

        public double MinimumDuration
        {
            get
            {
                return minimumDuration;
            }
            set
            {
                minimumDuration = value;
            }
        }

        public double JoinInterval
        {
            get
            {
                return joinInterval;
            }
            set
            {
                joinInterval = value;
            }
        }

        #endregion

        protected override void CreateMarkerDescriptions()
        {
            // A 10-second marker span, with the first flag true and the second false, as in the
            // desaturation marker.
            AddMarkerDescription(Signal.Artifact, Strings.ArtifactMarkerName, Color.Yellow, 
                        TimeSpan.FromSeconds(10), true, false);
        }

        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe("EEG ARTIFACT[F3-M2]", true));
        }
    }
}

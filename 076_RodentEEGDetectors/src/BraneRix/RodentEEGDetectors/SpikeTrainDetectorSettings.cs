/*
 * Holds the tunable parameters of a spike-train detector, with each default set in a field
 * initializer and repeated as the fallback when settings are loaded. ApplyDetectorSpecificSettings
 * reads every value from a DetectorSettingsDescription under a resolved key, and
 * GetDetectorSpecificSettings writes the same values back under the same keys, so a save followed
 * by a load round-trips. GetSettingsSummary turns the active values into display text,
 * CreateMarkerDescriptions registers the two marker kinds, and CreateInputSources registers the
 * single input that Channel later reads.
 */
using System;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DetectorLibrary;

namespace BraneRix.RodentEEGDetectors {
    /// <summary>
    /// Settings for the spike train detector
    /// </summary>
    public class SpikeTrainDetectorSettings : AppDetectorSettings {
        #region Private members

        /// <summary>
        /// False by default, so the dynamic threshold values are active and the summary shows them
        /// instead of the fixed pair.
        /// </summary>
        bool useFixedThreshold;
        bool useHpFilter;
        /// <summary>
        /// Spike duration and interval bounds are in seconds; the summary shows the two durations
        /// in milliseconds but the intervals unscaled.
        /// </summary>
        double minimumSpikeDuration = 0.001;
		double maximumSpikeDuration = 0.1;
		double minimumSpikeInterval = 0.05;
        double maximumSpikeInterval = 0.3;
        bool markIndividualSpikes = true;
        /// <summary>
        /// Fixed threshold and maximum are small values that the summary multiplies by 1,000,000,
        /// so 0.00020 displays as 200 and 0.001 as 1000.
        /// </summary>
        double fixedThreshold = 0.00020;
        double fixedMaximum = 0.001;
        /// <summary>
        /// Of the three dynamic values, only dynamicMinimumValue is scaled by 1,000,000 in the
        /// summary; the threshold and maximum appear as plain numbers such as 3 and 20.
        /// </summary>
        double dynamicThreshold = 3;
		double dynamicMaximum = 20;
		double dynamicMinimumValue = 0.0001;
		/// <summary>
		/// Train-level limits: a minimum length in seconds, a gap used to merge neighbouring
		/// trains, and a spike count.
		/// </summary>
		double minimumTrainDuration = 0.5;
		double trainJoinInterval = 1;
        int minimumNumberOfSpikes = 4;

        #endregion

        /// <summary>
        /// Nothing to set here, because every default comes from the field initializers above.
        /// </summary>
        public SpikeTrainDetectorSettings() {
        }

        #region Public properties

        /// <summary>
        /// Duration of minimum accepted spike (sec)
        /// </summary>
        public double MinimumSpikeDuration {
            get { return minimumSpikeDuration; }
            set { minimumSpikeDuration = value; }
        }

        /// <summary>
        /// Duration of maximum accepted spike (sec)
        /// </summary>
        public double MaximumSpikeDuration {
            get { return maximumSpikeDuration; }
            set { maximumSpikeDuration = value; }
        }

        /// <summary>
        /// Minimum interval between spikes in a train (sec)
        /// </summary>
        public double MinimumSpikeInterval {
            get { return minimumSpikeInterval; }
            set { minimumSpikeInterval = value; }
        }

        /// <summary>
        /// Maximum interval between spikes in a train (sec)
        /// </summary>
        public double MaximumSpikeInterval {
            get { return maximumSpikeInterval; }
            set { maximumSpikeInterval = value; }
        }

        /// <summary>
        /// True to use fixed threshold and false to use dynamic threshold
        /// </summary>
        public bool UseFixedThreshold {
            get { return useFixedThreshold; }
            set { useFixedThreshold = value; }
        }

        /// <summary>
        /// True to mark each individual spike, in addition to spike train marker
        /// </summary>
        public bool MarkIndividualSpikes {
            get { return markIndividualSpikes; }
            set { markIndividualSpikes = value; }
        }

        /// <summary>
        /// Fixed value for spike threshold
        /// </summary>
        public double FixedThreshold {
            get { return fixedThreshold; }
            set { fixedThreshold = value; }
        }

        /// <summary>
        /// Fixed value for spike maximum
        /// </summary>
        public double FixedMaximum {
            get { return fixedMaximum; }
            set { fixedMaximum = value; }
        }

        /// <summary>
        /// Dynamic value for spike threshold
        /// </summary>
        public double DynamicThreshold {
            get { return dynamicThreshold; }
            set { dynamicThreshold = value; }
        }

        /// <summary>
        /// Dynamic value for spike maximum
        /// </summary>
        public double DynamicMaximum {
            get { return dynamicMaximum; }
            set { dynamicMaximum = value; }
        }

        /// <summary>
        /// Dynamic value for minimum threshold value
        /// </summary>
        public double DynamicMinimumValue {
            get { return dynamicMinimumValue; }
            set { dynamicMinimumValue = value; }
        }

        /// <summary>
        /// Minimum duration of a spike train (sec)
        /// </summary>
        public double MinimumTrainDuration {
            get { return minimumTrainDuration; }
            set { minimumTrainDuration = value; }
        }
        
        /// <summary>
        /// Minimum interval between spike trains, shorter trains will combine
        /// </summary>
        public double TrainJoinInterval {
            get { return trainJoinInterval; }
            set { trainJoinInterval = value; }
        }

        /// <summary>
        /// Minimum number of spikes in a train
        /// </summary>
        public int MinimumNumberOfSpikes {
            get { return minimumNumberOfSpikes; }
            set { minimumNumberOfSpikes = value; }
        }

        /// <summary>
        /// The name of the one input source, which the phase opens as its stream
        /// </summary>
        public string Channel { get { return InputSources[0].Name; } }

        /// <summary>
        /// Stored and loaded like the other flags, but GetSettingsSummary never mentions it.
        /// </summary>
        public bool UseHPFilter {
            get { return useHpFilter; }
            set { useHpFilter = value; }
        }
        #endregion

        /// <summary>
        /// Each property is loaded with a fallback that equals its field initializer, so a key
        /// absent from the description leaves the same default a new instance has. The keys must
        /// stay identical to those in GetDetectorSpecificSettings, or saved values would not be
        /// read back.
        /// </summary>
        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription) {
            MinimumSpikeDuration = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187530), 0.001);
            MaximumSpikeDuration = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187567), 0.1);
            MinimumSpikeInterval = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187572), 0.05);
            MaximumSpikeInterval = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187481), 0.3);
            UseFixedThreshold = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187518), false);
            FixedThreshold = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187398), 0.0002);
            MarkIndividualSpikes = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187409), true);
            FixedMaximum = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187446), 0.001);
            // The d suffix makes the fallback a double literal, matching the double property
            // instead of passing an int.
            DynamicThreshold = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187331), 3d);
            DynamicMaximum = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187372), 20d);
            DynamicMinimumValue = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187383), 0.0001);
			MinimumTrainDuration = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187293), 0.5);
			TrainJoinInterval = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187298), 1d);
			// The loaded value is cast to int before it is assigned to the integer spike count.
			MinimumNumberOfSpikes = (int)settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187210), 4);
			UseHPFilter = settingsDescription.LoadIfExists(StringResolver.ResolveString(2092187246), false);
		}

        /// <summary>
        /// Writes all fifteen values, in the same order and under the same resolved keys that
        /// ApplyDetectorSpecificSettings reads.
        /// </summary>
        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription) {
            settingsDescription.Add(StringResolver.ResolveString(2092187530), MinimumSpikeDuration);
            settingsDescription.Add(StringResolver.ResolveString(2092187567), MaximumSpikeDuration);
            settingsDescription.Add(StringResolver.ResolveString(2092187572), MinimumSpikeInterval);
            settingsDescription.Add(StringResolver.ResolveString(2092187481), MaximumSpikeInterval);
            settingsDescription.Add(StringResolver.ResolveString(2092187518), UseFixedThreshold);
            settingsDescription.Add(StringResolver.ResolveString(2092187398), FixedThreshold);
			settingsDescription.Add(StringResolver.ResolveString(2092187409), MarkIndividualSpikes);
            settingsDescription.Add(StringResolver.ResolveString(2092187446), FixedMaximum);
            settingsDescription.Add(StringResolver.ResolveString(2092187331), DynamicThreshold);
            settingsDescription.Add(StringResolver.ResolveString(2092187372), DynamicMaximum);
            settingsDescription.Add(StringResolver.ResolveString(2092187383), DynamicMinimumValue);
            settingsDescription.Add(StringResolver.ResolveString(2092187293), MinimumTrainDuration);
            settingsDescription.Add(StringResolver.ResolveString(2092187298), TrainJoinInterval);
            settingsDescription.Add(StringResolver.ResolveString(2092187210), MinimumNumberOfSpikes);
            settingsDescription.Add(StringResolver.ResolveString(2092187246), UseHPFilter);
		}

        /// <summary>
        /// Builds a single line: the threshold part is appended without a line break, then the
        /// timing part is added with AppendLine, so the text ends in a newline.
        /// </summary>
        protected override string GetSettingsSummary() {
            StringBuilder sb = new StringBuilder();

            if (UseFixedThreshold) {
                // Only the fixed pair is formatted here, each scaled by 1,000,000; with the
                // defaults this passes 200 and 1000.
                sb.Append(string.Format(StringResolver.ResolveString(2092187260), 1000000 * FixedThreshold, 1000000 * FixedMaximum));
            }
            else {
				// With the defaults this passes 3, 20 and 100, because only the minimum value is
				// scaled.
				sb.Append(string.Format(StringResolver.ResolveString(2092184039), DynamicThreshold, DynamicMaximum, 1000000 * DynamicMinimumValue));
            }

			// The argument order puts the maximum before the minimum for both spike duration and
			// interval; durations are multiplied by 1000, so the defaults give 100 and 1, followed
			// by 0.3, 0.05, 4 and 0.5.
			sb.AppendLine(string.Format(StringResolver.ResolveString(2092183853),
				MaximumSpikeDuration * 1000, MinimumSpikeDuration * 1000, MaximumSpikeInterval, MinimumSpikeInterval, MinimumNumberOfSpikes, MinimumTrainDuration));

			return sb.ToString();
		}

        /// <summary>
        /// Registers one marker type for whole trains and one for single spikes, using different
        /// colours and default lengths of 10 seconds and 0.1 seconds; the first boolean argument is
        /// true only for the train marker.
        /// </summary>
        protected override void CreateMarkerDescriptions() {
            AddMarkerDescription(FullTypes.Spikes.Train, StringResolver.ResolveString(2092184520), System.Drawing.Color.Red, 
                TimeSpan.FromSeconds(10), true, false);
            AddMarkerDescription(FullTypes.Spikes.Spike, StringResolver.ResolveString(2092184539), System.Drawing.Color.Green, 
                TimeSpan.FromSeconds(0.1), false, false);
        }

        /// <summary>
        /// Adds exactly one input source, which is the element that Channel reads at index 0.
        /// </summary>
        protected override void CreateInputSources() {
            AddInputSource(KnownInputs.Describe(StringResolver.ResolveString(2092185959), true));
        }
    }
}

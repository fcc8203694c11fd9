/*
 * Extends the shared CNN settings with an arousal score threshold, a 3-second minimum event length
 * and a scoring location group. The group is written to and read back from the settings
 * description under one key, and falls back to the constructor's default.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.CNNDetectorUtilities
{
    public class CNNArousalDetectorSettings : CNNDetectorSettings
    {
        private readonly string _defaultScoringLocationGroup;
        /// <summary>
        /// Per-second model scores strictly above this value count as arousal; a score equal to it
        /// does not.
        /// </summary>
        public readonly double ArousalPredictionThreshold;
        public readonly int MinimumArousalLengthInSeconds = 3;
        
        public CNNArousalDetectorSettings(List<string> requiredSignals, string defaultScoringLocationGroup,
            List<(string ModelName, string ModelPath)> modelFilesTmp, string transitionMatrixPath,
            bool runSmoothing, int numberOfEpochsForInput, int indexOfPredictedEpoch,
            double arousalDecisionBoundary, Func<string, System.IO.Stream> getResourceStream) :
            base(requiredSignals, defaultScoringLocationGroup, modelFilesTmp, transitionMatrixPath,
                runSmoothing, numberOfEpochsForInput, indexOfPredictedEpoch, getResourceStream)
        {
            _defaultScoringLocationGroup = defaultScoringLocationGroup;
            _scoringLocationOptional = true;
            ArousalPredictionThreshold = arousalDecisionBoundary;
        }

        /// <summary>
        /// Leaves the default group null, so ApplyDetectorSpecificSettings falls back to null when
        /// the key is absent.
        /// </summary>
        public CNNArousalDetectorSettings()
        {
        }

        /// <summary>
        /// Kept empty because the base constructor already adds one input source per required
        /// signal.
        /// </summary>
        protected override void CreateInputSources() { }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // Reads the value saved by GetDetectorSpecificSettings, or the constructor's default
            // when the description lacks the key.
            ScoringLocationGroup = detectorSettingsDescription.LoadIfExists(nameof(Schema.ScoringLocationGroup), _defaultScoringLocationGroup);
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            detectorSettingsDescription.Add(Schema.ScoringLocationGroup, ScoringLocationGroup);
        }

        protected override void CreateMarkerDescriptions() {}

        private static class Schema
        {
            internal const string ScoringLocationGroup = nameof(ScoringLocationGroup);
        }
    }
}

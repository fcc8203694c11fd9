/*
 * Builds the sleep-scoring detector from three phases sharing one StageStore: feature extraction
 * fills it, model inference adds predictions, and stage scoring turns those into markers.
 */
using System;
using System.Runtime.CompilerServices;
using Lorvitor.ComponentModel;

namespace Lorvitor.SleepScoringDetectorV1Plugin
{
    public class SleepScoringDetector : DetectorBase<SleepScoringDetectorSettings>, IDisposable
    {
        public void Dispose()
        {
        }

        protected override void Initialize()
        {
            var stageStore = new StageStore();
            AddPhase(new FeatureExtractionPhase(Settings, stageStore));
            AddPhase(new ModelInferencePhase(Settings, stageStore));
            AddPhase(new StageScoringPhase(Settings, stageStore));
        }

    }
}

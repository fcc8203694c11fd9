/*
 * Runs generic amplitude analysis on the Input stream, and on each optional stream the detector
 * has.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;


namespace BraneRix.GenericDetectors
{
    public class GenericAmplitudeDetector : DetectorBase<GenericAmplitudeDetectorSettings>, IDisposable
    {

        public GenericAmplitudeDetector()
        {
        }


        public void Dispose()
        {
        }

        protected override void Initialize()
        {
            AddPhase(new GenericAmplitudeAnalysis("Input", Settings));

            // Each optional stream present gets its own phase, and all phases share one Settings
            // object; a missing stream is simply skipped.
            if (Streams.Contains("InputExcluded"))
                AddPhase(new GenericAmplitudeAnalysis("InputExcluded", Settings));
            if (Streams.Contains("RequireExam"))
                AddPhase(new GenericAmplitudeAnalysis("RequireExam", Settings));
            if (Streams.Contains("RequireDiffField"))
                AddPhase(new GenericAmplitudeAnalysis("RequireDiffField", Settings));

        }
    }
}

using System;
using BraneRix.ComponentModel;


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
            AddPhase(new GenericAmplitudePhase("Input1", Settings));

            if (Streams.Contains("Input2"))
                AddPhase(new GenericAmplitudePhase("Input2", Settings));
            if (Streams.Contains("Input3"))
                AddPhase(new GenericAmplitudePhase("Input3", Settings));
            if (Streams.Contains("Input4"))
                AddPhase(new GenericAmplitudePhase("Input4", Settings));

        }
    }
}

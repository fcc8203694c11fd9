/*
 * Turns raw samples into a smooth envelope. Each call takes the magnitudes of the samples and runs
 * them through a single Hamming-windowed FIR low-pass with cutoff 0.1 and length 9 × samplingRate,
 * truncated (90 at 10 samples per second).
 */
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DetectorLibrary.Components
{
    public class CSMacroPreProcessor
    {
        private IFilter lowPassFilter;

        public CSMacroPreProcessor(double samplingRate)
        {
            lowPassFilter = FIRWindowFilterDesigner.LowPass(samplingRate, 0.1, WindowType.Hamming, (int)(9.0 * samplingRate));
        }

        public DoubleVector Process(double[] samples)
        {
            var magnitudes = Maths.Abs((DoubleVector)samples);
            var lowPassVector = lowPassFilter.Process(magnitudes);
            return lowPassVector;
        }
    }
}

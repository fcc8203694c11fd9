/*
 * Rectifies each block of samples and smooths the magnitudes with a Blackman-windowed FIR low-pass
 * at 0.1.
 */
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalProcessing.Filter.Designer;

namespace BraneRix.DetectorLibrary.Components
{
    public class CSMacroPreProcessor
    {
        IFilter m_Filter;

        public CSMacroPreProcessor(double samplingRate)
        {
            // Filter length scales with rate, nine taps per unit, so a rate of 100 gives 900 taps.
            m_Filter = FIRWindowFilterDesigner.LowPass(samplingRate, 0.1, WindowType.Blackman, (int) (9 * samplingRate));
        }

        public DoubleVector Process(double[] samples)
        {
            DoubleVector abs = Maths.Abs((DoubleVector) samples);
            abs = m_Filter.Process(abs);
            return abs;
        }
    }
}

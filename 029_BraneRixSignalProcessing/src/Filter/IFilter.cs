/*
 * Declares a block-based filter: Process maps an input vector to an output vector, Flush returns a
 * vector without new input, and Reset, the settable delay line and the taps expose its state.
 */
namespace BraneRix.SignalProcessing.Filter
{
    public interface IFilter
    {
        DoubleVector Process(DoubleVector data);
        DoubleVector Flush();
        void Reset();

        int Size { get; }
        DoubleVector Numerator { get; }
        DoubleVector Denumerator { get; }
        DoubleVector Taps { get; }
        DoubleVector DelayLine { get; set; }
        void SetDelayLineConstant(double value);
        int Delay { get; }
    }
}

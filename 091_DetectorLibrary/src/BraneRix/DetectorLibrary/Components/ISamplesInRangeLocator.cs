/*
 * Declares a sample consumer started at an index, fed blocks, then finalized.
 */
namespace BraneRix.DetectorLibrary.Components
{
    public interface ISamplesInRangeLocator
    {
        void Finalize(int stopIndex);
        void Initialize(int startIndex);
        void Process(double[] samples);
    }
}

using System; 

namespace BraneRix.DetectorLibrary.Components
{
    public interface IXpneaInputProcessor :ISamplesProcessor
    {
        /// <summary>
        /// Occures when marker is found.
        /// </summary>
        event EventHandler<XpneaInputEventArgs> MarkerFound;

        /// <summary>
        /// Occures when recording ends.
        /// </summary>
        event EventHandler Finalized;

        /// <summary>
        /// startIndex is the index of the first sample that will be processed.
        /// </summary>
        void Initialize(int startIndex);
    }

}

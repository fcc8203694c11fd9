// Written from its callers: the rest of XtraHypopneaDetectorPhase.StreamProcessorPair, the
// opened input stream with the XpneaInputProcessor its samples go to (ahh gives the processor, aby hands it the
// next block of the stream).
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    public partial class XtraHypopneaDetectorPhase
    {
        private sealed partial class StreamProcessorPair
        {
            public XpneaInputProcessor ahh()
            {
                return processor;
            }

            /// <summary>
            /// False once the stream is at its end.
            /// </summary>
            public bool aby()
            {
                double[] data = stream.Read();
                if (data.Length > 0)
                {
                    processor.Process(data);
                }
                return !stream.IsAtEnd;
            }
        }
    }
}

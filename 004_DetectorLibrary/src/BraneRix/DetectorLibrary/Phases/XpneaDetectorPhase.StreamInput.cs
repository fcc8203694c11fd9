// Written from its callers: the rest of XpneaDetectorPhase.StreamInput, one opened input
// stream with the XpneaInputProcessor its samples go to.
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    public partial class XpneaDetectorPhase
    {
        private sealed partial class StreamInput
        {
            public IStream Stream
            {
                get { return m_Stream; }
                private set { m_Stream = value; }
            }

            public XpneaInputProcessor XpneaInputProcessor
            {
                get { return m_XpneaInputProcessor; }
                private set { m_XpneaInputProcessor = value; }
            }

            /// <summary>
            /// Hands the next block of the stream to the processor; false once the stream is at its end.
            /// </summary>
            public bool ProcessStream()
            {
                double[] data = Stream.Read();
                if (data.Length > 0)
                {
                    XpneaInputProcessor.Process(data);
                }
                return !Stream.IsAtEnd;
            }
        }
    }
}

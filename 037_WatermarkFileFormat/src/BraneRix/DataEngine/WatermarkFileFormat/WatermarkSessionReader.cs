using System.IO;

namespace BraneRix.DataEngine.WatermarkFileFormat
{
    /// <summary>
    /// Every member is a placeholder: the count is always -1 and raw data is always null.
    /// </summary>
    public class WatermarkSessionReader
    {
        private readonly object _syncObject = new object();
        private readonly BinaryReader m_oReader;
        private readonly long[] m_alEndOfRaw;
        private bool m_bIsPostDataRead;


        /// <summary>
        /// The constructor ignores its reader, so the fields stay unset.
        /// </summary>
        internal WatermarkSessionReader(BinaryReader oReader)
        {
        }

        internal void Reset()
        {            
        }

        /// <summary>
        /// Get the number of signals stored in this Session
        /// </summary>
        /// <returns>-1</returns>
        public int NumberOfSignals
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// Get the raw data of the signals in the specified period
        /// </summary>
        /// <returns>always returns null</returns>
        public byte[] GetRawData(int signalIndex, long startIndex, long size)
        {
            return null;
        }
    }
}

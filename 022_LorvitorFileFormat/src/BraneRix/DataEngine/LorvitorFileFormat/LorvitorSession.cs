using System;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.LorvitorFileFormat
{
    /// <summary>
    /// Represents a signal session from the LORVITOR sleep diagnostics legacy file format.
    /// </summary>
    public class LorvitorSession : Session, IDisposable
    {
        private const int ObscurredData = 0xFFFF;

        private readonly LorvitorSignalReader _reader;
        private readonly LorvitorHeader _header;
        private readonly LorvitorSignalInfo _signalInfo;
        private readonly int _signalIndex;

        /// <summary>
        /// One session spans the whole file and starts at the header start time.
        /// </summary>
        internal LorvitorSession(LorvitorHeader header, LorvitorSignalInfo signalInfo, LorvitorSignalReader reader, int signalIndex)
            : base(header.StartTime, signalInfo.SamplingRate)
        {
            _reader = reader;
            _header = header;
            _signalInfo = signalInfo;
            _signalIndex = signalIndex;
        }

        #region Properties

        /// <summary>
        /// Gets the number of samples in this LorvitorSession.
        /// </summary>
        public override long NumberOfSamples
        {
            // Example: Duration 1 s, 200 Hz and 3600 records give 720000 samples.
            get { return (long) (_header.Duration*_signalInfo.SamplingRate*_header.NumDataRecords); }
        }

        /// <summary>
        /// Reads samples from this LorvitorSession at the specified timestamp.
        /// </summary>
        /// <param name="index">The starting index to read samples from (zero-based).</param>
        /// <param name="length">The number of samples to read, starting at the specified start index.</param>
        /// <param name="options">The read options to use when reading samples from this LorvitorSession.</param>
        /// <returns>An array holding the requested number of double type samples read from this LorvitorSession,
        ///          starting from the requested index.</returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            //make sure we're in range of this session           
            index = Math.Max(0,Math.Min(index, NumberOfSamples));
            // Only the index is clamped to [0, NumberOfSamples]. The length is passed on, and the
            // reader decides how many bytes come back.
            var byteArray = _reader.ReadSamples(_signalIndex, index, length);
            if (byteArray.Length > 0)
            {
                // Two bytes per sample; an odd trailing byte is ignored.
                var nSamples = byteArray.Length/2;
                var values = new double[nSamples];
                ConvertBytesToScaledSignedDouble(values, byteArray, _signalInfo.Scale, _signalInfo.Offset, 0);
                return values;
            }
            return new double[0];
        }

        public override DateTime StopTime
        {
            get { return _header.StopTime; }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Converts an array of bytes to an array of doubles. Byte-pairs are read from the byte
        /// array and scaled (and shifted) to a float value.
        /// </summary>
        /// <remarks>
        /// Values equal to the obscured-data marker are replaced with the obscured value.
        /// </remarks>
        /// <param name="target">An array of doubles to write values into (must be of correct length).</param>
        /// <param name="byteArray">A byte array read from a LORVITOR file. Contains pairs of bytes representing signed shorts.</param>
        /// <param name="scale">A scaling factor.</param>
        /// <param name="offset">An offset value.</param>
        /// <param name="obscured">The value written for obscured samples.</param>
        private unsafe static void ConvertBytesToScaledSignedDouble(double[] target, byte[] byteArray, double scale, double offset,double obscured)
        {
            fixed (byte* pByteArray = byteArray)
            {
                var scaled = (short*)pByteArray;
                for (var i = 0; i < target.Length; i++)
                {
                    if (*(ushort*)scaled == ObscurredData)
                        target[i] = obscured;
                    else
                        target[i] = (*scaled*scale) - offset;
                    scaled += 1;
                }
            }
        }


        #endregion

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            // Closes the reader given at construction.
            if(_reader != null)
                _reader.Close();
        }

        #endregion
    }
}

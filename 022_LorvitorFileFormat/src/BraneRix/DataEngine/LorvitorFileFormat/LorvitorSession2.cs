using System;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.LorvitorFileFormat
{
    /// <summary>
    /// Represents a signal session from the LORVITOR sleep diagnostics V-2.0 file format.
    /// </summary>
    public class LorvitorSession2 : Session, IDisposable
    {
        private const short ObscurredDataV2 = -32768;

        private readonly SignalFileReader _reader;
        private readonly LorvitorSignalInfo _signalInfo;
        private readonly SignalRecord _headerInfo;

        internal LorvitorSession2(LorvitorHeader header, LorvitorSignalInfo signalInfo, SignalFileReader reader, SignalRecord headerInfo) : base(header.StartTime.AddSeconds((headerInfo.ByteSize()-header.TimeStamp) * 0.001), signalInfo.SamplingRate)
        {
            _reader = reader;
            _signalInfo = signalInfo;
            _headerInfo = headerInfo;
        }

        /// <summary>
        /// One lock per session, so reads on the same session run one at a time.
        /// </summary>
        private readonly object _readSync = new object();
        #region Properties

        /// <summary>
        /// Gets the number of samples in this LorvitorSession2.          
        /// </summary>
        public override long NumberOfSamples
        {
            get
            {                            
                // Example: Count 2000 at 100 Hz gives 2000/2 − 100 = 900 samples. Counts whose half
                // is up to ceil(SamplingRate) give 0.
                if (_headerInfo.Count() / 2 > (int)Math.Ceiling(SamplingRate))
                    return _headerInfo.Count() / 2 - (int)Math.Ceiling(SamplingRate);
                return 0;
            }
        }
        

        /// <summary>
        /// Reads samples from this LorvitorSession2 at the specified timestamp.
        /// </summary>
        /// <param name="index">The starting index to read samples from (zero-based).</param>
        /// <param name="length">The number of samples to read, starting at the specified start index.</param>
        /// <param name="options">The read options to use when reading samples from this LorvitorSession.</param>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            //make sure we're in range of this session        
            if (index > NumberOfSamples)
            {
                // Only an index past the end returns empty here. An index equal to the end still
                // reaches the reader.
                return new double[0];
            }

            index = Math.Max(0, Math.Min(index, NumberOfSamples));
            byte[] byteArray;
            lock (_readSync)
            {
                byteArray = _reader.ReadSamples(_headerInfo, index, length);
            }
            if (byteArray.Length > 0)
            {
                var nSamples = byteArray.Length / 2;
                var values = new double[nSamples];
                lock (_readSync)
                {
                    ConvertBytesToScaledSignedDoubleV2(values, byteArray, _signalInfo.Scale, _signalInfo.Offset, 0);
                }
                return values;
            }
            return new double[0];
        }

        public override DateTime StopTime
        {
            // Derived from the sample count. Example: 900 samples at 100 Hz end 9 s after the
            // start.
            get { return StartTime.AddSeconds(NumberOfSamples / SamplingRate); }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Converts an array of bytes to an array of doubles. Byte-pairs are read from the byte
        /// array and scaled (and shifted) to a float value.
        /// </summary>
        /// <remarks>
        /// Will automatically replace 0x8000 with the obscured value.
        /// </remarks>
        /// <param name="target">An array of doubles to write values into (must be of correct length).</param>
        /// <param name="byteArray">A byte array read from a LORVITOR file. Contains pairs of bytes representing signed shorts.</param>
        /// <param name="scale">A scaling factor.</param>
        /// <param name="offset">An offset value.</param>
        /// <param name="obscured">The value written for obscured samples.</param>
        private static unsafe void ConvertBytesToScaledSignedDoubleV2(double[] target, byte[] byteArray, double scale, double offset,double obscured)
        {
            fixed (byte* pByteArray = byteArray)
            {
                var scaled = (short*)pByteArray;
                for (var i = 0; i < target.Length; i++)
                {
                    // −32768 is the short minimum, stored as bytes 0x8000.
                    if (*scaled == ObscurredDataV2)
                        target[i] = obscured;
                    else
                        target[i] = (*scaled * scale) - offset;
                    scaled += 1;
                }
            }
        }


        #endregion

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            if (_reader != null)
                _reader.Close();
        }

        #endregion
    }
}

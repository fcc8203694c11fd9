using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine;
using Lorvitor.SystemUtilities;
using Lorvitor.CommonStrings;

namespace Lorvitor.PriraRa.Legacy
{
    /// <summary>
    /// Provides time-slice serial access to a session data stream
    /// </summary>
    public class LorvitorSession : Session, IDisposable
    {
        private readonly LorvitorSessionReader _reader;
        private readonly LorvitorHeader _header;
        private readonly LorvitorSignalInfo _signalInfo;
        private readonly int _channelIndex;

        internal LorvitorSession(LorvitorHeader header, LorvitorSignalInfo signalInfo, LorvitorSessionReader reader, int chanIndex)
            : base(header.StartTime, signalInfo.SamplingRate, false)
        {
            _reader = reader;
            _header = header;
            _signalInfo = signalInfo;
            _channelIndex = chanIndex;
        }

        public override long NumberOfSamples
        {
            get
            {
                return (long)(_header.Duration * _signalInfo.SamplingRate * (double)_header.NumDataRecords);
            }
        }

        /// <summary>
        /// Fills the provided buffer with samples starting at the given index.
        /// </summary>
        /// <param name="index">Index of the ChannelSession where data should start when retrieving samples</param>
        /// <param name="length">The length of the buffer in samples</param>
        /// <param name="options">List of options that impact read behavior</param>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            index = (long)Math.Max(0, Math.Min(index, this.NumberOfSamples));

            byte[] data = _reader.GetRawData(_channelIndex, index, length);

            if (data.Length == 0) return new double[0];

            double[] sampleBuffer = new double[data.Length / 2];

            unsafe
            {
                fixed (byte* bptr = data)
                {
                    short* sptr = (short*)bptr;
                    var scale = _signalInfo.Scale;
                    var offset = _signalInfo.Offset;
                    for (int i = 0; i < sampleBuffer.Length; i++)
                    {

                        sampleBuffer[i] = (*sptr * scale) - offset;
                        sptr++;
                    }
                }
            }

            return sampleBuffer;
        }

        public override DateTime StopTime
        {
            get { return _header.StopTime; }
        }

        void IDisposable.Dispose()
        {
            if (_reader != null) _reader.Close();
        }
    }
}

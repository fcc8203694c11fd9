/*
 * Exposes one data-map block of a channel as a session. Its start time is the header's start time
 * shifted by the difference between the map's and the header's millisecond timestamps. Its sample
 * count is the map size at two bytes per sample, less one second's worth of samples. A read takes
 * raw bytes from the shared reader under a lock and turns 16-bit values into doubles with scale
 * and offset, reading short.MinValue as zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine;
using Lorvitor.CommonStrings;

namespace Lorvitor.PriraRa.Legacy
{
    /// <summary>
    /// Provides time-slice access to a session data stream using the alternative format
    /// </summary>
    public class LorvitorSession2 : Session, IDisposable
    {
        private readonly LorvitorSessionReader2 _reader;
        private readonly LorvitorSignalInfo _signalInfo;
        private readonly LorvitorDataMap _dataMap;
        private readonly object _thisLock = new object();

        internal LorvitorSession2(LorvitorHeader header, LorvitorSignalInfo signalInfo, LorvitorSessionReader2 reader, LorvitorDataMap dataMap)
            : base(header.StartTime.AddSeconds((double) (dataMap.TimeStamp - header.TimeStamp) * 0.001), signalInfo.SamplingRate, false)
        {
            _reader = reader;
            _signalInfo = signalInfo;
            _dataMap = dataMap;
        }

        public override long NumberOfSamples
        {
            get
            {
                // Size 4000 bytes at 250 Hz gives 2000 - 250 = 1750 samples; when half the size is
                // not above the rounded-up rate, the count is 0.
                var nyq = (int) Math.Ceiling(SamplingRate);
                return _dataMap.Size / 2 > nyq ? _dataMap.Size / 2 - nyq : 0;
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
            // An index past the end returns empty before any read; an index equal to the count
            // still goes on to the reader.
            if (index > NumberOfSamples) return new double[0];

            index = (long)Math.Max(0, Math.Min(index, this.NumberOfSamples));

            byte[] data;
            // The lock belongs to this instance, so it keeps this session's own reads apart but
            // not reads made by other sessions.
            lock (_thisLock)
            {
                data = _reader.GetRawData(_dataMap, index, length);
            }

            if (data.Length == 0) return new double[0];

            double[] sampleBuffer = new double[data.Length / 2];
            lock (_thisLock)
            {
                unsafe
                {
                    fixed (byte* bptr = data)
                    {
                        short* sptr = (short*) bptr;
                        var scale = _signalInfo.Scale;
                        var offset = _signalInfo.Offset;
                        for (int i = 0; i < sampleBuffer.Length; i++)
                        {

                            // short.MinValue gives 0; any other raw value becomes raw * scale -
                            // offset, so 100 with scale 0.5 and offset 10 gives 40.
                            sampleBuffer[i] = (*sptr == short.MinValue) ? 0 : ((*sptr)*scale) - offset;
                            sptr++;
                        }
                    }
                }
            }

            return sampleBuffer;
        }

        public override DateTime StopTime
        {
            // With the 1750 samples at 250 Hz from the example above, the stop time is 7 s after
            // the start.
            get { return StartTime.AddSeconds((double) NumberOfSamples/SamplingRate); }
        }

        void IDisposable.Dispose()
        {
            if (_reader != null) _reader.Close();
        }

    }
}

/*
 * Presents one audio recording as a session. The sample count is the reader's length minus the
 * header's data position. A read clamps the start index and turns the raw bytes into doubles
 * through the reader's converter. The stop time is the start plus the sample count divided by the
 * sampling rate.
 */
using Lorvitor.ComponentModel;
using System;
using System.Linq;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine;
using static BraneRix.DataEngine.FileFormat.LorvitorAudioLoader;

namespace Lorvitor.PriraRa.Audio
{
    public class LorvitorAudioSession : Session, IDisposable
    {
        private readonly LorvitorAudioSessionReader _reader;
        private readonly LorvitorAudioHeader _header;

        internal LorvitorAudioSession(LorvitorAudioHeader header, LorvitorAudioSessionReader _oldReader)
            : base(header.TimeStamp, (double)header.SamplingRate, false)
        {
            _reader = _oldReader;
            _header = header;
        }

        public override long NumberOfSamples
        {
            get
            {
                return _reader.Length - _header.DataPosition;
            }
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Clamps the start into [0, NumberOfSamples], so -5 becomes 0 and any index past the
            // end becomes the count itself; length is passed on unclamped.
            index = (long)Math.Max(0, Math.Min(index, this.NumberOfSamples));
            var data = _reader.GetRawData(index, length);

            // An empty raw read returns an empty array instead of calling the converter on no
            // bytes.
            if (data.Length != 0)
                return LorvitorAudioSessionReader.ConvertAudioSamples(data);
            else
                return new double[0];
        }

        public override DateTime StopTime
        {
            get
            {
                // Dividing the sample count by the sampling rate gives seconds, so 48000 samples
                // at 8000 Hz put the stop time 6 s after the start.
                return StartTime.AddSeconds(NumberOfSamples / SamplingRate);
            }
        }

        void IDisposable.Dispose()
        {
            // Disposes the reader that was handed in at construction.
            if (_reader != null) _reader.Dispose();
        }
    }
}

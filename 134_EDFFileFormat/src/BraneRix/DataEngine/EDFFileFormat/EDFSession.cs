/*
 * Presents one signal of one EDF file as a session. Its start time comes from the header, its rate
 * is samples per record divided by record duration, and its sample count is samples per record
 * times the number of records. ReadSamples gets raw bytes from the reader shared by the file and
 * converts each 16-bit value to a double. Disposing closes that shared reader, which ends reads
 * for every session of the same file.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public partial class EDFSession : Session, IDisposable
    {
        private readonly EDFSessionReader _channelReader;
        private readonly EDFHeader _header;
        private readonly EDFSignalInfo _info;
        private readonly int _index;
        private readonly double _gain;
        private readonly short _offset;

        public EDFSession(EDFHeader header, EDFSignalInfo info, EDFSessionReader reader, int index) : base(header.StartTime, info.NumberOfSamplesInDataRecord / header.Duration, false)
        {
            _channelReader = reader;
            _header = header;
            _info = info;
            _index = index;
            // The unit scale factor is folded into the per-sample gain.
            _gain = info.Gain * info.UnitScaling;
            // EdfOffset is an int and is narrowed to short here.
            _offset = (short) info.EdfOffset;
        }
        
        public override long NumberOfSamples => _info.NumberOfSamplesInDataRecord * _header.NumDataRecords;

        private readonly object _samplelock = new object();

        public override double[] ReadSamples(long index, long length, ReadOptions options = default)
        {
            // Serializes reads on this session. The shared reader also locks around its own seeks.
            lock (_samplelock)
            {
                //Check ranges
                index = Math.Max(0, Math.Min(index, NumberOfSamples));
                var data = _channelReader.GetRawData(_index, index, length);
                if (data.Length == 0)
                    return new double[0];

                // Each sample takes two bytes.
                var result = new double[data.Length / 2];
                unsafe
                {
                    if (_info.IsTransformed)
                        ConvertDataTransformed(result, data, _info.YMin, _info.TransformOffset);
                    else
                        ConvertData(result, data, _gain, _offset);

                    return result;
                }
            }
        }

        public override DateTime StopTime => _header.StopTime;

        private static unsafe void ConvertData(double[] samples, byte[] data, double gain, short offset)
        {
            fixed (byte* bp = data)
            {
                // Reads each byte pair as a short in the machine's byte order. EDF stores samples
                // little-endian.
                short* sp = (short*)bp;
                for (int i = 0; i < samples.Length; ++i)
                {
                    // Example: raw 100, offset 10 and gain 0.5 give 45.
                    samples[i] = (*sp - offset) * gain;
                    sp++;
                }
            }
        }
        
        void IDisposable.Dispose()
        {
            _channelReader?.CloseStream();
        }
    }
}

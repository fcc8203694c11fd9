using System;
using System.IO;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.WatermarkFileFormat
{
    /// <summary>
    /// Reads one 16-bit sample file as scaled doubles with the same maximum-to-32767 scale the
    /// export uses.
    /// </summary>
    public class WatermarkSession : Session, IDisposable
    {
        private readonly object _syncObject = new object();
        private ChannelTemplateBuilder _header;
        private double _coeff = 1;
        private BinaryReader _reader;
        private double _offset = 0;
        private long _samples = 0;

        internal WatermarkSession(FileStream fileStream, ChannelTemplateBuilder header)
            : base(header.GetStartTime(), header.GetSamplingRate())
        {
            _header = header;
            _reader = new BinaryReader(fileStream);
            _coeff = _header.GetMaximum() / 32767;

            // Sample count is the smaller of the descriptor length and what the file actually
            // holds, so a short file never reads past its end.
            _samples = Math.Min(_header.GetSampleCount(), fileStream.Length / 2);
        }

        public override DateTime StopTime
        {
            get
            {
                // Stop time is derived from the clamped sample count, not the descriptor length.
                return StartTime.AddSeconds(NumberOfSamples / _header.GetSamplingRate());
            }
        }

        /// <summary>
        /// Gets the number of samples in this session.
        /// </summary>
        public override long NumberOfSamples
        {
            get
            {
                return _samples;
            }
        }

        /// <summary>
        /// Reads the samples from the session in this position and returns.
        /// </summary>
        /// <param name="index">Start sample index on Rec.</param>
        /// <param name="length">Number of samples to read.</param>
        /// <returns>Samples of the session in that period.</returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // The lock keeps Seek and ReadBytes on the shared reader together when several threads
            // read.
            lock (_syncObject)
            {
                // Index and length are clamped to the available samples; reading past the end
                // returns a shorter or empty array.
                index = Math.Max(0, Math.Min(index, NumberOfSamples));

                // number of required samples
                long totalSamples = Math.Min(NumberOfSamples, index + length);
                int neededSamples = (int)(totalSamples - index);
                
                double[] buffer = new double[neededSamples];

                // 2 bytes per sample
                _reader.BaseStream.Seek((index * sizeof(short)), SeekOrigin.Begin);                
                byte[] newBuffer = _reader.ReadBytes(neededSamples * sizeof(short));
                // Assumes ReadBytes returned every requested byte; the loop reads
                // doubleBuffer.Length shorts.
                _convert(buffer, newBuffer, _coeff, _offset);

                return buffer;
            }
        }

        private unsafe static void _convert(double[] doubleBuffer, byte[] buffer, double coeff, double offset)
        {
            if (buffer.Length > 0)
            {
                //We can work with unsafe
                unsafe
                {
                    //First, we make them work with pointers
                    fixed (double* bx = doubleBuffer)
                    {
                        fixed (byte* buff = buffer)
                        {
                            double* target = bx;
                            short* source = (short*)buff;

                            //Here we do the conversion
                            int i;
                            // e.g. stored count 16383 with maximum 100 gives about 50.0.
                            for (i = doubleBuffer.Length; i > 0; i--)
                            {
                                short nShort = *source;
                                *target = nShort;
                                *target *= coeff;
                                //Other parameters...
                                *target -= offset;
                                //Move the pointers
                                target++;
                                source++;
                            }
                        }
                    }
                }
            }
        }

        void IDisposable.Dispose()
        {
            if (_reader != null)
            {
                _reader.Close();
            }
        }
    }
}

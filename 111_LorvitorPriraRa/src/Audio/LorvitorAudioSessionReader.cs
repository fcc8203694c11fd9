using System;
using System.IO;
using static BraneRix.DataEngine.FileFormat.LorvitorAudioLoader;

namespace Lorvitor.PriraRa.Audio
{
    /// <summary>
    /// Reads the sound data of a Lorvitor audio file: one mu-law byte per sample (G.711), starting
    /// at the header's DataPosition. Also converts between mu-law bytes and 16-bit linear values.
    /// </summary>
    internal sealed class LorvitorAudioSessionReader : IDisposable
    {
        private const int Bias = 0x84;
        private const int Clip = 32635;

        private readonly BinaryReader _reader;
        private readonly LorvitorAudioHeader _header;

        public LorvitorAudioSessionReader(BinaryReader reader, LorvitorAudioHeader header)
        {
            _reader = reader;
            _header = header;
        }

        /// <summary>Length of the whole file in bytes, header included.</summary>
        public long Length => _reader.BaseStream.Length;

        /// <summary>Up to length mu-law bytes from sample index on; fewer at the end of the data.</summary>
        public byte[] GetRawData(long index, long length)
        {
            lock (_reader)
            {
                long start = _header.DataPosition + index;
                long count = Math.Max(0, Math.Min(length, Length - start));
                _reader.BaseStream.Seek(start, SeekOrigin.Begin);
                return _reader.ReadBytes((int)count);
            }
        }

        public static double[] ConvertAudioSamples(byte[] data)
        {
            var samples = new double[data.Length];
            ConvertAudioSamples(data, samples);
            return samples;
        }

        public static void ConvertAudioSamples(byte[] data, double[] samples)
        {
            int n = Math.Min(data.Length, samples.Length);
            for (int i = 0; i < n; i++)
                samples[i] = MuLawToLinearSample(data[i]);
        }

        public static short MuLawToLinearSample(byte muLaw)
        {
            int mu = ~muLaw & 0xFF;
            int exponent = (mu >> 4) & 0x07;
            int sample = (((mu & 0x0F) << 3) + Bias) << exponent;
            sample -= Bias;
            return (short)((mu & 0x80) != 0 ? -sample : sample);
        }

        public static byte LinearToMuLawSample(short linear)
        {
            int sign = (linear >> 8) & 0x80;
            int sample = sign != 0 ? -linear : linear;
            if (sample > Clip)
                sample = Clip;
            sample += Bias;
            int exponent = 7;
            for (int mask = 0x4000; (sample & mask) == 0 && exponent > 0; mask >>= 1)
                exponent--;
            int mantissa = (sample >> (exponent + 3)) & 0x0F;
            return (byte)~(sign | (exponent << 4) | mantissa);
        }

        public void Dispose()
        {
            _reader.Dispose();
        }
    }
}

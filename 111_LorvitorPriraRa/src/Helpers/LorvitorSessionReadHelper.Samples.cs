/*
 * Turns a buffer of fixed-width stored values into doubles, with one reader per stored type. Every
 * reader goes through Convert and passes only the value width in bytes and a lambda that pulls one
 * raw value at a byte offset. Convert owns the loop, the bounds and the scaling, so a new stored
 * type needs only a width and a lambda.
 */
using System;

namespace Lorvitor.PriraRa.Helpers
{
    /// <summary>
    /// The sample readers ReadSamples calls: little-endian stored values turned into
    /// value = stored * scale + offset, the inverse of LorvitorSession3's writer. Float and Double
    /// are stored unscaled and read as they are; a format without samples leaves the array at 0.
    /// </summary>
    public static partial class LorvitorSessionReadHelper
    {
        /// <summary>
        /// The read lambda gets the buffer and the byte offset i * size and returns the raw value.
        /// Scale and offset are applied to that value afterwards, in double arithmetic.
        /// </summary>
        private static void Convert(double[] sampleArray, byte[] data, int size, Func<byte[], int, double> read, double scale, double offset)
        {
            // Only whole values are read, and never more than the output holds. For example, 10
            // bytes at size 3 give 3 values and the tenth byte is ignored. Entries of sampleArray
            // past n are left untouched.
            int n = Math.Min(sampleArray.Length, data.Length / size);
            for (int i = 0; i < n; i++)
                sampleArray[i] = read(data, i * size) * scale + offset;
        }

        /// <summary>
        /// Puts three little-endian bytes into the low 24 bits, then shifts left and arithmetically
        /// right by 8 to copy bit 23 into the top byte. For example, FF FF FF becomes 0x00FFFFFF,
        /// then 0xFFFFFF00, then -1.
        /// </summary>
        private static int Int24At(byte[] d, int i) => (d[i] | (d[i + 1] << 8) | (d[i + 2] << 16)) << 8 >> 8;

        /// <summary>
        /// The (sbyte) cast reads 0xFF as -1, where ReadUByteSamples reads it as 255.
        /// </summary>
        private static void ReadByteSamples(double[] sampleArray, byte[] data, double scale, double offset)
            => Convert(sampleArray, data, 1, (d, i) => (sbyte)d[i], scale, offset);

        private static void ReadUByteSamples(double[] sampleArray, byte[] data, double scale, double offset)
            => Convert(sampleArray, data, 1, (d, i) => d[i], scale, offset);

        private static void ReadInt16Samples(double[] sampleArray, byte[] data, double scale, double offset)
            => Convert(sampleArray, data, 2, (d, i) => BitConverter.ToInt16(d, i), scale, offset);

        private static void ReadUInt16Samples(double[] sampleArray, byte[] data, double scale, double offset)
            => Convert(sampleArray, data, 2, (d, i) => BitConverter.ToUInt16(d, i), scale, offset);

        private static void ReadInt24Samples(double[] sampleArray, byte[] data, double scale, double offset)
            => Convert(sampleArray, data, 3, (d, i) => Int24At(d, i), scale, offset);

        /// <summary>
        /// Masking the sign-extended value back to 24 bits makes FF FF FF read as 16777215 instead
        /// of -1.
        /// </summary>
        private static void ReadUInt24Samples(double[] sampleArray, byte[] data, double scale, double offset)
            => Convert(sampleArray, data, 3, (d, i) => Int24At(d, i) & 0xFFFFFF, scale, offset);

        private static void ReadInt32Samples(double[] sampleArray, byte[] data, double scale, double offset)
            => Convert(sampleArray, data, 4, (d, i) => BitConverter.ToInt32(d, i), scale, offset);

        private static void ReadUInt32Samples(double[] sampleArray, byte[] data, double scale, double offset)
            => Convert(sampleArray, data, 4, (d, i) => BitConverter.ToUInt32(d, i), scale, offset);

        private static void ReadSingleSamples(double[] sampleArray, byte[] data, double scale, double offset)
            => Convert(sampleArray, data, 4, (d, i) => BitConverter.ToSingle(d, i), 1, 0);

        private static void ReadDoubleSamples(double[] sampleArray, byte[] data, double scale, double offset)
            => Convert(sampleArray, data, 8, (d, i) => BitConverter.ToDouble(d, i), 1, 0);

        /// <summary>
        /// Writes nothing, so sampleArray keeps whatever values it held before the call.
        /// </summary>
        private static void ReadEmptySamples(double[] sampleArray, byte[] data, double scale, double offset)
        {
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.FingerLinkDevice
{
    /// <summary>
    /// <para> Parses the plethysmogram signal of a LORVITOR finger link package.
    /// - This class will not handle the DataEngine.
    /// - This class will only parse one instance of a package.</para>
    /// </summary>
    public class LorvitorFingerLinkPlethParser
    {
        /// <summary>
        /// Parses an array of received bytes (without checksum) and returns the plethysmogram signal out of it
        /// </summary>
        /// <param name="data">Array of received bytes without checksum</param>
        /// <returns>Pleth part of it</returns>
        public uint ParsePleth(byte[] data)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            if (data.Length != 6)
                throw new ArgumentException(nameof(data));

            // The pleth value sits in the second half of a six-byte segment.
            var dataPleth = data.Skip(3).Take(3).ToArray();

            return ParsePlethBytes(dataPleth);
        }

        /// <summary>
        /// Parse data (3Bytes), which resembles the pleth value itself.
        /// </summary>
        /// <param name="data">Array of received bytes without checksum</param>
        /// <returns>Pleth part of it</returns>
        public uint ParsePlethBytes(byte[] data)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            if (data.Length != 3)
                throw new ArgumentException(nameof(data));

            // Little-endian 22-bit value: the low two bits of the third byte are dropped.
            var values = (uint)data[0];                  // bits 7...0
            values |= (uint)(data[1] << 8);        // bits 15...8
            // Example: bytes 0x01, 0x02, 0xC3 give 0x030201.
            values |= (uint)((data[2] & 0x3F) << 16);     // bits 21...16
            
            return values;
        }

        /// <summary>
        /// Parses an array of received bytes (without checksum) and returns the status part of it
        /// </summary>
        /// <param name="data">Array of received bytes without checksum</param>
        /// <returns>Status part of it</returns>
        public LorvitorFingerLinkStatus ParseStatus(byte[] data)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            if (data.Length != 6)
                throw new ArgumentException(nameof(data));

            // Only the low three bits carry the status flags.
            var dataStatus = (byte)(data[2] & 0b111);

            return (LorvitorFingerLinkStatus)dataStatus;
        }

        /// <summary>
        /// Parses an array of received bytes (without checksum) and returns the counter part of it
        /// </summary>
        /// <param name="data">Array of received bytes without checksum</param>
        /// <returns>Counter part of it</returns>
        public ushort ParseCounter(byte[] data)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            if (data.Length != 6)
                throw new ArgumentException(nameof(data));

            // Big-endian, unlike the little-endian pleth value.
            return (ushort)((data[0] << 8) + data[1]);
        }

        /// <summary>
        /// Splits a compressed package received from the device.
        /// </summary>
        /// <param name="data">Array of received bytes (without checksum) cotaining pleth values and counters in a compressed fashion</param>
        /// <param name="counter">The root counter of the uncompressed array</param>
        /// <returns>The 6-byte segments of the package.</returns>
        public List<byte[]> SplitCompressedPackage(byte[] data, out ushort counter)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            // Exactly a 2-byte counter plus 30 six-byte segments, 182 bytes.
            if (data.Length != 30 * 6 + 2)
                throw new ArgumentException(nameof(data));

            var result = new List<byte[]>();

            counter = (ushort)(data[0] << 8 | data[1]);

            // Segments are copied so callers cannot alter the package buffer.
            for (int i = 2; i < 2 + 30 * 6; i = i + 6)
            {
                var segment = new byte[6];
                Array.Copy(data, i, segment, 0, 6);
                result.Add(segment);
            }
            
            return result;
        }
    }
}

using System;

namespace Lorvitor.FingerLinkDevice
{

    /// <summary>
    /// Parser for data, that belongs to the Pulse/SpO2 channels of a Finger Link.<para></para>
    /// Structure of the package:
    /// <para>[counter_upper][counter_lower]</para>
    /// <para>[timestamp_upper][timestamp_lower]</para>
    /// <para>[status][...]</para>
    /// <para>[spo2][pulse]</para>
    /// </summary>
    public class LorvitorFingerLinkPulseSpO2Parser
    {
        /// <summary>
        /// The offset of the status field.
        /// </summary>
        public const int StatusIndex = 4;

        /// <summary>
        /// Parses the SpO2 value of a data package.<para></para>
        /// The method doesnt check the CRC.
        /// </summary>
        /// <param name="data">The data, a pleth package was received.</param>
        /// <returns>The SpO2 percent value, as byte.</returns>
        public byte ParseSpO2(byte[] data)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            if (data.Length != 8)
                throw new ArgumentException(nameof(data));

            return data[6];
        }

        /// <summary>
        /// Parses the pulse value from data package.<para></para>
        /// The method doesnt check the CRC.
        /// </summary>
        /// <param name="data">The data, a pleth package was received.</param>
        /// <returns>The pulse in bpm, as byte.</returns>
        public byte ParsePulseRate(byte[] data)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            if (data.Length != 8)
                throw new ArgumentException(nameof(data));

            return data[7];
        }

        /// <summary>
        /// Parses the status field of a message. The results are typed as the given enum.
        /// </summary>
        /// <param name="data">The package to extract the status field from.</param>
        /// <returns>The status of the package. </returns>
        public LorvitorFingerLinkStatus ParseStatus(byte[] data)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            if (data.Length != 8)
                throw new ArgumentException(nameof(data));

            // Only the three flag bits of the status byte are used; the rest of the byte is
            // ignored.
            var status = (byte)(data[StatusIndex] & 0b00000111);

            return (LorvitorFingerLinkStatus)status;
        }

        /// <summary>
        /// Extracts the 16-Bit time stamp from a Finger link package.
        /// </summary>
        /// <param name="data">The package to parse.</param>
        /// <returns>The time stamp (overrun capable counter in ticks)</returns>
        public ushort ParseTimeStamp(byte[] data)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            if (data.Length != 8)
                throw new ArgumentException(nameof(data));

            var msb = data[2];
            var lsb = data[3];

            // Big-endian, like the counter.
            return (ushort)((msb << 8) + lsb);
        }

        /// <summary>
        /// Extracts the counter part of a Finger Link package.
        /// </summary>
        /// <param name="data">The package to parse.</param>
        /// <returns>The 16-Bit counter value.</returns>
        public ushort ParseCounter(byte[] data)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            if (data.Length != 8)
                throw new ArgumentException(nameof(data));

            var msb = data[0];
            var lsb = data[1];
            // Example: bytes 0x01, 0x00 give 256, one package step.
            var value = (ushort)((msb << 8) + lsb);

            return value;
        }
    }
}

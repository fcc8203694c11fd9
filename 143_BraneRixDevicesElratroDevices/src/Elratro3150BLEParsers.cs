using System;
using System.Collections.Generic;

namespace BraneRix.Devices.ElratroDevices
{
    public static class Elratro3150BLEPlethParser
    {
        internal static int SamplingRate = 75; // Hz

        /// <param name="data">
        /// Elratro3150's Pleth BLE package structure is: [firstByte][Pleth1][Pleth2]...[firstByte][Pleth1][Pleth2]...[firstByte][Pleth1][Pleth2]...[counter]
        /// Data Packet: The data packet is comprised of 3 groups of 53 bytes, each holding 25 waveform sample pairs, followed by a 2 byte counter, with a total length of 159 bytes.
        /// Pleth1 and Pleth2 are unsigned 16bit values, where Pleth1 is the upper 8 bits and Pleth2 is the lower 8 bits. The first bytes of the groups add up to the package length.
        /// </param>
        public static uint[] ParsePleth(byte[] data)
        {
            // Only a 159-byte array whose three group header bytes sum to 159 is accepted, so
            // every index read below is in range.
            if (data == null || data.Length < 1 || data.Length != 159 || data.Length != calcDataLength(data))
            {
                throw new ArgumentException(string.Format("Null or wrong length byte array given {0}.", data?.Length));
            }

            // Result is always 75 values: 3 groups of 25 sample pairs.
            var plethValues = new List<uint>();

            // threeGroups...
            for (int i = 0; i < 3; ++i)
            {
                //upper index of group is + 49
                for (int n = i * 53 + 1; n <= i * 53 + 50; n += 2)
                {
                    // Each pair is big-endian with 30000 subtracted; the arithmetic is unsigned,
                    // so a raw value below 30000 wraps to a large number instead of going
                    // negative. Example: bytes 0x75,0x3A give 30010, stored as 10.
                    plethValues.Add(((((uint) data[n]) << 8) + data[n + 1]) -30000);
                }
            }

            return plethValues.ToArray();
        }

        /// <summary>
        /// Sums the header byte of each 53-byte group, at offsets 0, 53 and 106.
        /// </summary>
        static uint calcDataLength(byte[] data)
        {
            return (uint) data[0] + (uint) data[53] + data[106];
        }

        public static uint ParseCounter(byte[] data)
        {
            if (data == null || data.Length < 1 || data.Length != 159 || data.Length != calcDataLength(data))
            {
                throw new ArgumentException(string.Format("Null or wrong length byte array given {0}.", data?.Length));
            }

            // Counter is the last two bytes, big-endian.
            return (((uint) data[157]) << 8) + data[158];
        }
    }

    public static class Elratro3150BLEPulseSpO2Parser
    {
        internal static int SamplingRate = 1; // Hz

        public static uint ParseSpO2(byte[] data)
        {
            // data[0] is read as the declared length and must be at least 10 so that indexes 5 to
            // 9 exist; a longer array is accepted.
            if (data == null || data.Length < 1 || data[0] < 10 || data.Length < data[0])
            {
                throw new ArgumentException(string.Format("Null or wrong length byte array given {0}.", data?.Length));
            }
            // SpO2 is a single byte, 0 to 255.
            return data[7];
        }

        public static uint ParsePulseRate(byte[] data)
        {
            if (data == null || data.Length < 1 || data[0] < 10 || data.Length < data[0])
            {
                throw new ArgumentException(string.Format("Null or wrong length byte array given {0}.", data?.Length));
            }
            // Pulse rate is big-endian in bytes 8 and 9.
            return (((uint) data[8]) << 8) + data[9];
        }

        public static uint ParseCounter(byte[] data)
        {
            if (data == null || data.Length < 1 || data[0] < 10 || data.Length < data[0])
            {
                throw new ArgumentException(string.Format("Null or wrong length byte array given {0}.", data?.Length));
            }
            // Counter is big-endian in bytes 5 and 6, ahead of the SpO2 byte.
            return (((uint) data[5]) << 8) + data[6];
        }
    }
}

/*
 * Reads and writes little-endian integers and fixed-length zero-terminated strings in byte
 * buffers. Range is checked only by the array indexer.
 */
using System;
using System.Text;

namespace Lorvitor.ComponentModel
{
    public class ByteUtilities
    {
        /// <summary>
        /// Copies at most len - 1 encoded bytes into a zeroed buffer of length len, so the last
        /// byte is always zero. "abc" in ASCII with len 3 gives 'a', 'b', 0.
        /// </summary>
        public static byte[] WriteNullTerminatedString(string input, Encoding charset, int len)
        {
            byte[] encoded = charset.GetBytes(input);
            byte[] buf = new byte[len];

            //Padding is done by zero-initialization.
            Array.Copy(encoded, 0, buf, 0, Math.Min(encoded.Length, len - 1));

            return buf;
        }

        public static int GetEncodedLength(string input, System.Text.Encoding charset)
        {
            byte[] encoded = charset.GetBytes(input);
            return encoded.Length;
        }

        public static void WriteByte(byte[] bytes, int offset, int value)
        {
            // Keeps the low 8 bits: 0x1FF writes 0xFF.
            bytes[offset] = (byte)(value & 0xff);
        }

        public static void WriteLeShort(byte[] bytes, int offset, int value)
        {
            // Low byte first: 0x1234 writes 34, then 12.
            bytes[offset] = (byte)(value & 0xff);
            bytes[offset + 1] = (byte)((value >> 8) & 0xff);
        }

        public static void WriteLeInt(byte[] bytes, int offset, int value)
        {
            bytes[offset] = (byte)(value & 0xff);
            bytes[offset + 1] = (byte)((value >> 8) & 0xff);
            bytes[offset + 2] = (byte)((value >> 16) & 0xff);
            bytes[offset + 3] = (byte)((value >> 24) & 0xff);
        }

        public static void WriteLeLong(byte[] bytes, int offset, long value)
        {
            // The post-increment walks eight consecutive bytes, from the lowest-order byte to the
            // highest.
            bytes[offset++] = (byte)(0xff & value);
            bytes[offset++] = (byte)(0xff & (value >> 8));
            bytes[offset++] = (byte)(0xff & (value >> 16));
            bytes[offset++] = (byte)(0xff & (value >> 24));
            bytes[offset++] = (byte)(0xff & (value >> 32));
            bytes[offset++] = (byte)(0xff & (value >> 40));
            bytes[offset++] = (byte)(0xff & (value >> 48));
            bytes[offset] = (byte)(0xff & (value >> 56));
        }

        public static byte ReadUnsignedByte(byte[] bytes, int offset)
        {
            return (byte)(bytes[offset] & 0xff);
        }

        public static ushort ReadUnsignedShort(byte[] bytes, int offset)
        {
            // Inverse of WriteLeShort: bytes 34 12 read back as 0x1234.
            return (ushort)((((bytes[offset + 1] & 0xff) << 8) |
                              (bytes[offset] & 0xff)));
        }

        public static uint ReadUnsigned24BitNum(byte[] bytes, int offset)
        {
            // Three bytes, lowest first: bytes 01 02 03 read as 0x030201.
            return ((((uint)bytes[offset + 2] & 0xffu) << 16) |
                   (((uint)bytes[offset + 1] & 0xffu) << 8) |
                   ((uint)bytes[offset] & 0xffu));
        }

        public static uint ReadUnsignedInt(byte[] bytes, int offset)
        {
            return ((((uint)bytes[offset + 3] & 0xffu) << 24) |
                    (((uint)bytes[offset + 2] & 0xffu) << 16) |
                    (((uint)bytes[offset + 1] & 0xffu) << 8) |
                    ((uint)bytes[offset] & 0xffu));
        }

        public static ulong ReadUnsignedLong(byte[] bytes, int offset)
        {
            // Eight bytes, lowest first, built as an unsigned value, so a set top bit is not
            // sign-extended.
            return (((ulong)bytes[offset + 7] << 56) |
                   (((ulong)bytes[offset + 6] & 0xff) << 48) |
                   (((ulong)bytes[offset + 5] & 0xff) << 40) |
                   (((ulong)bytes[offset + 4] & 0xff) << 32) |
                   (((ulong)bytes[offset + 3] & 0xff) << 24) |
                   (((ulong)bytes[offset + 2] & 0xff) << 16) |
                   (((ulong)bytes[offset + 1] & 0xff) << 8) |
                   ((uint)bytes[offset] & 0xff));
        }

        public static bool IsBitSet(byte value, int bitPosition)
        {
            // Bit 0 is the least significant bit: value 4 at position 2 gives true.
            return (value & (1 << bitPosition)) != 0;
        }
    }
}

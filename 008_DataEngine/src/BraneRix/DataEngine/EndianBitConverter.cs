/*
 * Turns runs of bytes into numbers in a byte order that a subclass chooses. Every integer read
 * goes through CheckedFromBytes, which checks the buffer and the range and then has the subclass's
 * FromBytes build 2, 4 or 8 bytes into a long. The narrower types keep only its low bits. Float
 * and double reads reinterpret the integer's bits.
 */
using System;

namespace BraneRix.DataEngine
{
    /// <summary>Byte order of an <see cref="EndianBitConverter"/>.</summary>
    public enum Endianness
    {
        LittleEndian,
        BigEndian
    }

    /// <summary>
    /// Reads numbers from bytes in a chosen byte order. The subclasses (Big/LittleEndianBitConverter)
    /// give FromBytes and CopyBytesImpl; the conversions EndianBinaryReader calls are built on them.
    /// </summary>
    public abstract class EndianBitConverter
    {
        public abstract bool IsLittleEndian();

        public abstract Endianness Endianness { get; }

        protected abstract void CopyBytesImpl(long value, int bytes, byte[] buffer, int index);

        protected abstract long FromBytes(byte[] buffer, int startIndex, int bytesToConvert);

        private long CheckedFromBytes(byte[] value, int startIndex, int bytesToConvert)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            // The read needs bytesToConvert bytes from startIndex onward: reading 4 bytes from a
            // 6-byte buffer allows startIndex 0 to 2 and rejects 3.
            if (startIndex < 0 || startIndex > value.Length - bytesToConvert)
                throw new ArgumentOutOfRangeException(nameof(startIndex));
            return FromBytes(value, startIndex, bytesToConvert);
        }

        public short ToInt16(byte[] value, int startIndex)
        {
            // Unchecked keeps the low 16 bits, whatever FromBytes put above them: low bits 0xFFFF
            // give -1.
            return unchecked((short)CheckedFromBytes(value, startIndex, 2));
        }

        public int ToInt32(byte[] value, int startIndex)
        {
            return unchecked((int)CheckedFromBytes(value, startIndex, 4));
        }

        public long ToInt64(byte[] value, int startIndex)
        {
            return CheckedFromBytes(value, startIndex, 8);
        }

        public ushort ToUInt16(byte[] value, int startIndex)
        {
            return unchecked((ushort)CheckedFromBytes(value, startIndex, 2));
        }

        public uint ToUInt32(byte[] value, int startIndex)
        {
            return unchecked((uint)CheckedFromBytes(value, startIndex, 4));
        }

        public ulong ToUInt64(byte[] value, int startIndex)
        {
            return unchecked((ulong)CheckedFromBytes(value, startIndex, 8));
        }

        public float ToSingle(byte[] value, int startIndex)
        {
            // Both BitConverter calls use the machine's byte order, so the 32-bit pattern passes
            // through unchanged and is then reinterpreted as a float.
            return BitConverter.ToSingle(BitConverter.GetBytes(ToInt32(value, startIndex)), 0);
        }

        public double ToDouble(byte[] value, int startIndex)
        {
            return BitConverter.Int64BitsToDouble(ToInt64(value, startIndex));
        }

        /// <summary>A decimal as its four 32-bit parts (low, middle, high, flags), each in this byte order.</summary>
        public decimal ToDecimal(byte[] value, int startIndex)
        {
            var parts = new int[4];
            // The parts sit at offsets 0, 4, 8 and 12, so 16 bytes are needed, and each ToInt32
            // call checks its own range.
            for (int i = 0; i < 4; i++)
                parts[i] = ToInt32(value, startIndex + i * 4);
            return new decimal(parts);
        }
    }
}

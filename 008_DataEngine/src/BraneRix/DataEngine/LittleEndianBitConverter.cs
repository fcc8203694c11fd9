namespace BraneRix.DataEngine
{
    /// <summary>
    /// Converts between integers and bytes with the least significant byte at the lowest index.
    /// </summary>
    public sealed class LittleEndianBitConverter : EndianBitConverter
    {
        /// <summary>
        /// Constructs a little-endian converter.
        /// </summary>
        public LittleEndianBitConverter()
        {
        }

        /// <summary>
        /// Indicates the byte order ("endianess") in which data is converted using this class.
        /// </summary>
        /// <returns>true if the byte order is little-endian; false if it is big-endian</returns>
        public override bool IsLittleEndian()
        {
            return true;
        }

        /// <summary>
        /// Indicates the byte order ("endianess") in which data is converted using this class.
        /// </summary>
        /// <value>true if the byte order is little-endian; false if it is big-endian</value>
        public override Endianness Endianness
        {
            get { return Endianness.LittleEndian; }
        }

        /// <summary>
        /// Copies the specified number of bytes from value to buffer, starting at index.
        /// </summary>
        /// <param name="value">The value to copy</param>
        /// <param name="bytes">The number of bytes to copy</param>
        /// <param name="buffer">The buffer to copy the bytes into</param>
        /// <param name="index">The index to start at</param>
        protected override void CopyBytesImpl(long value, int bytes, byte[] buffer, int index)
        {
            for (int i = 0; i < bytes; i++)
            {
                // The lowest byte is written first, then the value shifts right; a value of 0x0102
                // written over 2 bytes gives {0x02, 0x01}.
                buffer[i + index] = unchecked((byte)(value & 0xff));
                value = value >> 8;
            }
        }

        /// <summary>
        /// Converts the given number of bytes from the given buffer, starting at
        /// the given index, into a long, using the bytes as the least significant
        /// part of the long. By the time this is called, the arguments have been validated.
        /// </summary>
        /// <param name="buffer">The buffer to retrieve the bytes from</param>
        /// <param name="startIndex">The first index of interest in the buffer</param>
        /// <param name="bytesToConvert">The number of bytes to use in the conversion</param>
        /// <returns>buffer[startIndex] + buffer[startIndex+1]*256 + buffer[startIndex+2]*256^2 ...
        /// + buffer[startIndex+bytesToConvert-1]*(256^(bytesToConvert-1)) </returns>
        protected override long FromBytes(byte[] buffer, int startIndex, int bytesToConvert)
        {
            long ret = 0;
            for (int i = 0; i < bytesToConvert; i++)
            {
                // Walks from the last byte back to the first, so the first byte ends up least
                // significant; {0x02, 0x01} reads as 0x0102.
                ret = unchecked((ret << 8) | buffer[startIndex + bytesToConvert - 1 - i]);
            }
            return ret;
        }
    }
}

using System;

namespace BraneRix.DataEngine
{
	/// <summary>
	/// Converter for big-endian architectures - the most significant
	/// byte is at the lowest address.
	/// </summary>
	public sealed class BigEndianBitConverter : EndianBitConverter
	{
		public BigEndianBitConverter()
		{
		}
		
		// Inherit base summary

		public sealed override bool IsLittleEndian()
        {
            return false;
        }

        public override Endianness Endianness
        {
            get { return Endianness.BigEndian; }
        }
		
		/// <summary>
		/// Convert
		/// </summary>
		/// <param name="value">The value to copy, filling
		/// the given number of bytes with the big-endian
		/// representation.</param>
		/// <param name="buffer">The buffer to write the bytes into</param>
		/// <param name="bytes">The number of bytes to copy</param>
		/// <param name="index">The index into the array at which to start writing</param>
		protected override void CopyBytesImpl (long value, int bytes, byte[] buffer, int index)
		{
			// The lowest byte goes to the last slot. For example, 0x0102 in 2 bytes writes {0x01,
			// 0x02}. Higher bytes beyond the given count are dropped.
			int endOffset = index+bytes-1;
			for (int i=0; i < bytes; i++)
			{
				buffer[endOffset-i] = (byte)(value&0xff);
				value = value >> 8;
			}
		}
		
		/// <summary>
		/// Converts a number of bytes in a buffer to an integer,
		/// using big-endian representation. Not publicly exposed
		/// because we don't want to support Int24.
		/// </summary>
		/// <param name="buffer">Buffer to retrieve bytes from</param>
		/// <param name="startIndex">Index of first byte to retrieve</param>
		/// <param name="bytesToConvert">The number of bytes to use in the result</param>
		/// <returns>The bytes converted into a long</returns>
		protected override long FromBytes (byte[] buffer, int startIndex, int bytesToConvert)
		{
			long ret=0;
			for (int i=0; i < bytesToConvert; i++)
			{
				// Shifts earlier bytes up, so the first byte ends as the most significant. For
				// example, {0x01, 0x02} gives 0x0102. No sign extension is done for fewer than 8
				// bytes.
				ret = unchecked((ret<<8) | buffer[startIndex+i]);
			}
			return ret;
		}
	}
}

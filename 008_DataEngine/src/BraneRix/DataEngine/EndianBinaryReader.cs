/*
 * Extends BinaryReader so that multi-byte numeric reads decode their bytes through a given
 * EndianBitConverter, whose byte order then decides the result. Each override reads exactly the
 * type's width and converts from offset 0. Reads that are not overridden, such as ReadByte,
 * ReadBoolean, ReadChar and ReadString, keep BinaryReader's own behaviour. The two-argument
 * constructor uses UTF-8 for text.
 */
using System;
using System.IO;
using System.Text;

namespace BraneRix.DataEngine
{
    public class EndianBinaryReader : BinaryReader
    {
        readonly EndianBitConverter _bitConverter; 
        public EndianBinaryReader(EndianBitConverter bitConverter, Stream stream) : this(bitConverter, stream, Encoding.UTF8) {}
        public EndianBinaryReader(EndianBitConverter bitConverter, Stream stream, Encoding encoding) : base(stream, encoding)
        {
            // A missing converter throws here. Without one, every overridden read would fail
            // later.
            if (bitConverter == null) throw new ArgumentNullException("bitConverter");
            if (encoding == null) throw new ArgumentNullException("encoding");
            _bitConverter = bitConverter;
        }

        public EndianBitConverter BitConverter
        {
            get { return _bitConverter; }
        }

        public override short ReadInt16()
        {
            // Near the end of the stream, ReadBytes returns fewer bytes instead of throwing, and
            // that short array goes to the converter unchanged.
            return _bitConverter.ToInt16(ReadBytes(2), 0);
        }

        public override Int32 ReadInt32()
        {
            return _bitConverter.ToInt32(ReadBytes(4), 0);
        }

        public override Int64 ReadInt64()
        {
            return _bitConverter.ToInt64(ReadBytes(8), 0);
        }

        public override UInt16 ReadUInt16()
        {
            return _bitConverter.ToUInt16(ReadBytes(2), 0);
        }

        public override UInt32 ReadUInt32()
        {
            return _bitConverter.ToUInt32(ReadBytes(4), 0);
        }

        public override UInt64 ReadUInt64()
        {
            return _bitConverter.ToUInt64(ReadBytes(8), 0);
        }

        public override float ReadSingle()
        {
            return _bitConverter.ToSingle(ReadBytes(4), 0);
        }

        public override double ReadDouble()
        {
            return _bitConverter.ToDouble(ReadBytes(8), 0);
        }

        public override decimal ReadDecimal()
        {
            // A decimal takes 16 bytes, all handed to the converter for decoding.
            return _bitConverter.ToDecimal(ReadBytes(16), 0);
        }
    }
}

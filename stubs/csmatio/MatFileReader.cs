// Stand-in for csmatio's reader (the library is not served here): reads a MAT-file level 5 (little-endian), its
// compressed and plain matrices of class double (any stored number type), char, cell and struct.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using csmatio.types;

namespace csmatio.io
{
    /// <summary>Which variables to read: this stand-in reads them all.</summary>
    public class MatFileFilter
    {
    }

    public class MatFileReader
    {
        private const int miINT8 = 1, miUINT8 = 2, miINT16 = 3, miUINT16 = 4, miINT32 = 5, miUINT32 = 6, miSINGLE = 7, miDOUBLE = 9,
            miINT64 = 12, miUINT64 = 13, miMATRIX = 14, miCOMPRESSED = 15, miUTF8 = 16;
        private const int mxCELL = 1, mxSTRUCT = 2, mxCHAR = 4;

        /// <summary>
        /// The filter is not consulted, so every variable is read, whereas csmatio skips the
        /// variables whose names the filter does not list.
        /// </summary>
        public MatFileReader(Stream stream, MatFileFilter filter)
        {
            var reader = new BinaryReader(stream);
            reader.ReadBytes(128);
            while (stream.Position < stream.Length)
            {
                int type = reader.ReadInt32(), size = reader.ReadInt32();
                byte[] body = reader.ReadBytes(size);
                if (type == miCOMPRESSED)
                {
                    // zlib: a 2-byte header before the deflate stream
                    using (var inflated = new DeflateStream(new MemoryStream(body, 2, body.Length - 2), CompressionMode.Decompress))
                    using (var plain = new MemoryStream())
                    {
                        inflated.CopyTo(plain);
                        var inner = new BinaryReader(new MemoryStream(plain.ToArray()));
                        type = inner.ReadInt32();
                        size = inner.ReadInt32();
                        body = inner.ReadBytes(size);
                    }
                }
                else if (size % 8 != 0)
                    reader.ReadBytes(8 - size % 8);
                if (type == miMATRIX)
                    Data.Add(ReadMatrix(body));
            }
        }

        /// <summary>The file's variables in the order they stand.</summary>
        public List<MLArray> Data { get; } = new List<MLArray>();

        private static MLArray ReadMatrix(byte[] body)
        {
            if (body.Length == 0)
                return new MLDouble(string.Empty, new[] { 0, 0 }, new double[0]);
            var r = new BinaryReader(new MemoryStream(body));
            int mxClass = (int)(ReadElement(r, out _)[0] & 0xFF);
            byte[] dimBytes = ReadElement(r, out _);
            var dims = new int[dimBytes.Length / 4];
            for (int i = 0; i < dims.Length; i++)
                dims[i] = BitConverter.ToInt32(dimBytes, 4 * i);
            string name = Encoding.ASCII.GetString(ReadElement(r, out _));
            int count = 1;
            foreach (int d in dims)
                count *= d;

            switch (mxClass)
            {
                case mxCELL:
                    var cells = new MLArray[count];
                    for (int i = 0; i < count; i++)
                        cells[i] = ReadMatrix(ReadElement(r, out _));
                    return new MLCell(name, dims, cells);
                case mxSTRUCT:
                    int nameLength = BitConverter.ToInt32(ReadElement(r, out _), 0);
                    byte[] names = ReadElement(r, out _);
                    var fields = new List<string>();
                    for (int i = 0; i + nameLength <= names.Length; i += nameLength)
                        fields.Add(Encoding.ASCII.GetString(names, i, nameLength).TrimEnd('\0'));
                    var values = new Dictionary<string, MLArray>[count];
                    for (int i = 0; i < count; i++)
                    {
                        values[i] = new Dictionary<string, MLArray>();
                        foreach (string field in fields)
                            values[i][field] = ReadMatrix(ReadElement(r, out _));
                    }
                    return new MLStructure(name, dims, values);
                case mxCHAR:
                    byte[] text = ReadElement(r, out int charType);
                    var chars = charType == miUTF8 || charType == miUINT8 || charType == miINT8
                        ? Encoding.UTF8.GetString(text).ToCharArray() : Encoding.Unicode.GetString(text).ToCharArray();
                    return new MLChar(name, dims, chars);
                default:
                    // Every other class, numeric or sparse, becomes an MLDouble built from the
                    // first data element only, so any imaginary part after it is not read.
                    // Instead, csmatio builds the array type that matches the class, such as
                    // MLInt32, MLUInt8 or MLSparse, and keeps the imaginary part of complex
                    // arrays.
                    byte[] real = ReadElement(r, out int numberType);
                    return new MLDouble(name, dims, ToDoubles(real, numberType));
            }
        }

        /// <summary>One data element (small or normal form): its bytes, and its type through <paramref name="type"/>.</summary>
        private static byte[] ReadElement(BinaryReader r, out int type)
        {
            uint tag = r.ReadUInt32();
            if ((tag >> 16) != 0)
            {
                // small data element: size in the upper half of the tag, data in the next 4 bytes
                type = (int)(tag & 0xFFFF);
                byte[] small = r.ReadBytes(4);
                Array.Resize(ref small, (int)(tag >> 16));
                return small;
            }
            type = (int)tag;
            int size = r.ReadInt32();
            byte[] data = r.ReadBytes(size);
            if (size % 8 != 0 && type != miMATRIX)
                r.ReadBytes(8 - size % 8);
            return data;
        }

        private static double[] ToDoubles(byte[] data, int type)
        {
            int width = type == miINT8 || type == miUINT8 ? 1 : type == miINT16 || type == miUINT16 ? 2
                : type == miINT32 || type == miUINT32 || type == miSINGLE ? 4 : 8;
            var values = new double[data.Length / width];
            for (int i = 0; i < values.Length; i++)
            {
                int at = i * width;
                switch (type)
                {
                    case miINT8: values[i] = (sbyte)data[at]; break;
                    case miUINT8: values[i] = data[at]; break;
                    case miINT16: values[i] = BitConverter.ToInt16(data, at); break;
                    case miUINT16: values[i] = BitConverter.ToUInt16(data, at); break;
                    case miINT32: values[i] = BitConverter.ToInt32(data, at); break;
                    case miUINT32: values[i] = BitConverter.ToUInt32(data, at); break;
                    case miSINGLE: values[i] = BitConverter.ToSingle(data, at); break;
                    case miINT64: values[i] = BitConverter.ToInt64(data, at); break;
                    case miUINT64: values[i] = BitConverter.ToUInt64(data, at); break;
                    default: values[i] = BitConverter.ToDouble(data, at); break;
                }
            }
            return values;
        }
    }
}

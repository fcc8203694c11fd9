using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BraneRix.DataEngine.GarrezoFileFormat.Media
{
    /// <summary>
    /// Written from its callers: a reader of RIFF files (AVI), as XMPRiffParser calls it. OpenFile lists the
    /// file's RIFF segments ('RIFF' size type, one after another); ReadElement reads the next element of a segment or
    /// list and hands a chunk to the chunk processor (which reads it with ReadData, leaving the position where it was,
    /// and passes it with SkipData) or a list ('LIST' size type) to the list processor, counting down the bytes left.
    /// </summary>
    public class RiffParser
    {
        public delegate void ProcessChunkElement(RiffParser rp, int FourCC, int length, int paddedLength);

        public delegate void ProcessListElement(RiffParser rp, int FourCC, int length);

        private static readonly int RiffFourCC = ToFourCC("RIFF");
        private static readonly int ListFourCC = ToFourCC("LIST");

        private FileStream _stream;
        private BinaryReader _reader;
        private readonly List<RiffSegment> _segments = new List<RiffSegment>();

        public IEnumerable<RiffSegment> Segments { get { return _segments; } }

        public static int ToFourCC(string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text.PadRight(4).Substring(0, 4));
            return BitConverter.ToInt32(bytes, 0);
        }

        public void OpenFile(string filename)
        {
            _stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            _reader = new BinaryReader(_stream);
            _segments.Clear();
            while (_stream.Length - _stream.Position >= 12)
            {
                var riff = _reader.ReadInt32();
                var size = _reader.ReadInt32();
                var type = _reader.ReadInt32();
                if (riff != RiffFourCC || size < 4)
                {
                    if (_segments.Count == 0)
                        throw new RiffParserException("Not a RIFF file: " + filename);
                    break;
                }
                _segments.Add(new RiffSegment { FileRIFF = riff, FileType = type, Offset = _stream.Position, DataSize = size - 4 });
                _stream.Position += (size - 4) + ((size - 4) & 1);
            }
        }

        public bool InitializeSegment(RiffSegment segment)
        {
            if (_stream == null || segment.Offset > _stream.Length)
                return false;
            _stream.Position = segment.Offset;
            return true;
        }

        public bool ReadElement(ref int bytesLeft, ProcessChunkElement chunk, ProcessListElement list)
        {
            if (bytesLeft < 8 || _stream.Length - _stream.Position < 8)
                return false;
            var fourCC = _reader.ReadInt32();
            var size = _reader.ReadInt32();
            bytesLeft -= 8;
            if (size < 0 || size > bytesLeft)
                return false;
            var padded = size + (size & 1);
            if (fourCC == ListFourCC)
            {
                if (size < 4)
                    return false;
                var type = _reader.ReadInt32();
                bytesLeft -= padded;
                list?.Invoke(this, type, size - 4);
                return true;
            }
            bytesLeft -= Math.Min(padded, bytesLeft);
            if (chunk != null)
                chunk(this, fourCC, size, padded);
            else
                SkipData(padded);
            return true;
        }

        public void ReadData(byte[] buffer, int offset, int length)
        {
            var position = _stream.Position;
            _stream.Read(buffer, offset, length);
            _stream.Position = position;
        }

        public void SkipData(int length)
        {
            _stream.Position += length;
        }

        public void CloseFile()
        {
            _reader?.Close();
            _stream = null;
            _reader = null;
        }
    }
}

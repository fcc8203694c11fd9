/*
 * Parses a file's signature and segment table into a LorvitorHeader2, and provides readers that
 * pull a segment's payload back as a UTF-16 string or a double. After the signature and version
 * byte, each segment is a 6-byte head (Int16 id, UInt32 size) followed by its payload. Zero sizes
 * are then filled in from the stream length.
 */
using System;
using System.IO;
using System.Text;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.PriraRa
{
    public class LorvitorLoader2
    {
        public LorvitorLoader2()
        {
        }

        public static LorvitorHeader2 LoadHeader(BinaryReader reader)
        {
            // Files must begin with the three signature bytes LorvitorWriter.WriteHeader writes
            // (AES.LORVITOR) followed by a version byte; anything else returns null.
            byte[] bytes = reader.ReadBytes(3);
            if (Encoding.ASCII.GetString(bytes) != AES.LORVITOR)
            {
                return null;
            }
            int version = (int)reader.ReadByte();
            LorvitorHeader2 lorvitorHeader = new LorvitorHeader2
            {
                Version = version
            };

            // Loops while a full 6-byte head fits before the end; seeking past the end of a
            // truncated payload also ends the loop.
            while (reader.BaseStream.Position <= reader.BaseStream.Length - 0x6L)
            {
                short id = reader.ReadInt16();
                uint size = reader.ReadUInt32();
                long position = reader.BaseStream.Position;
                // An id outside 1..8191 ends the table, and the head bytes already read are not
                // rewound.
                if (!ValidSegment(id))
                {
                    break;
                }
                lorvitorHeader.AddSegment(id, position, size);
                reader.BaseStream.Seek((long)((ulong)size), SeekOrigin.Current);
            }
            // Zero-size 256 and 513 segments are stretched to the end of the stream here, and the
            // header is flagged as updated.
            UpdateSegments(lorvitorHeader, reader);
            // A last segment of any id that still has size zero is stretched the same way: with a
            // stream length of 1000 and payload at 400, the size becomes 600.
            if (lorvitorHeader.Segments.Length > 0 && lorvitorHeader.Segments[lorvitorHeader.Segments.Length - 1].Size == 0u)
            {
                LorvitorSegment lorvitorSegment = lorvitorHeader.Segments[lorvitorHeader.Segments.Length - 1];
                lorvitorSegment.Size = (uint)(reader.BaseStream.Length - lorvitorSegment.Position);
            }
            return lorvitorHeader;
        }

        private static void UpdateSegments(LorvitorHeader2 header, BinaryReader reader)
        {
            LorvitorSegment[] segments = header.Segments;
            for (int i = 0; i < segments.Length; i++)
            {
                LorvitorSegment lorvitorSegment = segments[i];
                if (lorvitorSegment.Size == 0u && (lorvitorSegment.ID == 256 || lorvitorSegment.ID == 513))
                {
                    lorvitorSegment.Size = (uint)(reader.BaseStream.Length - lorvitorSegment.Position);
                    header.UpdateSegments = true;
                }
            }
        }

        private static bool ValidSegment(short id)
        {
            return id > 0 && id < 8192;
        }

        internal static string ReadSegmentString(LorvitorSegment segment, BinaryReader reader)
        {
            reader.BaseStream.Seek(segment.Position, SeekOrigin.Begin);
            // Decodes Size payload bytes as little-endian UTF-16.
            return Encoding.Unicode.GetString(reader.ReadBytes((int)((ulong)segment.Size)));
        }

        internal static double ReadSegmentDouble(LorvitorSegment segment, BinaryReader reader)
        {
            reader.BaseStream.Seek(segment.Position, SeekOrigin.Begin);
            // Reads the first 8 payload bytes, whatever the segment's size.
            return reader.ReadDouble();
        }
    }
}

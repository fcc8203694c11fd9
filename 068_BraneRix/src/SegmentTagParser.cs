/*
 * Parses the tagged binary records of a waveform file; each record is a 16-bit tag, a 32-bit
 * payload size and the payload. ReadTagHeader reads one begin tag wherever the stream stands.
 * ReadTagSequence reads a begin tag whose 8-byte payload is the absolute end position of its
 * sequence, loads everything up to there into memory and splits it into TagRecords.
 * ValidateRowHeader checks each row against the payload size its tag kind requires, and rejected
 * rows are skipped.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Garrezo.WaveformFile;

using log4net;


internal sealed class SegmentTagParser
{
    private static ILog s_logger = LogManager.GetLogger(typeof(SegmentTagParser));

    public SegmentTagParser()
    {
    }

    private static WaveformFileTag GetTypeFromInt(int type)
    {
        // Values outside the enum collapse to Unknown, which ValidateRowHeader rejects through its
        // default branch.
        if (Enum.IsDefined(typeof(WaveformFileTag), type) == false)
        {
            return WaveformFileTag.Unknown;
        }
        return (WaveformFileTag)type;
    }

    private static bool ValidateRowHeader(TagRecord row)
    {
        switch (row.Tag)
        {
            case WaveformFileTag.HeaderBegin:
            case WaveformFileTag.ChanListBegin:
            case WaveformFileTag.ChannelBegin:
            case WaveformFileTag.DataBlockBegin:
            case WaveformFileTag.BlockListBegin:
            case WaveformFileTag.BlockEntryBegin:
            case WaveformFileTag.StorageInfoBegin:
            case WaveformFileTag.SuperIndexBegin:
            case WaveformFileTag.SuperSegmentBegin:
            case WaveformFileTag.SuperEntryBegin:
                // Begin tags carry an 8-byte payload, which ReadTagSequence reads as the
                // sequence's end position.
                if (row.Size != 8)
                {
                    s_logger.DebugFormat("ValidateRowHeader: found Begin Tag {0} with length {1} != 8", row.Tag, row.Size);
                    return false;
                }
                else
                {
                    return true;
                }

            case WaveformFileTag.HeaderEnd:
            case WaveformFileTag.ChanListEnd:
            case WaveformFileTag.ChannelEnd:
            case WaveformFileTag.DataBlockEnd:
            case WaveformFileTag.BlockListEnd:
            case WaveformFileTag.BlockEntryEnd:
            case WaveformFileTag.StorageInfoEnd:
            case WaveformFileTag.SuperSegmentEnd:
            case WaveformFileTag.SuperEntryEnd:
            case WaveformFileTag.SuperIndexEnd:
                // End tags are bare markers with no payload.
                if (row.Size != 0)
                {
                    s_logger.DebugFormat("ValidateRowHeader: found End Tag {0} with length {1} != 0", row.Tag, row.Size);
                    return false;
                }
                else
                {
                    return true;
                }

            case WaveformFileTag.SubjectId:
            case WaveformFileTag.ChannelId:
                if (row.Size != sizeof(Int64))
                {
                    s_logger.DebugFormat("ValidateRowHeader: found LONG Tag {0} with length {1} != 8", row.Tag, row.Size);
                    return false;
                }
                else
                {
                    return true;
                }

            case WaveformFileTag.FileVersion:
            case WaveformFileTag.ChannelIdInt:
            case WaveformFileTag.StorageInfoType:
            case WaveformFileTag.LowScale:
            case WaveformFileTag.HighScale:
            case WaveformFileTag.SubjectIdInt:
            case WaveformFileTag.AcqSuccessfullyCompleted:
                if (row.Size != sizeof(Int32))
                {
                    s_logger.DebugFormat("ValidateRowHeader: found INTEGER Tag {0} with length {1} != 4", row.Tag, row.Size);
                    return false;
                }
                else
                {
                    return true;
                }

            case WaveformFileTag.AdLow:
            case WaveformFileTag.AdHigh:
                if (row.Size != sizeof(Int16))
                {
                    s_logger.DebugFormat("ValidateRowHeader: found SHORT Tag {0} with length {1} != 2", row.Tag, row.Size);
                    return false;
                }
                else
                {
                    return true;
                }

            case WaveformFileTag.ChannelListPtr:
            case WaveformFileTag.BlockListPtr:
            case WaveformFileTag.TicksPerSample:
            case WaveformFileTag.StartTime:
            case WaveformFileTag.EndTime:
            case WaveformFileTag.BlockPtr:
            case WaveformFileTag.SuperIndexPtr:
            case WaveformFileTag.EarliestFileTime:
            case WaveformFileTag.LatestFileTime:
                if (row.Size != sizeof(Int64))
                {
                    s_logger.DebugFormat("ValidateRowHeader: found PTR Tag {0} with length {1} != 8", row.Tag, row.Size);
                    return false;
                }
                else
                {
                    return true;
                }

            // Variable-length payloads: any size is accepted, including zero.
            case WaveformFileTag.DataChunk:
            case WaveformFileTag.SubjectName:
            case WaveformFileTag.LocalTimeZoneID:
                return true;

            case WaveformFileTag.Unused3:
            case WaveformFileTag.Unused1:
            case WaveformFileTag.Unused2:
                // Reserved tags are rejected without logging.
                return false;

            default:
                s_logger.DebugFormat("Unrecognized tag {0},{1}.", row.Tag, row.Size);
                return false;
        }
    }

    public static TagRecord ReadTagHeader(Stream stream)
    {
        TagRecord retVal;
        // The reader is left undisposed. Disposing a BinaryReader would by default also close the
        // caller's stream, which here stays open and positioned just after what was read.
        BinaryReader reader = new BinaryReader(stream);
        try
        {
            Int16 typeValue = reader.ReadInt16();
            // Only begin tags are decoded. Any other value yields a record with tag
            // GetTypeFromInt(0), size 0, no payload and Offset set to the stream length.
            WaveformFileTag rowType = (WaveformFileTag)typeValue;
            switch (rowType)
            {
                case WaveformFileTag.HeaderBegin:
                case WaveformFileTag.ChanListBegin:
                case WaveformFileTag.ChannelBegin:
                case WaveformFileTag.DataBlockBegin:
                case WaveformFileTag.BlockListBegin:
                case WaveformFileTag.BlockEntryBegin:
                case WaveformFileTag.StorageInfoBegin:
                case WaveformFileTag.SuperIndexBegin:
                case WaveformFileTag.SuperSegmentBegin:
                case WaveformFileTag.SuperEntryBegin:
                    {
                        TagRecord row2 = new TagRecord();
                        row2.Tag = GetTypeFromInt(typeValue);
                        row2.Size = reader.ReadInt32();
                        // Offset is the payload start, 6 bytes past the tag's first byte; after
                        // the payload the stream sits 14 bytes past it.
                        row2.Offset = reader.BaseStream.Position;
                        row2.Payload = reader.ReadBytes(8);
                        retVal = row2;
                        break;
                    }
                default:
                    {
                        TagRecord row = new TagRecord();
                        row.Tag = GetTypeFromInt(0);
                        row.Size = 0;
                        row.Offset = reader.BaseStream.Length;
                        retVal = row;
                        break;
                    }
            }
        }
        catch (Exception)
        {
            // Any read failure, such as EndOfStreamException on a short stream, gives the same
            // fallback record as the default branch.
            TagRecord row = new TagRecord();
            row.Tag = GetTypeFromInt(0);
            row.Size = 0;
            row.Offset = reader.BaseStream.Length;
            retVal = row;
        }
        return retVal;
    }

    public static IEnumerable<TagRecord> ReadTagSequence(Stream stream, WaveformFileTag? startTag)
    {
        BinaryReader reader = new BinaryReader(stream);
        List<TagRecord> retVal = new List<TagRecord>();
        // Read the header
        TagRecord header = new TagRecord();
        // There is no fallback here: on a short stream, EndOfStreamException from BinaryReader
        // propagates to the caller.
        header.Tag = GetTypeFromInt(reader.ReadInt16());
        header.Size = reader.ReadInt32();
        header.Offset = reader.BaseStream.Position;

        // With a null startTag, any tag kind is accepted as the header, provided its payload size
        // is 8.
        if ((startTag.HasValue) && (startTag.Value != header.Tag))
        {
            throw (new Exception("Bad Header Tag Read"));
        }
        if (header.Size != sizeof(Int64))
        {
            throw (new Exception("Bad Header Row.  Payload Length should be 8 bytes for a GARREZO_HEADER_BEGIN"));
        }
        header.Payload = reader.ReadBytes(8);

        // The header payload holds the end position of the tag sequence
        Int64 readLength = header.AsInt64();
        // Example: a header tag at position 0 puts its payload at 6 and leaves the stream at 14
        // after it; an end position of 114 then leaves 100 bytes of rows to read.
        Int64 remainingLength = readLength - reader.BaseStream.Position;
        if (remainingLength < 0)
        {
            throw (new Exception("Bad Header Row.  Tag sequence end precedes the header"));
        }
        // The sequence cannot extend beyond the end of the stream
        remainingLength = Math.Min(remainingLength, reader.BaseStream.Length - reader.BaseStream.Position);
        // Guards the int cast used by ReadBytes below.
        if (remainingLength > Int32.MaxValue)
        {
            throw (new Exception("Bad Header Row.  Tag sequence is too long"));
        }
        // The header is the first element of the returned list.
        retVal.Add(header);

        // The whole sequence is read into memory in one call. The caller's stream ends up at the
        // sequence end, or at the stream end if the file is shorter.
        using (MemoryStream buffer = new MemoryStream(reader.ReadBytes((int)remainingLength)))
        using (BinaryReader streamreader = new BinaryReader(buffer))
        {
            // Stops once fewer than 6 bytes remain, the size of a tag plus its size field; any
            // trailing bytes are ignored.
            while (streamreader.BaseStream.Length - streamreader.BaseStream.Position >= sizeof(Int16) + sizeof(Int32))
            {
                TagRecord row = new TagRecord();
                row.Tag = GetTypeFromInt(streamreader.ReadInt16());
                row.Size = streamreader.ReadInt32();
                // header.Offset + 8 is the absolute position where the buffer begins, so this is
                // the row's absolute payload start. For example, with header.Offset 6 the first
                // row's payload starts at 6 + 8 + 6 = 20.
                row.Offset = header.Offset + 8 + streamreader.BaseStream.Position;
                if (row.Size < 0)
                {
                    throw (new Exception("Bad Row.  Payload Length should be >= 0"));
                }
                // A payload claiming more bytes than remain is cut to what is left, which also
                // ends the loop. Zero-size rows leave Payload null.
                if (row.Size > 0)
                {
                    long available = streamreader.BaseStream.Length - streamreader.BaseStream.Position;
                    row.Payload = streamreader.ReadBytes((int)Math.Min((long)row.Size, available));
                }
                // The row's bytes are consumed whether or not it passes, so a rejected row never
                // stalls the loop.
                if (ValidateRowHeader(row))
                {
                    retVal.Add(row);
                }
                // If validation failed, skip this row
            }
        }
        return retVal;
    }
}

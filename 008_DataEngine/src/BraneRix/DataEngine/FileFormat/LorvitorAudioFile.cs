/*
 * Reads the header of a binary audio signal file: a 9-byte ASCII signature, a 16-bit version, then
 * a chain of tagged records that ends at the data block. LoadHeader drives the work. ReadRecords
 * walks the chain once and notes where each record's payload starts, then ParseHeader seeks back
 * to the payloads it needs through FindRecord and the ReadInt, ReadShort and ReadString helpers.
 * All of them share the caller's BinaryReader and move its stream, so LoadHeader leaves the
 * position where the last payload read ended, not at DataPosition.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using System.Windows.Forms;
using BraneRix.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace BraneRix.DataEngine.FileFormat
{
    public static class LorvitorAudioLoader
    {
        /// <summary>
        /// Plain holder for the values ParseHeader extracts; none of its setters check their input.
        /// </summary>
        public sealed class LorvitorAudioHeader
        {
            public enum CompressionType
            {
                None,
                MuLaw
            }
                
            short _version;
            string _hash;
            bool _canplay;
            DateTime _timestamp;
            int _samplingRate;
            /// <summary>
            /// Stream offset just after the 0x100 record's ID, where sample data begins.
            /// </summary>
            int _dataPosition;
            /// <summary>
            /// Added as milliseconds each time TimeStamp is read, so the base time and this offset
            /// can be set in either order. A base of noon with an offset of 250 reads back as 250
            /// ms after noon.
            /// </summary>
            int _diffTimestamp;
            PropertyBag _properties = new PropertyBag();
            CompressionType _compression;
            /// <summary>
            /// Version of the file
            /// </summary>
            public short Version { get { return _version; } set { _version = value; } }
            /// <summary>
            /// Hash of the data
            /// </summary>
            public string Hash { get { return _hash; } set { _hash = value; } }
            /// <summary>
            /// flag to indicate is signal is to be played in verification or now
            /// </summary>
            public bool CanPlay { get { return _canplay; } set { _canplay = value; } }
            /// <summary>
            /// Timestamp for the entire file
            /// </summary>
            public DateTime TimeStamp { get { return _timestamp.AddMilliseconds((double)_diffTimestamp); } set { _timestamp = value; } }
            /// <summary>
            /// Difference between timestamps if not using full timestamp 8 byte 
            /// </summary>
            public int DiffTimeStamp { get { return _diffTimestamp; } set { _diffTimestamp = value; } }
            /// <summary>
            /// Sampling rate for the audio in HZ
            /// </summary>
            public int SamplingRate { get { return _samplingRate; } set { _samplingRate = value; } }
            /// <summary>
            /// Additional properties for the audio
            /// </summary>
            public PropertyBag Properties { get { return _properties; } }
            /// <summary>
            /// Start position of the data in the file
            /// </summary>
            public int DataPosition { get { return _dataPosition; } set { _dataPosition = value; } }

            /// <summary>
            /// Type of compression used on the audio
            /// </summary>
            public CompressionType Compression { get { return _compression; } set { _compression = value; } }

        }

        public static LorvitorAudioHeader LoadHeader(BinaryReader reader)
        {
            if (reader != null)
            {
                // Seeks to offset 0 so the header is read from the start, wherever the caller left
                // the stream.
                reader.BaseStream.Seek(0, SeekOrigin.Begin);
                byte[] idData = reader.ReadBytes(9);
                string id = System.Text.ASCIIEncoding.ASCII.GetString(idData);
                // The signature is compared without regard to case. A stream shorter than 9 bytes
                // yields a shorter string, and any mismatch returns null before more bytes are
                // read.
                if (string.Compare(id, "NOXSIGNAL", true, System.Globalization.CultureInfo.CurrentCulture) != 0)
                {
                    return null;
                }
                LorvitorAudioHeader header = new LorvitorAudioHeader();
                header.Version = reader.ReadInt16();
                LorvitorAudioRecord[] records = ReadRecords(reader);

                if (ParseHeader(header, records, reader) == false)
                {
                    return null;
                }
                return header;
            }
            return null;
        }

        /// <summary>
        /// Returns false as soon as a required record is missing (0x01 hash, 0x04 playable flag,
        /// 0x03 sampling rate, 0x02 timestamp, 0x100 data block), and LoadHeader then discards the
        /// partly filled header. All other records are optional.
        /// </summary>
        static bool ParseHeader(LorvitorAudioHeader header, LorvitorAudioRecord[] records, BinaryReader reader)
        {
            // load the hash
            LorvitorAudioRecord rec = FindRecord(0x01, records);
            if (rec == null)
                return false;
            header.Hash = ReadString(rec, reader);
            // is it playable?
            rec = FindRecord(0x04, records);
            if (rec == null)
                return false;
            // Any non-zero 16-bit value counts as playable.
            header.CanPlay = ReadShort(rec, reader) == 0 ? false : true;
            // Type of compression
            rec = FindRecord(0x06, records);
            // A missing compression record means MuLaw. A present one is cast directly, so 0 gives
            // None, 1 gives MuLaw and other values become unnamed enum values.
            if (rec == null)
                header.Compression = LorvitorAudioHeader.CompressionType.MuLaw;
            else
                header.Compression = (LorvitorAudioHeader.CompressionType)ReadShort(rec, reader);
            RetrieveProperty(0x05, "Label", records, header, reader);
            RetrieveProperty(0x1001, "ClassificationName", records, header, reader);
            RetrieveProperty(0x1002, "GlobalFileNo", records, header, reader);
            RetrieveProperty(0x1003, "InstanceId", records, header, reader);
            RetrieveProperty(0x1004, "SessionId", records, header, reader);
            RetrieveProperty(0x1005, "SourceComputerId", records, header, reader);
            // sampling rate
            rec = FindRecord(0x03, records);
            if (rec == null)
                return false;
            header.SamplingRate = ReadInt(rec, reader);
            // timestamp
            rec = FindRecord(0x02, records);
            if (rec == null)
                return false;
            string timeStr = ReadString(rec, reader);
            header.TimeStamp = StringExtensions.CompactISOAsDateTime(timeStr);
            // Find the datablock
            rec = FindRecord(0x100, records);
            if (rec == null)
                return false;
            // The data block's Position is used as it is rather than read as a payload.
            header.DataPosition = rec.Position;
            // Get time in milliseconds
            rec = FindRecord(0x07, records);
            if (rec != null)
            {
                header.DiffTimeStamp = ReadInt(rec, reader);
            }
            return true;
        }

        static void RetrieveProperty(short id, string propName, LorvitorAudioRecord[] records, LorvitorAudioHeader header, BinaryReader reader)
        {
            LorvitorAudioRecord rec = FindRecord(id, records);
            if (rec != null)
            {

                header.Properties[propName] = ReadString(rec, reader);
            }
        }
        /// <summary>
        /// Each read helper seeks to the record's payload first, so records can be read in any
        /// order once ReadRecords has passed them.
        /// </summary>
        static int ReadInt(LorvitorAudioRecord record, BinaryReader reader)
        {
            reader.BaseStream.Seek(record.Position, SeekOrigin.Begin);
            return reader.ReadInt32();
        }
        static short ReadShort(LorvitorAudioRecord record, BinaryReader reader)
        {
            reader.BaseStream.Seek(record.Position, SeekOrigin.Begin);
            return reader.ReadInt16();
        }
        static LorvitorAudioRecord FindRecord(short id, LorvitorAudioRecord[] records)
        {
            foreach (LorvitorAudioRecord rec in records)
            {
                if (rec.ID == id)
                    return rec;
            }
            return null;
        }
        /// <summary>
        /// Decodes exactly Size bytes as ASCII with no terminator search, so any zero bytes inside
        /// that length stay in the string.
        /// </summary>
        static string ReadString(LorvitorAudioRecord record, BinaryReader reader)
        {
            reader.BaseStream.Seek(record.Position, SeekOrigin.Begin);
            byte[] bufStr = reader.ReadBytes(record.Size);
            return ASCIIEncoding.ASCII.GetString(bufStr);
        }

        /// <summary>
        /// Collects records in file order until the 0x100 record, which is kept as the last
        /// element. ReadRecord returns false only for a null reader, so a chain with no 0x100
        /// record ends in the EndOfStreamException that BinaryReader throws at end of stream.
        /// </summary>
        static LorvitorAudioRecord[] ReadRecords(BinaryReader reader)
        {
            List<LorvitorAudioRecord> list = new List<LorvitorAudioRecord>();
            LorvitorAudioRecord record;
            while (ReadRecord(out record, reader))
            {
                if (record != null)
                {
                    list.Add(record);
                    if (record.ID == 0x100)
                        break;
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Each record is a 16-bit ID, a 16-bit payload size, then the payload, which is skipped.
        /// For example, an ID 0x03 read at offset 11 has its size 4 at offset 13, so Position is 15
        /// and the stream moves to 19 for the next record.
        /// </summary>
        static bool ReadRecord(out LorvitorAudioRecord record, BinaryReader reader)
        {
            if (reader != null)
            {
                short id = reader.ReadInt16();
                // The data block record has no size field, so its Position is taken right after
                // the ID and the zero-length seek leaves the stream there.
                if (id == 0x100)
                {
                    record = new LorvitorAudioRecord();
                    record.ID = id;
                    record.Size = 0;
                    record.Position = (int)reader.BaseStream.Position;
                    reader.BaseStream.Seek(record.Size, SeekOrigin.Current);
                    return true;

                }
                short size = reader.ReadInt16();
                int pos = (int)reader.BaseStream.Position;
                record = new LorvitorAudioRecord();
                record.ID = id;
                record.Position = pos;
                record.Size = size;
                reader.BaseStream.Seek(record.Size, SeekOrigin.Current);

                return true;
            }
            record = null;
            return false;
        }
        /// <summary>
        /// Returns true for exactly the IDs that ParseHeader looks up, and false for any other.
        /// </summary>
        static bool IsValidID(short id)
        {
            switch (id)
            {
                case 0x01:
                case 0x02:
                case 0x03:
                case 0x04:
                case 0x05:
                case 0x06:
                case 0x07:
                case 0x100:
                case 0x1001:
                case 0x1002:
                case 0x1003:
                case 0x1004:
                case 0x1005:
                    return true;
                default:
                    return false;
            }
        }

    }
    /// <summary>
    /// Locates one header record by its tag, its payload length in bytes and the absolute stream
    /// offset where its payload starts.
    /// </summary>
    public sealed class LorvitorAudioRecord
    {
        short _id;
        int _size;
        int _position;
        public short ID { get { return _id; } set { _id = value; } }
        public int Size { get { return _size; } set { _size = value; } }
        public int Position { get { return _position; } set { _position = value; } }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.DataEngine.FileFormat
{
    public static class LorvitorAudioLoader
    {
        #region Constant Fields

        // Structure. Each DataBlock begins with its ID (2 bytes) and its length (2 bytes). If it is the end of data block, then only the ID has been written
        // 1 HASHCODE TO CHECK IF IT IS A VALID FILE. Hashcode is not yet used
        // 2 TIME STAMP (UTCTime), Date and time stamp of recording
        // 3 SAMPLING RATE, sampling rate
        // 4 WILL PLAY. In this case Sound = wav / mp3 / 1=wav. Sound is made ready so application can just start to play
        // 5 DEVICE SERIAL, Unique Device Id returned as a string
        // 6 COMPRESSION - Short value. 0 = None, 1 = Mul - \Law compression of 16 bit signed
        // 7 Diff TimeStamp. WAV only
        // 256 END OG HEADER - Always empty. Marks the start of sound data

        private const short AudioFile_HASH = 1;
        private const short AudioFile_CanPlay = 4;
        private const short AudioFile_TimeStamp = 2;
        private const short AudioFile_SamplingRate = 3;
        private const short AudioFile_DeviceSerial = 5;
        private const short AudioFile_Compression = 6;
        private const short AudioFile_DiffTimeStamp = 7;
        private const short AudioFile_StartOfData = 256;

        private const short AudioFile_DeviceType = 4097;
        private const short AudioFile_DeviceFirmware = 4098;
        private const short AudioFile_DeviceVersion = 4099;
        private const short AudioFile_AnalogFirmware = 4100;
        private const short AudioFile_AnalogVersion = 4101;

        #endregion

        #region Public Interface

        /// <summary>
        /// Open a file stream for editing or reading
        /// Load the header into the dataArray object. Will return false if the file is invalid, otherwise return true.
        /// </summary>
        /// <param name="reader">BinaryReader</param>
        /// <returns></returns>
        public static LorvitorAudioHeader LoadHeader(BinaryReader reader)
        {
            if (reader != null)
            {
                // Move to start
                reader.BaseStream.Seek(0, SeekOrigin.Begin);

                // Read the ASCII file magic, should be: LORVITOR_Audio
                byte[] bytes = reader.ReadBytes(14);
                // The 14-byte magic is compared ignoring case; a shorter stream gives fewer bytes
                // and fails the comparison.
                if (String.Compare(Encoding.ASCII.GetString(bytes), "LORVITOR_Audio", StringComparison.CurrentCultureIgnoreCase) != 0)
                {
                    return null;
                }

                // Version
                LorvitorAudioHeader header = new LorvitorAudioHeader();
                // Two-byte version right after the magic; record scanning starts at offset 16.
                header.Version = reader.ReadInt16();

                // Time to pick up all information
                LorvitorAudioRecord[] records = ScanRecords(reader);

                // Update the header
                if (!UpdateHeader(header, records, reader))
                {
                    return null;
                }

                return header;
            }
            return null;
        }

        #endregion

        #region Private Properties

        private static bool UpdateHeader(LorvitorAudioHeader header, LorvitorAudioRecord[] records, BinaryReader reader)
        {
            // 1. Check Hash
            LorvitorAudioRecord record = FindRecord(AudioFile_HASH, records);
            if (record == null)
            {
                return false;
            }
            header.Hash = LoadString(record, reader);

            // 2. Will the audio playback
            record = FindRecord(AudioFile_CanPlay, records);
            if (record == null)
            {
                return false;
            }
            // Any non-zero value means playable.
            header.CanPlay = LoadShort(record, reader) == 0 ? false : true;

            // Compression
            record = FindRecord(AudioFile_Compression, records);
            if (record == null)
            {
                // Default when mulaw encoder was introduced
                header.Compression = LorvitorAudioHeader.CompressionType.MuLaw;
            }
            else
            {
                // Unknown values are cast through without checks and can give an undefined enum
                // value.
                header.Compression = (LorvitorAudioHeader.CompressionType)LoadShort(record, reader);
            }

            // 5. Device Serial Number
            AddProperty(AudioFile_DeviceSerial, "Device_Serial", records, header, reader);
            AddProperty(AudioFile_DeviceType, "Device_Type", records, header, reader);
            AddProperty(AudioFile_DeviceFirmware, "Device_Firmware", records, header, reader);
            AddProperty(AudioFile_DeviceVersion, "Device_Version", records, header, reader);
            AddProperty(AudioFile_AnalogFirmware, "Analog_Firmware", records, header, reader);
            AddProperty(AudioFile_AnalogVersion, "Analog_Version", records, header, reader);

            // 3. Sampling rate
            record = FindRecord(AudioFile_SamplingRate, records);
            if (record == null)
            {
                return false;
            }
            header.SamplingRate = LoadInt(record, reader);

            // 4. Timestamp
            record = FindRecord(AudioFile_TimeStamp, records);
            if (record == null)
            {
                return false;
            }

            string timeString = LoadString(record, reader);
            // The timestamp text must be in compact ISO form for CompactISOAsDateTime.
            header.TimeStamp = timeString.CompactISOAsDateTime();

            // 256. Is Data started?
            record = FindRecord(AudioFile_StartOfData, records);
            if (record == null)
            {
                return false;
            }
            // Audio data starts at the position right after the end-of-header ID, since that
            // record has no size field.
            header.DataPosition = record.Position;

            // 7. Diff Time Stamp
            record = FindRecord(AudioFile_DiffTimeStamp, records);
            if (record != null)
            {
                // When absent, DiffTimeStamp stays 0 and TimeStamp is unchanged.
                header.DiffTimeStamp = LoadInt(record, reader);
            }
            return true;
        }


        /// <summary>
        /// Optional string records go into Properties under the given name; a missing record leaves
        /// the key unset.
        /// </summary>
        private static void AddProperty(short id, string name, LorvitorAudioRecord[] records, LorvitorAudioHeader header, BinaryReader reader)
        {
            LorvitorAudioRecord record = FindRecord(id, records);
            if (record != null)
            {
                // Values are decoded as ASCII, so bytes above 127 become '?'.
                header.Properties[name] = LoadString(record, reader);
            }
        }

        private static int LoadInt(LorvitorAudioRecord record, BinaryReader reader)
        {
            // Seek the correct posistion
            reader.BaseStream.Seek(record.Position, SeekOrigin.Begin);

            // Read INT data from file
            return reader.ReadInt32();
        }

        private static short LoadShort(LorvitorAudioRecord record, BinaryReader reader)
        {
            // Seek the correct posistion
            reader.BaseStream.Seek(record.Position, SeekOrigin.Begin);

            // Read SHORT data from file
            return reader.ReadInt16();
        }

        private static LorvitorAudioRecord FindRecord(short id, LorvitorAudioRecord[] records)
        {
            foreach (LorvitorAudioRecord record in records)
            {
                if (record.ID == id)
                    return record;
            }
            return null;
        }

        private static string LoadString(LorvitorAudioRecord record, BinaryReader reader)
        {
            // Seek the correct posistion
            reader.BaseStream.Seek(record.Position, SeekOrigin.Begin);

            // Read string data from file
            byte[] bytes = reader.ReadBytes(record.Size);
            return Encoding.ASCII.GetString(bytes);
        }

        private static LorvitorAudioRecord[] ScanRecords(BinaryReader reader)
        {
            List<LorvitorAudioRecord> records = new List<LorvitorAudioRecord>();
            LorvitorAudioRecord record;
            // Stops at the end-of-header record or at a negative size. Running out of stream
            // before that makes ReadInt16 throw EndOfStreamException.
            while (LoadRecord(out record, reader))
            {
                if (record != null)
                {
                    records.Add(record);
                    // Scanning must stop here because what follows is sound data, not records.
                    if (record.ID == AudioFile_StartOfData)
                        break;
                }
            }
            return records.ToArray();
        }

        private static bool LoadRecord(out LorvitorAudioRecord record, BinaryReader reader)
        {
            if (reader != null)
            {
                // Check if this is the end of data
                short id = reader.ReadInt16();

                // End-of-header has only its ID and no length, so it is checked before a size is
                // read.
                if (id == AudioFile_StartOfData)
                {
                    record = new LorvitorAudioRecord();
                    record.ID = id;
                    record.Size = 0;
                    record.Position = (int)reader.BaseStream.Position;
                    // Size is 0, so this seek leaves the stream where it is.
                    reader.BaseStream.Seek(record.Size, SeekOrigin.Current);
                    return true;
                }
                // Read size of this data
                short size = reader.ReadInt16();
                // Sizes are signed 16-bit, so a record can be at most 32767 bytes, and a negative
                // size ends the scan.
                if (size < 0)
                {
                    record = null;
                    return false;
                }

                // Setup record
                int pos = (int)reader.BaseStream.Position;

                record = new LorvitorAudioRecord();
                record.ID = id;
                record.Position = pos;
                record.Size = size;

                // Skip to next
                reader.BaseStream.Seek(record.Size, SeekOrigin.Current);

                return true;
            }
            record = null;
            return false;
        }

        private static bool IsValidID(short id)
        {
            return (id >= 1 && id <= 7) || (id == 256) || (id >= 4097 && id <= 4101);
        }
        #endregion
        #region LorvitorAudioHeader

        /// <summary>
        /// Lorvitor Audio Header stored at the beginning of the file. Can be checked.
        /// </summary>
        public sealed class LorvitorAudioHeader
        {
            short _version;
            String _hash;
            bool _canPlay;
            DateTime _timeStamp;
            int _samplingRate;
            int _dataPosition;
            int _diffTimeStamp;
            PropertyBag _properties = new PropertyBag();
            CompressionType _compression;

            public enum CompressionType
            {
                None = 0,
                MuLaw = 1,
            }

            public short Version
            {
                get { return _version; }
                set { _version = value; }
            }

            public String Hash
            {
                get { return _hash; }
                set { _hash = value; }
            }

            public bool CanPlay
            {
                get { return _canPlay; }
                set { _canPlay = value; }
            }

            public DateTime TimeStamp
            {
                // The stored timestamp is read back with DiffTimeStamp in milliseconds added, e.g.
                // 12:00:00 with diff 1500 reads as 12:00:01.5. The setter stores the raw value, so
                // a set followed by a get does not return the same value.
                get { return _timeStamp.AddMilliseconds(_diffTimeStamp); }
                set { _timeStamp = value; }
            }

            public int DiffTimeStamp
            {
                get { return _diffTimeStamp; }
                set { _diffTimeStamp = value; }
            }

            public int SamplingRate
            {
                get { return _samplingRate; }
                set { _samplingRate = value; }
            }

            public PropertyBag Properties
            {
                get { return _properties; }
            }

            public int DataPosition
            {
                get { return _dataPosition; }
                set { _dataPosition = value; }
            }

            public CompressionType Compression
            {
                get { return _compression; }
                set { _compression = value; }
            }
        }

        #endregion
    }
    #region LorvitorAudioTag

    /// <summary>
    /// Location of one header record: ID, payload size in bytes, and the stream offset of the
    /// payload.
    /// </summary>
    public sealed class LorvitorAudioRecord
    {
        short _id;
        int _size;
        int _position;

        public short ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }
    }

    #endregion
}

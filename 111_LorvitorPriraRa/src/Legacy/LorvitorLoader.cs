/*
 * Parses a tagged binary header. It checks a three-byte signature, reads a version byte, then
 * reads pairs of a 16-bit tag and a 16-bit length until it meets the data marker. Those tags fill
 * a LorvitorHeader with duration, record count, start time, timestamp, hash and string properties.
 * Each channel tag is parsed from its own byte block by BuildSessionChannel and kept in a list
 * sorted by channel number, so Signals ends up in channel-number order. For versions below 2 that
 * give no record count, the count is worked out from the file size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.PriraRa.Helpers;
using BraneRix.DataEngine;
using Lorvitor.CommonStrings;

namespace Lorvitor.PriraRa.Legacy
{
    /// <summary>
    /// Provides methods for checking and reading a data file stored in the Lorvitor format.
    /// </summary>
    public class LorvitorLoader
    {
        /// <summary>
        /// Determines whether the data source identified in reader uses the legacy Lorvitor file format.
        /// </summary>
        public static bool IsLegacyFormat(BinaryReader reader)
        {
            // When the signature does not match, the method returns without rewinding, so the
            // stream is left three bytes past where it was.
            byte[] buffer = reader.ReadBytes(3);
            string hv = ASCIIEncoding.ASCII.GetString(buffer);

            if (hv != AES.LORVITOR) return false;

            int version = reader.ReadByte();
            // Rewinds after the peek so a later LoadHeader call starts at the signature again.
            reader.BaseStream.Seek(0, SeekOrigin.Begin);

            // Versions below 3 or above 20 count as legacy, so 2 and 21 return true and 5 returns
            // false.
            return version < 3 || version > 20;
        }

        /// <summary>
        /// Loads the header information for the data stream identified in reader.
        /// </summary>
        public static LorvitorHeader LoadHeader(BinaryReader reader)
        {
            LorvitorHeader header;
            byte[] buffer = reader.ReadBytes(3);
            var hv = Encoding.ASCII.GetString(buffer);

            // A wrong signature returns null, so callers must check for it before using the
            // header.
            if (hv != AES.LORVITOR) {
                return null;
            }
            int version = reader.ReadByte();

            // Keying by channel number orders Signals by it. A duplicate number makes Add throw,
            // and the catch below stops tag parsing there, keeping the channels read so far.
            var channels = new SortedList<int, LorvitorSignalInfo>();

            header = new LorvitorHeader {Version = version};

            //read the tags
            try
            {
                // The loop runs only while at least 8 bytes remain, so a file ending inside a
                // short trailing tag stops the loop without reading it.
                while (reader.BaseStream.Position < reader.BaseStream.Length - 7)
                {
                    short tag = reader.ReadInt16();
                    // The data marker has no length field, so DataOffset is the position right
                    // after the two tag bytes.
                    if (tag == 0x100)
                    {
                        header.DataOffset = reader.BaseStream.Position;
                        break;
                    }
                    UInt16 tagLength = reader.ReadUInt16();
                    switch (tag)
                    {
                        case 0x10: //signal
                            // Each channel gets the duration known at the moment it is read, so a
                            // duration tag that comes after a channel tag leaves that channel with
                            // the default 1.0.
                            var chan = BuildSessionChannel(reader.ReadBytes(tagLength), header.Duration);
                            // A channel with no signal type is dropped; its bytes were already
                            // consumed, so the loop simply goes on with the next tag.
                            if (string.IsNullOrEmpty(chan.SignalType)) continue;
                            channels.Add(chan.ChannelNumber, chan);
                            break;
                        case 0x04:
                            // Fixed-size tags such as this one read exactly four bytes and ignore
                            // tagLength.
                            header.Duration = reader.ReadInt32();
                            break;
                        case 0x01:    //HASH
                            header.HASH = UTF8Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            break;
                        case 0x03: //number of data records
                            header.NumDataRecords = reader.ReadInt32();
                            break;
                        case 0x02: //start time of file
                            string sTime = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            header.StartTime = sTime.CompactISOAsDateTime();
                            break;
                        case 0x06: //sesion start time as timestamp in ms
                            {
                                header.TimeStamp = reader.ReadUInt32();
                                break;
                            }
                        case 0x05: //customer properties
                            header.Properties[AES.CustomTags.CUST_ID] = UTF8Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            break;
                        case 0x1001: //site ID
                            header.Properties[AES.CustomTags.SITE_ID] = UTF8Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            break;
                        case 0x1002: //study ID
                            header.Properties[AES.CustomTags.STUDY_ID] = UTF8Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            break;
                        case 0x1003: //subject ID
                            header.Properties[AES.CustomTags.SUB_ID] = UTF8Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            break;
                        case 0x1004: //SESSION ID
                            header.Properties[AES.CustomTags.SESSION_ID] = UTF8Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            break;
                        case 0x1005: //NOTES
                            header.Properties[AES.CustomTags.NOTES] = UTF8Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            break;
                        case 0x1006: // DEVICE_TYPE
                            header.Properties[AES.CustomTags.DEVICE_TYPE] = UTF8Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            break;
                        case 0x1007: // SETTINGS_PROFILE_NAME
                            header.Properties[AES.CustomTags.SETTINGS_PROFILE_NAME] = UTF8Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            break;
                        // As signed shorts, -32768 and -32767 are the tag values 0x8000 and
                        // 0x8001.
                        case -32768:
                            header.Properties[AES.CustomTags.EXTENDED_INT_PROPERTY] = reader.ReadInt32();
                            break;
                        case -32767:
                            header.Properties[AES.CustomTags.EXTENDED_STRING_PROPERTY] = UTF8Encoding.UTF8.GetString(reader.ReadBytes(tagLength));
                            break;
                        default:
                            // An unknown tag is skipped by its declared length so the next tag
                            // header lines up.
                            if (tagLength > 0)
                            {
                                reader.BaseStream.Seek(tagLength, SeekOrigin.Current);
                            }
                            break;
                    }
                }
            }
            catch (Exception) { }


            var channelList = new List<LorvitorSignalInfo>(channels.Values);
            header.Signals = channelList.ToArray();

            // The inference assumes two bytes per sample: with a file of 10000 bytes, DataOffset
            // 200 and 100 samples per record, it gives 9800 / 200 = 49 records.
            if (header.Version < 2 && header.NumDataRecords == 0 && header.TotalSamplesInDataRecord() > 0)
            {
                header.NumDataRecords = (int) ((reader.BaseStream.Length - header.DataOffset)/(header.TotalSamplesInDataRecord() * 2));
            }

            return header;
        }

        /// <summary>
        /// Parses one channel's nested tag and length pairs from its own buffer; the info starts
        /// with the duration passed in.
        /// </summary>
        private static LorvitorSignalInfo BuildSessionChannel(byte[] buffer, double durr)
        {
            var info = new LorvitorSignalInfo(durr);

            var ms = new MemoryStream(buffer);
            var reader = new BinaryReader(ms);
            // A buffer that ends partway through a sub-tag makes the next read throw
            // EndOfStreamException, which propagates to the catch in LoadHeader.
            while (ms.Position < ms.Length)
            {
                Int16 tag = reader.ReadInt16();
                UInt16 tagLength = (UInt16)reader.ReadUInt16();

                switch (tag)
                {
                    case 0x0080:
                        info.ChannelNumber = reader.ReadInt32();
                        break;
                    case 0x0020:
                        byte[] sdata = reader.ReadBytes(tagLength);
                        // Text fields are cut at the first zero byte, so padding after a
                        // terminator is dropped.
                        info.Label = System.Text.Encoding.UTF8.GetString(sdata, 0, GetStringLen(sdata));
                        break;
                    case 0x0050:
                        info.Offset = reader.ReadDouble();
                        break;
                    case 0x0070:
                        info.SamplesPerRecord = reader.ReadInt32();
                        break;
                    case 0x0060:
                        info.Scale = reader.ReadDouble();
                        break;
                    case 0x0030:
                        byte[] sdata2 = reader.ReadBytes(tagLength);
                        info.SignalType = System.Text.Encoding.UTF8.GetString(sdata2, 0, GetStringLen(sdata2));
                        break;
                    case 0x0040:
                        byte[] sdata3 = reader.ReadBytes(tagLength);
                        info.Unit = System.Text.Encoding.UTF8.GetString(sdata3, 0, GetStringLen(sdata3));
                        break;
                    case 0x0090:
                        info.SamplingRate = reader.ReadDouble();
                        break;
                    default:
                        // Unknown sub-tags are skipped by their length.
                        ms.Seek(tagLength, SeekOrigin.Current);
                        break;
                }
            }

            return info;
        }

        /// <summary>
        /// Returns the index of the first zero byte, or the full length if there is none; {65, 66,
        /// 0, 67} gives 2.
        /// </summary>
        private static int GetStringLen(byte[] sdata)
        {
            for (int i = 0; i < sdata.Length; i++)
                if (sdata[i] == 0) return i;
            return sdata.Length;
        }
    }
}

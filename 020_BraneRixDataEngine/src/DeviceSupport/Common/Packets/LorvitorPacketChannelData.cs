/*
 * Represents one block of sample bytes for a channel. The block holds a 32-bit running byte
 * counter giving how many bytes came before it, a one-byte channel id, and the raw samples. The
 * container constructor parses that layout and GetSerializedPacket writes it back. ConvertData
 * decodes the raw bytes into a typed sample array for a given data format, optionally decrypting
 * them first.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorPacketChannelData : LorvitorPacket
    {
        /// <summary>
        /// These are the payload bytes before the samples: 4 for the counter plus 1 for the channel
        /// id.
        /// </summary>
        private const int PacketPayloadBaseSize = 5;

        public uint PreviouslyReadBytes { get; }
        public int ChannelId { get; }
        public byte[] RawData { get; }

        public LorvitorPacketChannelData(LorvitorRawDataContainer data)
            : base((uint)LorvitorPacketType.ChannelData, data.PayloadSize)
        {
            PreviouslyReadBytes = data.ReadUnsignedInt();
            ChannelId = data.ReadUnsignedByte();
            // The sample byte count is the payload size less the 5 leading bytes; for example, a
            // 133-byte payload holds 128 sample bytes.
            int cnt = (int)data.PayloadSize - PacketPayloadBaseSize;
            RawData = new byte[cnt];
            data.Read(RawData, 0, cnt);
        }

        public LorvitorPacketChannelData(uint dataCount, int channelId, byte[] rawData)
            : base((uint)LorvitorPacketType.ChannelData, (uint)(rawData.Length + PacketPayloadBaseSize))
        {
            PreviouslyReadBytes = dataCount;
            ChannelId = channelId;
            RawData = rawData;
        }

        public override byte[] GetSerializedPacket()
        {
            var rawData = CreateSerializedData();
            rawData.WriteLeInt((int)PreviouslyReadBytes);
            // Only the low byte of ChannelId is written, so ids above 255 do not round-trip.
            rawData.WriteByte((byte)ChannelId);
            rawData.WriteBytes(RawData);
            return rawData.GeneratePacket();
        }

        public override string ToString()
        {
            return $"ChannelId :{ChannelId}, DataCount : {PreviouslyReadBytes}, RawDataLength : {RawData.Length}, DataCount + RawData : {PreviouslyReadBytes + RawData.Length}";
        }

        /// <summary>
        /// Decodes RawData by fixed sample widths. Trailing bytes that do not fill a whole sample
        /// are dropped by the integer division, and a format with no case returns null.
        /// </summary>
        public Array ConvertData(DataFormat dataFormat, IDataDecrypter dataDecrypter = null)
        {
            Array returnValue = null;
            if (dataDecrypter != null)
            {
                // The return value is not used, so decryption only has an effect through changes
                // the decrypter makes to the RawData array itself.
                dataDecrypter.DecryptData(RawData);
            }

            switch (dataFormat)
            {
                case DataFormat.Byte:
                    // Reinterprets the same byte array as sbyte through object, which the runtime
                    // allows. No copy is made, so the caller shares RawData.
                    returnValue = (sbyte[])(object)(RawData);
                    break;

                case DataFormat.Int16:
                    var data16Values = new Int16[RawData.Length / 2];
                    for (var i = 0; i < data16Values.Length; ++i)
                    {
                        data16Values[i] = (Int16)(ByteUtilities.ReadUnsignedShort(RawData, i * 2));
                    }
                    returnValue = data16Values;
                    break;

                case DataFormat.Int24:
                    var data24Values = new Int32[RawData.Length / 3];
                    for (var i = 0; i < data24Values.Length; ++i)
                    {
                        // The 24-bit value is shifted to the top of an Int32 and arithmetically
                        // shifted back, so the sign bit is extended.
                        data24Values[i] = unchecked((Int32)(ByteUtilities.ReadUnsigned24BitNum(RawData, i * 3) << 8)) >> 8;
                    }
                    returnValue = data24Values;
                    break;

                case DataFormat.Int32:
                    var data32Values = new Int32[RawData.Length / 4];
                    for (var i = 0; i < data32Values.Length; ++i)
                    {
                        // The unsigned value is reinterpreted as signed, so values from 0x80000000
                        // up become negative.
                        data32Values[i] = (Int32)(ByteUtilities.ReadUnsignedInt(RawData, i * 4));
                    }
                    returnValue = data32Values;
                    break;

                case DataFormat.UByte:
                case DataFormat.Device:
                case DataFormat.Descriptive:
                    // These formats return RawData itself, not a copy.
                    returnValue = RawData;
                    break;

                case DataFormat.UInt16:
                    var dataU16Values = new UInt16[RawData.Length / 2];
                    for (var i = 0; i < dataU16Values.Length; ++i)
                    {
                        dataU16Values[i] = ByteUtilities.ReadUnsignedShort(RawData, i * 2);
                    }
                    returnValue = dataU16Values;
                    break;

                case DataFormat.UInt24:
                    var dataU24Values = new UInt32[RawData.Length / 3];
                    for (var i = 0; i < dataU24Values.Length; ++i)
                    {
                        dataU24Values[i] = ByteUtilities.ReadUnsigned24BitNum(RawData, i * 3);
                    }
                    returnValue = dataU24Values;
                    break;

                case DataFormat.UInt32:
                    var dataU32Values = new UInt32[RawData.Length / 4];
                    for (var i = 0; i < dataU32Values.Length; ++i)
                    {
                        dataU32Values[i] = ByteUtilities.ReadUnsignedInt(RawData, i * 4);
                    }
                    returnValue = dataU32Values;
                    break;
            }

            return returnValue;
        }
    }
}

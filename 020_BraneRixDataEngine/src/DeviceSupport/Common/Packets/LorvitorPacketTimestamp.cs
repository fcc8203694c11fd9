/*
 * Builds and parses the timestamp packet: a 64-bit time followed by from and to channel ID bytes,
 * 10 bytes in all.
 */
using System;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorPacketTimestamp : LorvitorPacket
    {
        /// <summary>
        /// Eight time bytes plus two one-byte channel IDs.
        /// </summary>
        public const int PacketPayloadSize = 10;


        private readonly UInt64 _time;
        private readonly int _channelIdFrom;
        private readonly int _channelIdTo;

        public UInt64 Time
        {
            get { return _time; }
        }

        public int ChannelIdFrom
        {
            get { return _channelIdFrom; }
        }

        public int ChannelIdTo
        {
            get { return _channelIdTo; }
        }

        public LorvitorPacketTimestamp(LorvitorRawDataContainer data)
           : base(LorvitorPacket.PACKET_TYPE_TIMESTAMP, data.PayloadSize)
        {
            // Fields are read in wire order: the time, then ChannelIdFrom, then ChannelIdTo.
            _time = data.ReadUnsignedLong();
            _channelIdFrom = data.ReadUnsignedByte();
            _channelIdTo = data.ReadUnsignedByte();
        }

        public LorvitorPacketTimestamp(UInt64 time, int channelIdFrom, int channelIdTo)
            : base(LorvitorPacket.PACKET_TYPE_TIMESTAMP, PacketPayloadSize)
        {
            this._time = time;
            this._channelIdFrom = channelIdFrom;
            this._channelIdTo = channelIdTo;
        }


        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = CreateSerializedData();

            // The time goes out little-endian through a signed cast, which keeps every bit of the
            // unsigned value.
            data.WriteLeLong((long)_time);
            // The channel IDs are narrowed to one byte, so only values from 0 to 255 survive
            // unchanged.
            data.WriteByte((byte)_channelIdFrom);
            data.WriteByte((byte)_channelIdTo);


            return data.GeneratePacket();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Renders Time through ConvertUnixMicrosecondDateTimeToDateTime, so Time is treated as
            // Unix microseconds here.
            sb.AppendLine($"ChannelIdFrom : {ChannelIdFrom}, ChannelIdTo : {ChannelIdTo}, Time : {Lorvitor.SystemUtilities.DateTimeUtils.ConvertUnixMicrosecondDateTimeToDateTime(Time)}");
            return sb.ToString();
        }
    }
}

/*
 * Builds and parses the serial-info packet for a channel. The payload holds a channel ID byte and
 * a data type byte, then a name located by start and end offsets, then a device type string. Both
 * strings are ASCII and zero-terminated, and the name offsets count from just after the four
 * leading bytes.
 */
using System;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorPacketSerialPortInfo : LorvitorPacket
    {

        /// <summary>
        /// Covers the four single-byte fields plus the two string terminators.
        /// </summary>
        private const int PacketPayloadBaseSize = 6;



        private readonly uint _channelId;
        private readonly uint _dataType;
        private readonly String _name;
        private readonly String _deviceType;

        public uint ChannelId
        {
            get { return _channelId; }
        }

        public uint DataType
        {
            get { return _dataType; }
        }

        public string Name
        {
            get { return _name; }
        }
        public String DeviceType
        {
            get { return _deviceType; }
        }

        public LorvitorPacketSerialPortInfo(LorvitorRawDataContainer data)
            : base(LorvitorPacket.PACKET_TYPE_SERIAL_INFO, data.PayloadSize)
        {
            _channelId = data.ReadUnsignedByte();
            _dataType = data.ReadUnsignedByte();
            int nameStart = data.ReadUnsignedByte();
            int nameEnd = data.ReadUnsignedByte();
            // The name offsets are relative to this position, just after the four leading bytes.
            int currentPosition = data.PointerPos;
            data.SkipBytes(nameStart);
            _name = data.ReadString(nameEnd - nameStart);
            // Jumps to the device type wherever the name read stopped.
            data.Seek(currentPosition + nameEnd);
            // Reads at most Length minus nameEnd bytes and stops at the device type's terminator.
            _deviceType = data.ReadString(data.Length - nameEnd);

        }

        public LorvitorPacketSerialPortInfo(uint channelId, uint dataType, string name, String deviceType)
            : base(LorvitorPacket.PACKET_TYPE_SERIAL_INFO, (uint)(PacketPayloadBaseSize + name.Length + deviceType.Length))
        {
            this._channelId = channelId;
            this._dataType = dataType;
            this._name = name;
            this._deviceType = deviceType;

        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();

            data.WriteByte((byte)this._channelId);
            data.WriteByte((byte)this._dataType);
            //Start of name;
            data.WriteByte(0);
            // The name ends after its terminator. For "COM3" the end offset is 5, so parsing reads
            // the name from offset 0 and finds the device type at payload position 9.
            uint len = (uint)(_name.Length + 1);
            data.WriteByte((byte)len);
            data.WriteString(this._name, Encoding.ASCII);
            data.WriteString(this._deviceType, Encoding.ASCII);
            return data.GeneratePacket();
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Serial info packet");
            sb.AppendFormat("Name : {0}\n\r", Name);
            sb.AppendFormat("ChannelID : {0}\n\r", ChannelId);
            sb.AppendFormat("Datatype : {0}\n\r", this.DataType);
            sb.AppendFormat("DeviceType : {0}\n\r", this.DeviceType);
            return sb.ToString();
        }
    }
}

/*
 * Builds and parses the set-reference command: a two-byte payload of one channel ID byte followed
 * by one reference byte.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandSetReference : LorvitorPacketCommand
    {

        private const uint CommandPayloadBaseSize = 2;
        /// <summary>
        /// Equal to the base size of two bytes; this is the value the building constructor passes
        /// as the payload size.
        /// </summary>
        public const uint PacketPayloadSize = CommandPayloadBaseSize;

        private readonly uint _channelId;
        private readonly uint _reference;

        public uint ChannelId
        {
            get { return _channelId; }
        }

        public uint Reference
        {
            get { return _reference; }
        }

        public LorvitorPacketCommandSetReference(LorvitorRawDataContainer data)
            : base(data)
        {
            // The channel ID comes first, then the reference, each in the range 0 to 255.
            _channelId = data.ReadUnsignedByte();
            _reference = data.ReadUnsignedByte();
        }

        public LorvitorPacketCommandSetReference(uint channelId, uint reference)
            : base(LorvitorPacketCommand.COMMAND_SET_REFERENCE, PacketPayloadSize)
        {
            this._channelId = channelId;
            this._reference = reference;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            // Each uint field is narrowed to one byte, so values above 255 lose their high bits.
            data.WriteByte((byte)this._channelId);
            data.WriteByte((byte)this._reference);
            return data.GeneratePacket();
        }
    }
}

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet to signal disconnected
    /// </summary>
    public class LorvitorPacketDisconnected : LorvitorPacket
    {
        /// <summary>
        /// Size of payload for packets serving this class
        /// </summary>
        public const int PacketPayloadSize =
              1     // Channel from
            + 1;    // Channel to

        /// <summary>
        /// First channel that became disconnected
        /// </summary>
        private readonly int _channelIdFrom;

        /// <summary>
        /// Second channel that became disconnected
        /// </summary>
        private readonly int _channelIdTo;

        /// <summary>
        /// First channel that became disconnected
        /// </summary>
        public int ChannelIdFrom
        {
            get { return _channelIdFrom; }
        }

        /// <summary>
        /// Second channel that became disconnected
        /// </summary>
        public int ChannelIdTo
        {
            get { return _channelIdTo; }
        }

        /// <summary>
        /// Create the packet from stream data
        /// </summary>
        public LorvitorPacketDisconnected(LorvitorRawDataContainer data) :
            base(252, data.PayloadSize)
        {
            _channelIdFrom = data.ReadUnsignedByte();
            _channelIdTo = data.ReadUnsignedByte();
        }

        /// <summary>
        /// Construct the packet
        /// </summary>
        public LorvitorPacketDisconnected(int channelIdFrom, int channelIdTo) :
            base(252, PacketPayloadSize)
        {
            _channelIdFrom = channelIdFrom;
            _channelIdTo = channelIdTo;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            data.WriteByte((byte)_channelIdFrom);
            data.WriteByte((byte)_channelIdTo);
            return data.GeneratePacket();
        }
    }
}

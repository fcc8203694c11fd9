namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet to signal connection
    /// </summary>
    public class LorvitorPacketConnected : LorvitorPacket
    {
        /// <summary>
        /// Size of payload for packets serving this class
        /// </summary>
        public const int PacketPayloadSize =
              1     // Channel id
            + 1;    // Reference channel id

        /// <summary>
        /// First channel that became connected
        /// </summary>
        private readonly int _channelIdFrom;

        /// <summary>
        /// Second channel that became connected
        /// </summary>
        private readonly int _channelIdTo;

        /// <summary>
        /// First channel that became connected
        /// </summary>
        public int ChannelIdFrom
        {
            get { return _channelIdFrom; }
        }

        /// <summary>
        /// Second channel that became connected
        /// </summary>
        public int ChannelIdTo
        {
            get { return _channelIdTo; }
        }

        /// <summary>
        /// Create the packet from stream data
        /// </summary>
        public LorvitorPacketConnected(LorvitorRawDataContainer data) :
            base(253, data.PayloadSize)
        {
            // The wire holds from, then to, one byte each; ids above 255 are cut down to their low
            // byte when written.
            _channelIdFrom = data.ReadUnsignedByte();
            _channelIdTo = data.ReadUnsignedByte();
        }

        /// <summary>
        /// Construct the packet
        /// </summary>

        public LorvitorPacketConnected(int channelIdFrom, int channelIdTo) :
            base(253, PacketPayloadSize)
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

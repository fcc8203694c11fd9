namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet keyframe
    /// </summary>
    public class LorvitorPacketKeyframe : LorvitorPacket
    {
        /// <summary>
        /// Size in bytes of payload of the packet
        /// </summary>
        public const int PacketPayloadSize =
              4     // KeyframeCount
            + 4;    // KeyframeMagic

        private readonly uint _count;

        private readonly uint _magic;

        public uint Count
        {
            get { return _count; }
        }

        public uint Magic
        {
            get { return _magic; }
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketKeyframe(LorvitorRawDataContainer data) :
            base(165, data.PayloadSize)
        {
            _count = data.ReadUnsignedInt();
            _magic = data.ReadUnsignedInt();
        }

        /// <summary>
        /// Construct the packet - used when setting up second gen mock devices
        /// </summary>
        public LorvitorPacketKeyframe(uint count, uint magic) :
            base(165, PacketPayloadSize)
        {
            _count = count;
            _magic = magic;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            data.WriteLeInt((int)_count);
            data.WriteLeInt((int)_magic);
            return data.GeneratePacket();
        }
    }
}

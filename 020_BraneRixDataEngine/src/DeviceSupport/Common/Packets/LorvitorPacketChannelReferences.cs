namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet channel references
    /// </summary>
    public class LorvitorPacketChannelReferences : LorvitorPacket
    {
        /// <summary>
        /// Size of base payload; zero since all data is dynamic
        /// </summary>
        private const int PacketPayloadBaseSize =
            0;

        /// <summary>
        /// Channel references
        /// </summary>
        private readonly LorvitorStructChannelReference[] _references;

        public LorvitorStructChannelReference[] References
        {
            get { return _references; }
        }

        /// <summary>
        /// Get the number of references in packet
        /// </summary>
        public int Count
        {
            get { return _references.Length; }
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketChannelReferences(LorvitorRawDataContainer data) :
            base(237, data.PayloadSize)
        {
            // No count is sent, so the number of references is whatever whole entries fit in the
            // rest of the data; any trailing bytes that are fewer than one entry are ignored.
            int numChannels = (data.Length - data.PointerPos)/LorvitorStructChannelReference.PayloadSize;
            _references = new LorvitorStructChannelReference[numChannels];
            for (int i = 0; i < _references.Length; i++)
            {
                _references[i] = new LorvitorStructChannelReference(data);
            }
        }

        /// <summary>
        /// Construct the packet - used when setting up second gen mock devices
        /// </summary>
        /// <param name="references">The references for the packet</param>
        public LorvitorPacketChannelReferences(LorvitorStructChannelReference[] references) :
            base(237, (uint)(references.Length*LorvitorStructChannelReference.PayloadSize))
        {
            _references = references;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            foreach (LorvitorStructChannelReference str in _references)
            {
                data.WriteBytes(str.GetSerializedData());
            }

            return data.GeneratePacket();
        }
    }
}

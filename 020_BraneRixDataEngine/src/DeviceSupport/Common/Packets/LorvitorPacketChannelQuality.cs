namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor channel quality packet
    /// </summary>
    public class LorvitorPacketChannelQuality : LorvitorPacket
    {
        /// <summary>
        /// Minimum payload size
        /// </summary>
        private const int PacketPayloadBaseSize =
            1;      // Number of qualities

        /// <summary>
        /// channel qualities
        /// </summary>
        private readonly LorvitorStructQuality[] _qualities;

        /// <summary>
        /// List of channel qualities
        /// </summary>
        public LorvitorStructQuality[] Qualities
        {
            get { return _qualities; }
        }

        /// <summary>
        /// Get the number of qualities in packet
        /// </summary>
        public int Count
        {
            get { return _qualities.Length; }
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketChannelQuality(LorvitorRawDataContainer data) :
            base(250, data.PayloadSize)
        {
            // The count is one byte, so at most 255 qualities; the same limit applies when
            // writing, because the length is cast to a byte.
            int numQualities = data.ReadUnsignedByte();
            _qualities = new LorvitorStructQuality[numQualities];
            for (int i = 0; i < _qualities.Length; i++)
            {
                _qualities[i] = new LorvitorStructQuality(data);
            }
        }

        /// <summary>
        /// Construct the packet - used when setting up second gen mock devices
        /// </summary>
        /// <param name="qualities">qualities for the packet</param>
        public LorvitorPacketChannelQuality(LorvitorStructQuality[] qualities) :
            base(250, (uint)(PacketPayloadBaseSize + (qualities.Length * LorvitorStructQuality.PayloadSize)))
        {
            _qualities = qualities;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            data.WriteByte((byte) _qualities.Length);
            foreach (LorvitorStructQuality str in _qualities)
            {
                data.WriteBytes(str.GetSerializedData());
            }

            return data.GeneratePacket();
        }
    }
}

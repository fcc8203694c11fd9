namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet containing the record id of a recording
    /// </summary>
    public class LorvitorPacketRecordId : LorvitorPacket
    {
        /// <summary>
        /// The size is fixed: a 36-character record id plus a terminator, 37 bytes in all.
        /// </summary>
        public const int PacketPayloadSize =
            36 + 1;     // Record id and trailing null char

        private readonly string _recordId;

        public string RecordId
        {
            get { return _recordId; }
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketRecordId(LorvitorRawDataContainer data) :
            base(247, data.PayloadSize)
        {
            _recordId = data.ReadFixedLengthString(PacketPayloadSize);
        }

        /// <summary>
        /// Construct the packet 
        /// </summary>
        public LorvitorPacketRecordId(string recordId) :
            base(247, PacketPayloadSize)
        {
            _recordId = recordId;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            // The declared size is always 37, so the id must be exactly 36 ASCII characters for
            // the written bytes to match.
            data.WriteString(_recordId, System.Text.Encoding.ASCII);
            return data.GeneratePacket();
        }
    }
}

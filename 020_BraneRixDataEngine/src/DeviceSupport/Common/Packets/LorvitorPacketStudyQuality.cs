/*
 * Builds and parses the study-quality packet: a total quality byte, a count byte, then that many
 * two-byte channel quality entries, each read and written through LorvitorStructQuality.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorPacketStudyQuality : LorvitorPacket
    {
        private const int PacketPayloadBaseSize = 2;

        private readonly int _totalQuality;
        private readonly LorvitorStructQuality[] _structQualities;

        public int TotalQuality
        {
            get { return _totalQuality; }
        }

        public LorvitorStructQuality[] StructQualities
        {
            get { return _structQualities; }
        }

        public int Count
        {
            get { return _structQualities.Length; }
        }

        public LorvitorPacketStudyQuality(LorvitorRawDataContainer data)
            : base(LorvitorPacket.PACKET_TYPE_STUDY_QUALITY, data.PayloadSize)
        {
            _totalQuality = data.ReadUnsignedByte();
            // The count comes from the payload itself. Each entry then consumes two bytes from the
            // container, so a count of 3 reads six more bytes.
            int structCount = data.ReadUnsignedByte();

            _structQualities = new LorvitorStructQuality[structCount];
            for (int i = 0; i < _structQualities.Length; i++)
            {
                _structQualities[i] = new LorvitorStructQuality(data);
            }
        }

        /// <summary>
        /// Reserves 2 bytes plus two per entry; for example, three entries need 2 + 3 × 2 = 8
        /// bytes.
        /// </summary>
        public LorvitorPacketStudyQuality(
           int totalQuality,
            LorvitorStructQuality[] structQualities
            )
            : base(LorvitorPacket.PACKET_TYPE_STUDY_QUALITY, (uint)(PacketPayloadBaseSize + structQualities.Length * LorvitorStructQuality.PayloadSize))

        {
            this._totalQuality = totalQuality;
            this._structQualities = structQualities;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();

            data.WriteByte((byte)_totalQuality);

            // The count is one byte, so it can express 0 to 255 entries.
            data.WriteByte((byte)_structQualities.Length);

            foreach (LorvitorStructQuality q in _structQualities)
            {
                // Each entry serializes to its own two-byte array, appended in order.
                data.WriteBytes(q.GetSerializedData());
            }
            return data.GeneratePacket();
        }
    }
}

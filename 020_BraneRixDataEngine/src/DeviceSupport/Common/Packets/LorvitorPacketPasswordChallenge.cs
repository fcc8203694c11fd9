namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet password challenge
    /// </summary>
    public class LorvitorPacketPasswordChallenge : LorvitorPacket
    {
        private const int ChallengeLength = 32;

        /// <summary>
        /// Size in bytes of payload of the packet
        /// </summary>
        public const int PacketPayloadSize =
            ChallengeLength;

        private readonly byte[] _challenge;

        public byte[] Challenge
        {
            get { return _challenge; }
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketPasswordChallenge(LorvitorRawDataContainer data) :
            base(240, data.PayloadSize)
        {
            // Always reads exactly 32 bytes, whatever payload size was given.
            _challenge = new byte[ChallengeLength];
            data.Read(_challenge, 0, _challenge.Length);
        }

        /// <summary>
        /// Construct the packet - used when setting up second gen mock devices
        /// </summary>
        public LorvitorPacketPasswordChallenge(byte[] challenge) :
            base(240, PacketPayloadSize)
        {
            // The array is stored as passed, and the size is fixed at 32, so the caller must pass
            // exactly 32 bytes.
            _challenge = challenge;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            data.WriteBytes(_challenge);
            return data.GeneratePacket();
        }

        public override string ToString()
        {
            return "LorvitorPacketPasswordChallenge";
        }
    }
}

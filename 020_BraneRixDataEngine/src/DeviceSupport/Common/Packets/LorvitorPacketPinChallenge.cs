namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet pin challenge
    /// </summary>
    public class LorvitorPacketPinChallenge : LorvitorPacket
    {
        /// <summary>
        /// Size  in bytes of the challenge data
        /// </summary>
        private const int ChallengeLength = 32;

        /// <summary>
        /// Size in bytes of payload of the packet
        /// </summary>
        public const int PacketPayloadSize =
            ChallengeLength;

        /// <summary>
        /// 32 bytes - Random challenge for device
        /// </summary>
        private readonly byte[] _challenge;

        /// <summary>
        /// 32 bytes - Random challenge for device
        /// </summary>
        public byte[] Challenge
        {
            get { return _challenge; }
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketPinChallenge(LorvitorRawDataContainer data) :
            base(239, data.PayloadSize)
        {
            // Always reads exactly 32 bytes, whatever payload size was given.
            _challenge = new byte[ChallengeLength];
            data.Read(_challenge, 0, _challenge.Length);
        }

        /// <summary>
        /// Construct the packet - used when setting up second gen mock devices
        /// </summary>
        public LorvitorPacketPinChallenge(byte[] challenge) :
            base(239, PacketPayloadSize)
        {
            // The array is stored as passed; its length should be 32 to match the declared payload
            // size.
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
    }
}

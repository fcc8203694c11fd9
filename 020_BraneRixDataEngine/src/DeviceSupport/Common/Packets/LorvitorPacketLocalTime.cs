using Lorvitor.SystemUtilities;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet with local time
    /// </summary>
    public class LorvitorPacketLocalTime : LorvitorPacket
    {
        /// <summary>
        /// Size in bytes of payload of the packet
        /// </summary>
        public const int PacketPayloadSize =
            8;      // Localtime

        /// <summary>
        /// Timestamp in microseconds since unix epoch
        /// </summary> 
        private readonly ulong _localTime;

        /// <summary>
        /// Timestamp in microseconds since unix epoch
        /// </summary>
        public ulong LocalTime
        {
            get { return _localTime; }
        }

        /// <summary>
        /// Sets only the type and size; LocalTime stays zero.
        /// </summary>
        public LorvitorPacketLocalTime(uint packetType, uint payloadSize) : base(packetType, payloadSize)
        {
        }

        /// <summary>
        /// Construct the packet
        /// </summary>
        public LorvitorPacketLocalTime(ulong localTime) : 
            base(236, PacketPayloadSize)
        {
            _localTime = localTime;
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketLocalTime(LorvitorRawDataContainer data) :
            base(236, data.PayloadSize)
        {
            _localTime = data.ReadUnsignedLong();
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            data.WriteLeLong((long) _localTime);
            return data.GeneratePacket();
        }


        public override string ToString()
        {
            return $"Localtime : {DateTimeUtils.ConvertUnixMicrosecondDateTimeToDateTime(LocalTime)} ";
        }
    }
}

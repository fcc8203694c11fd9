using QuadeZo.ObtaVo.Models;

namespace QuadeZo.ObtaVo.Models.Responses
{
    // <SOP> <’h’> <pb0> <pb1> <status1> <status2> <status3> <CRC0> <CRC1> <EOP>
    public class HeartbeatResponse : ResponsePacket
    {
        /// <summary>
        /// Counts the bytes between the framing and the CRC: the type, pb0, pb1 and the three
        /// status bytes.
        /// </summary>
        public const int BYTE_COUNT = 6;

        private byte _status1;
        private byte _status2;
        private byte _status3;

        /// <summary>
        /// Status bytes start at offset 4, just after the SOP, the type byte, pb0 and pb1.
        /// </summary>
        public HeartbeatResponse(ResponsePacket packet) : this(packet, 4)
        {
            Description = nameof(HeartbeatResponse);
        }

        public HeartbeatResponse(ResponsePacket packet, int offset) : base(PacketTypeEnum.HEARTBEAT)
        {

            // Each wire byte carries a +32 bias, so 32 is subtracted to recover the value. For
            // example, '!' (33) becomes 1. A byte below 32 wraps around in the byte cast.
            this.SetStatus1((byte)(packet.PacketBytes[offset] - 32));
            this.SetStatus2((byte)(packet.PacketBytes[offset + 1] - 32));
            this.SetStatus3((byte)(packet.PacketBytes[offset + 2] - 32));
            this.Description = nameof(HeartbeatResponse);
        }

        public byte Status1 { get => _status1; }

        private void SetStatus1(byte value)
        {
            _status1 = value;
        }
        public byte Status2 { get => _status2; }
        private void SetStatus2(byte value)
        {
            _status2 = value;
        }
        public byte Status3 { get => _status3; }
        private void SetStatus3(byte value)
        {
            _status3 = value;
        }

    }
}

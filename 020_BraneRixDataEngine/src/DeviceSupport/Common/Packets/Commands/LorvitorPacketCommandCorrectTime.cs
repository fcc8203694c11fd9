/*
 * Builds and parses the set-correct-time command, whose payload is one signed 64-bit correction
 * value.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandCorrectTime : LorvitorPacketCommand
    {
        const uint CommandPayloadBaseSize = sizeof(ulong);
        public const uint PacketPayloadSize = 2 + 8;

        public long Correction { get; set; }

        /// <summary>
        /// Parsing reads the eight correction bytes through ReadLong, which uses BitConverter and
        /// so the machine's byte order.
        /// </summary>
        public LorvitorPacketCommandCorrectTime(LorvitorRawDataContainer data)
            : base(data)
        {
            Correction = data.ReadLong();
        }

        /// <summary>
        /// Correction stays at zero unless the property is set before the packet is serialized.
        /// </summary>
        public LorvitorPacketCommandCorrectTime()
            : base(LorvitorPacketCommand.COMMAND_SET_CORRECT_TIME, CommandPayloadBaseSize)
        {
        }

        public LorvitorPacketCommandCorrectTime(long correction)
            : base(LorvitorPacketCommand.COMMAND_SET_CORRECT_TIME, CommandPayloadBaseSize)
        {
            this.Correction = correction;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            // Written little-endian into the eight bytes that CommandPayloadBaseSize reserves.
            data.WriteLeLong(Correction);
            return data.GeneratePacket();
        }

        override protected string PayloadToString()
        {
            return $"correction in microseconds: {Correction:N0} ";
        }
    }
}

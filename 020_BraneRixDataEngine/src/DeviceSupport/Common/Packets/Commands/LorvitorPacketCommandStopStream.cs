/*
 * Builds and parses the stop-stream command, which has an empty payload.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandStopStream : LorvitorPacketCommand
    {

        private const uint CommandPayloadBaseSize = 0;

        public const uint PacketPayloadSize = 2 + CommandPayloadBaseSize;

        /// <summary>
        /// An empty payload leaves nothing to parse.
        /// </summary>
        public LorvitorPacketCommandStopStream(LorvitorRawDataContainer data)
            : base(data)
        {

        }

        /// <summary>
        /// Passes the zero base size, not PacketPayloadSize.
        /// </summary>
        public LorvitorPacketCommandStopStream()
            : base(LorvitorPacketCommand.COMMAND_STOP_STREAM, CommandPayloadBaseSize)
        {

        }

        public override byte[] GetSerializedPacket()
        {
            // GeneratePacket emits just the header for this zero-size payload.
            LorvitorRawDataContainer data = this.CreateSerializedData();
            return data.GeneratePacket();
        }
    }
}

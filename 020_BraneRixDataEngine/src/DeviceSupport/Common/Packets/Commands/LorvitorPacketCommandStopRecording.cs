/*
 * Builds and parses the stop-recording command, which carries no payload.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandStopRecording : LorvitorPacketCommand
    {
        private const uint CommandPayloadBaseSize = 0;
        /// <summary>
        /// Two plus the zero-byte base size; the constructors pass only the base size.
        /// </summary>
        public const uint PacketPayloadSize = 2 + CommandPayloadBaseSize;

        public LorvitorPacketCommandStopRecording(LorvitorRawDataContainer data)
            : base(data)
        {

        }

        public LorvitorPacketCommandStopRecording()
            : base(LorvitorPacketCommand.COMMAND_STOP_RECORDING, CommandPayloadBaseSize)
        {

        }

        public override byte[] GetSerializedPacket()
        {
            // The generated packet is header-only because nothing is written to the empty payload.
            LorvitorRawDataContainer data = this.CreateSerializedData();
            return data.GeneratePacket();
        }
    }
}

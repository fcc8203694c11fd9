/*
 * Builds and parses the start-recording command, which carries no payload.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandStartRecording : LorvitorPacketCommand
    {
        const uint CommandPayloadBaseSize = 0;

        /// <summary>
        /// There are no fields to read from an empty payload.
        /// </summary>
        public LorvitorPacketCommandStartRecording(LorvitorRawDataContainer data)
            : base(data)
        {

        }

        public LorvitorPacketCommandStartRecording()
            : base(LorvitorPacketCommand.COMMAND_START_RECORDING, CommandPayloadBaseSize)
        {

        }

        public override byte[] GetSerializedPacket()
        {
            // GeneratePacket yields just the header for a zero-size payload.
            LorvitorRawDataContainer data = this.CreateSerializedData();
            return data.GeneratePacket();
        }
    }
}

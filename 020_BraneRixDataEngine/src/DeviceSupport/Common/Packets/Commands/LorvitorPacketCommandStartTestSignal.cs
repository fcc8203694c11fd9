/*
 * Builds and parses the start-test-signals command, which has an empty payload.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandStartTestSignal : LorvitorPacketCommand
    {
        const uint CommandPayloadBaseSize = 0;


        /// <summary>
        /// The payload has no fields to read.
        /// </summary>
        public LorvitorPacketCommandStartTestSignal(LorvitorRawDataContainer data)
            : base(data)
        {

        }

        public LorvitorPacketCommandStartTestSignal()
            : base(LorvitorPacketCommand.COMMAND_START_TEST_SIGNALS, CommandPayloadBaseSize)
        {
        }

        public override byte[] GetSerializedPacket()
        {
            // With no payload bytes, the generated packet holds only the header.
            LorvitorRawDataContainer data = this.CreateSerializedData();
            return data.GeneratePacket();
        }
    }
}

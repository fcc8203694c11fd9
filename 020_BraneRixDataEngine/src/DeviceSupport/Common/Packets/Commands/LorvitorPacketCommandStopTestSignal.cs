/*
 * Builds and parses the stop-test-signals command, which carries no payload.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandStopTestSignal : LorvitorPacketCommand
    {
        const uint CommandPayloadBaseSize = 0;


        /// <summary>
        /// There are no payload fields to read.
        /// </summary>
        public LorvitorPacketCommandStopTestSignal(LorvitorRawDataContainer data)
            : base(data)
        {

        }

        public LorvitorPacketCommandStopTestSignal()
            : base(LorvitorPacketCommand.COMMAND_STOP_TEST_SIGNALS, CommandPayloadBaseSize)
        {
        }

        public override byte[] GetSerializedPacket()
        {
            // The result is the packet header alone, since the payload is empty.
            LorvitorRawDataContainer data = this.CreateSerializedData();
            return data.GeneratePacket();
        }
    }
}

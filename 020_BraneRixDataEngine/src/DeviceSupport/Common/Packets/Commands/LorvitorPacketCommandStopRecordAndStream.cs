/*
 * Builds and parses the stop-record-and-stream command, which has an empty payload.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandStopRecordAndStream : LorvitorPacketCommand
    {
        private const uint CommandPayloadBaseSize = 0;

        /// <summary>
        /// No payload fields exist, so parsing reads nothing.
        /// </summary>
        public LorvitorPacketCommandStopRecordAndStream(LorvitorRawDataContainer data)
            : base(data)
        {

        }

        public LorvitorPacketCommandStopRecordAndStream()
            : base(LorvitorPacketCommand.COMMAND_STOP_RECORD_AND_STREAM, CommandPayloadBaseSize)
        {

        }

        public override byte[] GetSerializedPacket()
        {
            // Only the header is produced, since the payload size is zero.
            LorvitorRawDataContainer data = this.CreateSerializedData();
            return data.GeneratePacket();
        }
    }
}

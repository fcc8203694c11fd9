/*
 * Builds and parses the start-record-and-stream command, which has an empty payload.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandStartRecordAndStream : LorvitorPacketCommand
    {
        private const uint CommandPayloadBaseSize = 0;

        /// <summary>
        /// The payload has no fields, so parsing reads nothing.
        /// </summary>
        public LorvitorPacketCommandStartRecordAndStream(LorvitorRawDataContainer data)
            : base(data)
        {

        }

        public LorvitorPacketCommandStartRecordAndStream()
            : base(LorvitorPacketCommand.COMMAND_START_RECORD_AND_STREAM, CommandPayloadBaseSize)
        {

        }

        public override byte[] GetSerializedPacket()
        {
            // The packet produced is only the header, since no payload bytes are written.
            LorvitorRawDataContainer data = this.CreateSerializedData();
            return data.GeneratePacket();
        }
    }
}

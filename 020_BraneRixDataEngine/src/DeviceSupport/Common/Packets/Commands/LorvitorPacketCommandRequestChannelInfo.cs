/*
 * Builds and parses the request-channel-info command, which carries no payload.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandRequestChannelInfo : LorvitorPacketCommand
    {
        private const uint CommandPayloadBaseSize = 0;


        /// <summary>
        /// There is nothing to read, since the payload is empty.
        /// </summary>
        public LorvitorPacketCommandRequestChannelInfo(LorvitorRawDataContainer data)
            : base(data)
        {
        }

        public LorvitorPacketCommandRequestChannelInfo()
            : base(LorvitorPacketCommand.COMMAND_REQUEST_CHANNEL_INFO, CommandPayloadBaseSize)
        {
            
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();

            // With a zero-size payload, the generated packet consists of the header alone.
            return data.GeneratePacket();
        }
    }
}

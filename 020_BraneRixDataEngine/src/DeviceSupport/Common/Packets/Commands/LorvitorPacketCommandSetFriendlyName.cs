/*
 * Builds and parses the set-friendly-name command, whose payload is a 26-byte field holding up to
 * 25 ASCII characters and a zero terminator.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandSetFriendlyName : LorvitorPacketCommand
    {
        private const int FilenameLength = 25;

        const uint CommandPayloadBaseSize = 25 + 1;
        public const uint PacketPayloadSize = 2 + CommandPayloadBaseSize;

        private readonly string _friendlyName;

        public string FriendlyName
        {
            get { return _friendlyName; }
        }

        public LorvitorPacketCommandSetFriendlyName(LorvitorRawDataContainer data)
            : base(data)
        {
            // Consumes the full 26 bytes and ends the name at the first zero byte.
            _friendlyName = data.ReadFixedLengthString(FilenameLength + 1);
        }

        public LorvitorPacketCommandSetFriendlyName(string friendlyName)
            : base(LorvitorPacketCommand.COMMAND_SET_FRIENDLY_NAME, CommandPayloadBaseSize)
        {
            _friendlyName = friendlyName;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            // Writes the ASCII name followed by one zero byte into the 26 bytes that the
            // constructor reserved.
            data.WriteString(_friendlyName, System.Text.Encoding.ASCII);
            return data.GeneratePacket();
        }
    }
}

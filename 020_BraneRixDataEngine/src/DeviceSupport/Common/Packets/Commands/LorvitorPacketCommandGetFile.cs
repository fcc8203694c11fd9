/*
 * Builds and parses the get-file command, whose payload is a filename of up to 12 characters
 * followed by a zero terminator.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandGetFile : LorvitorPacketCommand
    {
        private const int FilenameLength = 12;

        /// <summary>
        /// The 12-character name field plus one terminator byte, 13 bytes in all.
        /// </summary>
        const uint CommandPayloadBaseSize = 1 + FilenameLength;

        public const uint PacketPayloadSize = 2 + CommandPayloadBaseSize;

        private readonly string _filename;

        public string Filename
        {
            get { return _filename; }
        }

        public LorvitorPacketCommandGetFile(LorvitorRawDataContainer data)
            : base(data)
        {
            // Always consumes exactly 13 bytes: the string ends at the first zero byte, and the
            // rest of the field is skipped.
            _filename = data.ReadFixedLengthString(FilenameLength + 1);
        }

        public LorvitorPacketCommandGetFile(string filename)
            : base(LorvitorPacketCommand.COMMAND_GET_FILE, CommandPayloadBaseSize)
        {
            _filename = filename;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            data.WriteString(_filename, System.Text.Encoding.ASCII);
            return data.GeneratePacket();
        }
    }
}

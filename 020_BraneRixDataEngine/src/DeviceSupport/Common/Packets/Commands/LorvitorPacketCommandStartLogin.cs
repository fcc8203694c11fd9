/*
 * Builds and parses the start-login command, whose payload is an ASCII username followed by a zero
 * terminator.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandStartLogin : LorvitorPacketCommand
    {
        private const uint CommandPayloadBaseSize = 0;
        private const int UsernameMaxSize = 36;

        public const uint PacketPayloadSize = 2;

        private readonly string _username;

        public string Username
        {
            get
            {
                return _username;
            }
        }

        public LorvitorPacketCommandStartLogin(LorvitorRawDataContainer data)
            : base(data)
        {
            // Reads up to 37 bytes and stops after the first zero byte.
            _username = data.ReadString(UsernameMaxSize + 1);
        }

        /// <summary>
        /// The size is the character count plus one terminator. ASCII gives one byte per character,
        /// so "user1" needs 6 bytes.
        /// </summary>
        public LorvitorPacketCommandStartLogin(string username)
            : base(LorvitorPacketCommand.COMMAND_START_LOGIN, (uint)(username.Length + 1))
        {
            _username = username;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            data.WriteString(_username, System.Text.Encoding.ASCII);
            return data.GeneratePacket();
        }

    }
}

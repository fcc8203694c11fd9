/*
 * Builds and parses the start-stream command, whose two-byte payload holds a session byte followed
 * by a mode byte.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandStartStream : LorvitorPacketCommand
    {
        private const uint CommandPayloadBaseSize = 2;
        public const uint PacketPayloadSize = 2 + CommandPayloadBaseSize;

        private readonly uint _session;
        private readonly uint _mode;

        public uint Session
        {
            get { return _session; }
        }

        public uint Mode
        {
            get { return _mode; }
        }

        public LorvitorPacketCommandStartStream(LorvitorRawDataContainer data)
            : base(data)
        {
            // Order matters: the session is read first, then the mode, each as 0 to 255.
            _session = data.ReadUnsignedByte();
            _mode = data.ReadUnsignedByte();
        }

        public LorvitorPacketCommandStartStream(uint session, uint mode)
            : base(LorvitorPacketCommand.COMMAND_START_STREAM, CommandPayloadBaseSize)
        {
            this._session = session;
            this._mode = mode;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            // Writes in the same order that the parsing constructor reads; uint values above 255
            // keep only their low 8 bits.
            data.WriteByte((byte)this._session);
            data.WriteByte((byte)this._mode);
            return data.GeneratePacket();
        }
    }
}

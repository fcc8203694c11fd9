/*
 * Builds and parses the set-impedance-signal-level command, whose payload is a single unsigned
 * byte.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandSetImpedanceSignalLevel : LorvitorPacketCommand
    {
        private const uint CommandPayloadBaseSize = 1;
        public const uint PacketPayloadSize = 2 + CommandPayloadBaseSize;

        private readonly int _level;

        public int Level
        {
            get { return _level; }
        }

        public LorvitorPacketCommandSetImpedanceSignalLevel(LorvitorRawDataContainer data)
            : base(data)
        {
            // The level is read as a value from 0 to 255.
            _level = data.ReadUnsignedByte();
        }

        /// <summary>
        /// Stores the level without a check; the range is applied only when the packet is
        /// serialized.
        /// </summary>
        public LorvitorPacketCommandSetImpedanceSignalLevel(int level)
            : base(LorvitorPacketCommand.COMMAND_SET_IMPEDANCE_SIGNAL_LEVEL, CommandPayloadBaseSize)
        {
            _level = level;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            // The cast to byte keeps only the low 8 bits, so a level of 256 is sent as 0 and 300
            // as 44.
            data.WriteByte((byte)_level);
            return data.GeneratePacket();
        }
    }
}

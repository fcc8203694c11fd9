namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet command result
    /// </summary>
    public class LorvitorPacketCommandResult : LorvitorPacket
    {
        public const int PacketPayloadSize =
            1 +     // Command
            1 +     // Key
            1;      // CommandResultCode

        /// <summary>
        /// Command of the command-packet
        /// </summary>
        private readonly uint _command;

        /// <summary>
        /// Key/session of the command-packet
        /// </summary>
        private readonly uint _key;

        /// <summary>
        /// Result of the command-packet
        /// </summary>
        private readonly int _result;

        /// <summary>
        /// Command of the command-packet
        /// </summary>
        public uint Command
        {
            get { return _command; }
        }

        /// <summary>
        /// Key/session of the command-packet
        /// </summary>
        public uint Key
        {
            get { return _key; }
        }

        /// <summary>
        /// Result of the command-packet
        /// </summary>
        public int Result
        {
            get { return _result; }
        }

        /// <summary>
        /// Create the packet from stream data
        /// </summary>
        public LorvitorPacketCommandResult(LorvitorRawDataContainer data) :
            base(244, data.PayloadSize)
        {
            // The order here is command, then key, the reverse of the order used in command
            // packets.
            _command = data.ReadUnsignedByte();
            _key = data.ReadUnsignedByte();
            // The result byte is signed, so 0xFF reads back as -1.
            _result = (sbyte)data.ReadUnsignedByte();
        }

        /// <summary>
        /// Construct the packet
        /// </summary>
        public LorvitorPacketCommandResult(uint command, uint key, int result) :
            base(244, PacketPayloadSize)
        {
            _command = command;
            _key = key;
            _result = result;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            data.WriteByte((byte)_command);
            data.WriteByte((byte)_key);
            data.WriteByte((byte)_result);
            return data.GeneratePacket();
        }

        public override string ToString()
        {
            return
                $"Lorvitor packet command result :{LorvitorDeviceConstants.GetCommandNameFromNumber(_command)}  ({_command:x2}), Key : {Key}, package type : {PacketType}, result : {Result}";
        }
    }
}

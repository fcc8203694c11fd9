namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Base Lorvitor packet for command packets
    /// </summary>
    public abstract class LorvitorPacketCommand : LorvitorPacket
    {
        /// <summary>
        /// Size of the basic payload for a command packet
        /// </summary>
        protected const uint PacketPayloadBaseSize =
            1 +     // Key
            1;      // Command

        /// <summary>
        /// Identifying key / id of the specific packet instance
        /// </summary>
        public int Key { get; set; }

        /// <summary>
        /// Command of the command-packet
        /// </summary>
        private readonly uint _command;

        /// <summary>
        /// Command of the command-packet
        /// </summary>
        public uint Command
        {
            get { return _command; }
        }

        /// <summary>
        /// Create the packet from stream data
        /// </summary>
        protected LorvitorPacketCommand(LorvitorRawDataContainer data) :
            base(245, data.PayloadSize)
        {
            // The wire order is key, then command, the same order CreateSerializedData writes.
            Key = data.ReadUnsignedByte();
            _command = data.ReadUnsignedByte();
        }

        /// <summary>
        /// Construct the packet - with key
        /// </summary>
        protected LorvitorPacketCommand(int key, uint command, uint paramSize) :
            base(245, PacketPayloadBaseSize + paramSize)
        {
            Key = key;
            _command = command;
        }

        /// <summary>
        /// Construct the packet - without key
        /// </summary>
        protected LorvitorPacketCommand(uint command, uint paramSize) :
            base(245, PacketPayloadBaseSize + paramSize)
        {
            // A key of -1 marks a command with no key; it goes out as 0xFF once cast to a byte.
            Key = -1;
            _command = command;
        }

        /// <summary>
        /// Add the common fields to the serialized data
        /// </summary>
        protected override LorvitorRawDataContainer CreateSerializedData()
        {
            var data = base.CreateSerializedData();
            data.WriteByte((byte)Key);
            data.WriteByte((byte)_command);
            return data;
        }

        /// <summary>
        /// Describe the packet using human readable text
        /// </summary>
        public override string ToString()
        {
            return string.Format("LorvitorPacketCommand : {0} (0x{1:X2}), Key : {2}, package type : 0x{3:X2}, {4}",
                                 LorvitorDeviceConstants.GetCommandNameFromNumber(_command),
                                 _command, Key, PacketType, PayloadToString());
        }

        /// <summary>
        /// Receive a string that describes the actual payload
        /// </summary>
        protected virtual string PayloadToString()
        {
            return string.Format("payload size : {0}", PayloadSize);
        }
    }
}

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

        // Command codes the command classes name (values from LorvitorDeviceConstants).
        public const uint COMMAND_START_STREAM = LorvitorDeviceConstants.REC_COMMAND_STARTSTREAM, COMMAND_STOP_STREAM = LorvitorDeviceConstants.REC_COMMAND_STOPSTREAM,
            COMMAND_SET_REFERENCE = LorvitorDeviceConstants.REC_COMMAND_SETREFERENCE, COMMAND_START_RECORDING = LorvitorDeviceConstants.REC_COMMAND_STARTRECORDING,
            COMMAND_STOP_RECORDING = LorvitorDeviceConstants.REC_COMMAND_STOPRECORDING, COMMAND_GET_FILE = LorvitorDeviceConstants.REC_COMMAND_GETFILE,
            COMMAND_PUT_FILE = LorvitorDeviceConstants.REC_COMMAND_PUTFILE, COMMAND_START_LOGIN = LorvitorDeviceConstants.REC_COMMAND_STARTLOGIN,
            COMMAND_PASSWORD_CHALLENGE_RESPONSE = LorvitorDeviceConstants.REC_COMMAND_PASSWORDCHALLENGERESPONCE, COMMAND_PIN_CHALLENGE_RESPONSE = LorvitorDeviceConstants.REC_COMMAND_PINCHALLENGERESPONCE,
            COMMAND_SET_TIME = LorvitorDeviceConstants.REC_COMMAND_SETTIME, COMMAND_INSERT_BINARY_LARGE_OBJECT = LorvitorDeviceConstants.REC_COMMAND_INSERTBINARYLARGEOBJECT,
            COMMAND_START_TEST_SIGNALS = LorvitorDeviceConstants.REC_COMMAND_STARTTESTSIGNAL, COMMAND_STOP_TEST_SIGNALS = LorvitorDeviceConstants.REC_COMMAND_STOPTESTSIGNAL,
            COMMAND_SET_IMPEDANCE_SIGNAL_LEVEL = LorvitorDeviceConstants.REC_COMMAND_SETIMPEDANCESIGNALLEVEL, COMMAND_SET_FRIENDLY_NAME = LorvitorDeviceConstants.REC_COMMAND_SETFRIENDLYNAME,
            COMMAND_START_RECORD_AND_STREAM = LorvitorDeviceConstants.REC_COMMAND_STARTRECORDANDSTREAM, COMMAND_STOP_RECORD_AND_STREAM = LorvitorDeviceConstants.REC_COMMAND_STOPRECORDANDSTREAM,
            COMMAND_REQUEST_CHANNEL_INFO = LorvitorDeviceConstants.REC_COMMAND_REQUESTCHANNELINFO, COMMAND_REQUEST_LOCAL_TIME = LorvitorDeviceConstants.REC_COMMAND_REQUESTLOCALTIME,
            COMMAND_SET_CORRECT_TIME = LorvitorDeviceConstants.REC_COMMAND_CORRECTTIME;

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

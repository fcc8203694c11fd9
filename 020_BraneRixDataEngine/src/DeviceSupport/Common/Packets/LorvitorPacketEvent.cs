namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet with device user input response (buttonpress)
    /// </summary>
    public class LorvitorPacketEvent : LorvitorPacket
    {
        /// <summary>
        /// Base size of packet payload
        /// </summary>
        private const int PacketPayloadBaseSize =
              8     // Timestamp
            + 1     // Channel from
            + 1     // Channel to
            + 1     // Event type
            + 1;    // Terminating zero of message

        /// <summary>
        /// Timestamp of event
        /// </summary>
        private readonly ulong _timestamp;

        /// <summary>
        /// Title of event
        /// </summary>
        private readonly string _message;

        /// <summary>
        /// Type of event
        /// </summary>
        private readonly int _eventType;

        /// <summary>
        /// First channel involved in event
        /// </summary>
        private readonly int _channelIdFrom;

        /// <summary>
        /// Second channel involved in event
        /// </summary>
        private readonly int _channelIdTo;

        /// <summary>
        /// Timestamp of event
        /// </summary>
        public ulong Timestamp
        {
            get { return _timestamp; }
        }

        /// <summary>
        /// Title of event
        /// </summary>
        public string Message
        {
            get { return _message; }
        }

        /// <summary>
        /// Type of event
        /// </summary>
        public int EventType
        {
            get { return _eventType; }
        }

        /// <summary>
        /// First channel involved in event
        /// </summary>
        public int ChannelIdFrom
        {
            get { return _channelIdFrom; }
        }

        /// <summary>
        /// Second channel involved in event
        /// </summary>
        public int ChannelIdTo
        {
            get { return _channelIdTo; }
        }

        /// <summary>
        /// Deserialize an input packet
        /// </summary>
        public LorvitorPacketEvent(LorvitorRawDataContainer data) :
            base(248, data.PayloadSize)
        {
            _timestamp = data.ReadUnsignedLong();
            _channelIdFrom = data.ReadUnsignedByte();
            _channelIdTo = data.ReadUnsignedByte();
            _eventType = data.ReadUnsignedByte();
            // The message takes the payload left after the 8-byte timestamp and three single
            // bytes, clamped to the data that remains.
            _message = data.ReadString(System.Math.Max(0, System.Math.Min((int)PayloadSize - 8 - 3, (int)data.RemainingSize)));
        }

        /// <summary>
        /// Construct and serialize the packet
        /// </summary>
        public LorvitorPacketEvent(ulong timestamp,
                              int channelIdFrom, 
                              int channelIdTo, 
                              int eventType,
                              string message) :
            base(248, PacketPayloadBaseSize + (uint) message.Length)
        {
            _timestamp = timestamp;
            _channelIdFrom = channelIdFrom;
            _channelIdTo = channelIdTo;
            _eventType = eventType;
            _message = message;
        }

        /// <summary>
        /// Convert the packet to raw data
        /// </summary>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();

            data.WriteLeLong((long) _timestamp);
            data.WriteByte((byte) _channelIdFrom);
            data.WriteByte((byte) _channelIdTo);
            data.WriteByte((byte)_eventType);
            data.WriteString(_message, System.Text.Encoding.ASCII);
            return data.GeneratePacket();
        }
    }
}

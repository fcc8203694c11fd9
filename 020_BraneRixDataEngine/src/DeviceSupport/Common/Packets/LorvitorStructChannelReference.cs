/*
 * A two-byte channel reference entry, a channel ID byte followed by an on/off byte, either read
 * from a container or built directly, and serialized to a new two-byte array.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorStructChannelReference
    {
        public static readonly int PayloadSize = 2;
        private readonly int _channelId;
        private readonly int _onOff;

        public int ChannelId
        {
            get { return _channelId; }
        }

        public int OnOff
        {
            get { return _onOff; }
        }

        public LorvitorStructChannelReference(LorvitorRawDataContainer data)
        {
            _channelId = data.ReadUnsignedByte();
            _onOff = data.ReadUnsignedByte();
        }

        public LorvitorStructChannelReference(int channelId, int onOff)
        {
            _channelId = channelId;
            _onOff = onOff;
        }

        /// <summary>
        /// Each value is narrowed to one byte, and reading yields 0 to 255 for both fields.
        /// </summary>
        public byte[] GetSerializedData()
        {
            byte[] data = new byte[PayloadSize];
            data[0] = (byte)_channelId;
            data[1] = (byte)_onOff;
            return data;
        }

    }
}

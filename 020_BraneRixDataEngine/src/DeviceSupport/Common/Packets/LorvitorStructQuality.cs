/*
 * A two-byte channel quality entry, a channel ID byte then a percentage byte, as repeated inside
 * the study-quality packet.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorStructQuality
    {
        public static readonly int PayloadSize = 2;
        private readonly int _channelId;
        private readonly int _percentage;

        public int ChannelId
        {
            get
            {
                return _channelId;
            }
        }

        public int Percentage
        {
            get
            {
                return _percentage;
            }
        }

        /// <summary>
        /// Consumes exactly two bytes at the shared container position, so successive entries are
        /// read back to back.
        /// </summary>
        public LorvitorStructQuality(LorvitorRawDataContainer data)
        {
            _channelId = data.ReadUnsignedByte();
            _percentage = data.ReadUnsignedByte();
        }

        public LorvitorStructQuality(int channelId, int percentage)
        {
            this._channelId = channelId;
            this._percentage = percentage;
        }

        /// <summary>
        /// Returns a new array on each call; the values are cast to byte, so only their low 8 bits
        /// are kept.
        /// </summary>
        public byte[] GetSerializedData()
        {
            byte[] data = new byte[PayloadSize];
            data[0] = (byte)_channelId;
            data[1] = (byte)_percentage;
            return data;
        }
    }
}

/*
 * Reads a two-byte payload naming a pair of channels, byte 0 as the first ID and byte 1 as the
 * second, each widened to int.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    public class ConnectPackage : DataPackage
    {
        public ConnectPackage()
        {
        }

        public int ChannelIDFrom
        {
            get
            {
                return this.Payload[0];
            }
        }

        public int ChannelIDTo
        {
            get
            {
                return this.Payload[1];
            }
        }

        public override string ToString()
        {
            return string.Format("ID1: {0}, ID2: {1}", this.ChannelIDFrom, this.ChannelIDTo);
        }

        /// <summary>
        /// Static factory returning this subtype as a DataPackage, hiding the base method.
        /// </summary>
        public static DataPackage CreatePackage()
        {
            return new ConnectPackage();
        }
    }
}

/*
 * Reads a two-byte payload as one channel's quality: byte 0 is the channel ID and byte 1 the
 * quality value, wrapped in a new QualityPackage on every read.
 */
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class ChannelQualityPackage : DataPackage
    {
        public ChannelQualityPackage()
        {
        }

        public QualityPackage Quality
        {
            get
            {
                return new QualityPackage(this.Payload[0], this.Payload[1]);
            }
        }

        public override string ToString()
        {
            // Each placeholder reads Quality again, so one call builds two QualityPackage objects.
            return string.Format("CHA: {0}, Quality: {1}", this.Quality.ChannelID, this.Quality.Quality);
        }

        public static DataPackage CreatePackage()
        {
            return new ChannelQualityPackage();
        }
    }
}

/*
 * Reads an impedance quality package. Payload byte 0 holds the overall quality, byte 1 the channel
 * count, and then each channel has two bytes.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Used for quality showing channel impedances.
    /// </summary>
    public class StudyQualityPackage : DataPackage
    {
        public StudyQualityPackage()
    {
    }

        public int OverallQuality
        {
            get
            {
                return (Payload[0]);
            }
        }
        public int ChannelCount
        {
            get
            {
                return (Payload[1]);
            }
        }

        public QualityPackage GetChannelQuality(int channelNumber)
        {
            // Channel n uses payload bytes 2+2n and 3+2n. Channel 3, for example, reads bytes 8
            // and 9. The channel number is not checked against ChannelCount.
            int baseQuality = (channelNumber * 2);
            return new QualityPackage(Payload[2 + baseQuality], Payload[3 + baseQuality]);
        }

        public override string ToString()
        {
            return string.Format("OverallStatus: {0}, ChannelCount: {1}", OverallQuality, ChannelCount);
        }

        public static DataPackage CreatePackage()
        {
            return new StudyQualityPackage();
        }        
    }
}

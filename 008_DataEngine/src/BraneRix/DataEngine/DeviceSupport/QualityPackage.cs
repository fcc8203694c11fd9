/*
 * Pairs a channel ID with a quality value in a small value type that is copied on assignment.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    public struct QualityPackage
    {
        public int ChannelID;
        public int Quality;
        public QualityPackage(int channelID, int quality)
        {
            ChannelID = channelID;
            Quality = quality;
        }
    }
}

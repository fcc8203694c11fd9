/*
 * Event data that pairs a channel ID with a DateTime timestamp, both fixed at construction and
 * read-only afterwards.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    public class BLETimeStampArgs : EventArgs
    {
        public int ChannelId { get; }

        public System.DateTime TimeStamp { get; }

        public BLETimeStampArgs(int channelId, DateTime timeStamp)
        {
            ChannelId = channelId;
            TimeStamp = timeStamp;
        }
    }
}

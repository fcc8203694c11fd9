/*
 * Event data that pairs a channel ID with a raw byte array, which is stored as given.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    public class BLEDataArgs : EventArgs
    {
        public int ChannelId { get; }

        public Byte[] Data { get; }

        public BLEDataArgs(int channelId, Byte[] data)
        {
            ChannelId = channelId;
            this.Data = data;
        }
    }
}

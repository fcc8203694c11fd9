/*
 * Holds two event argument types for irregularly sampled channels. One carries a channel-info
 * packet with the ID of its device, and the other a channel ID, a timestamp and a list of channel
 * data packets.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    using BraneRix.DataEngine.DeviceSupport.Common.Packets;
    using System;
    using System.Collections.Generic;

    public class IrregularlySampledChannelInfoArgs : EventArgs
    {
        public IrregularlySampledChannelInfoArgs(LorvitorPacketChannelInfo lorvitorPacketChannelInfo, string deviceId)
        {
            LorvitorPacketChannelInfo = lorvitorPacketChannelInfo;
            DeviceId = deviceId;
        }

        public LorvitorPacketChannelInfo LorvitorPacketChannelInfo { get; }

        public string DeviceId { get; }
    }

    public class IrregularlySampledDataArgs : EventArgs
    {
        public IrregularlySampledDataArgs(int channelId, DateTime timeStamp, List<LorvitorPacketChannelData> data)
        {
            this.TimeStamp = timeStamp;
            this.ChannelId = channelId;
            this.Data = data;
        }

        public DateTime TimeStamp { get; }

        public int ChannelId { get; }

        /// <summary>
        /// The caller's list is stored as given, so later changes to it show through this property.
        /// </summary>
        public List<LorvitorPacketChannelData> Data { get; }
    }
}

/*
 * Event data for one BLE channel: a name, number, device ID, data format and channel type, all
 * read-only and set once through either constructor.
 */
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    public class BLEChannelInfoArgs : EventArgs
    {

        /// <summary>
        /// Flattens a ChannelTemplate: Unit becomes DataFormat, Type.MainType becomes ChannelType,
        /// and ChannelNumber is cast to uint.
        /// </summary>
        public BLEChannelInfoArgs(ChannelTemplate channelInfo)
            : this(channelInfo.Name, (uint)channelInfo.ChannelNumber, channelInfo.DeviceID, channelInfo.Unit, channelInfo.Type.MainType)
        { 
        }

        public BLEChannelInfoArgs(string name, uint channelNumber, string deviceID, string dataFormat, String channelType)
        {
            Name = name;
            ChannelNumber = channelNumber;
            DeviceID = deviceID;
            DataFormat = dataFormat;
            ChannelType = channelType;
        }

        public uint ChannelNumber { get; }

        public string Name { get; }

        public string DeviceID { get; }

        public String ChannelType { get; }

        public string DataFormat { get; }
    }
}

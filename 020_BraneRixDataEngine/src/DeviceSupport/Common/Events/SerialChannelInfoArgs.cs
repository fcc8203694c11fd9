namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    using System;

    /// <summary>
    /// Describes a serial channel by number, name and device ID, all set once in the constructor.
    /// </summary>
    public class SerialChannelInfoArgs : EventArgs
    {
        public SerialChannelInfoArgs(uint channelNumber, string name, string deviceID)
        {
            this.ChannelNumber = channelNumber;
            this.Name = name;
            this.DeviceID = deviceID;
        }

        public uint ChannelNumber { get; }

        public string DeviceID { get; }

        public string Name { get; }
    }
}

namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    using System;
    using BraneRix.DataEngine.DeviceSupport.Common.Packets;

    /// <summary>
    /// Carries a block of serial data with its port info and two timestamps passed in separately,
    /// timeStamp and pcTime.
    /// </summary>
    public class SerialDataArgs : EventArgs
    {
        public SerialDataArgs(LorvitorPacketSerialPortInfo packetInfo, DateTime timeStamp, DateTime pcTime, byte[] data)
        {
            this.PacketInfo = packetInfo;
            this.TimeStamp = timeStamp;
            this.Data = data;
            this.PcTimeStamp = pcTime;
        }

        public DateTime TimeStamp { get; private set; }

        public DateTime PcTimeStamp { get; private set; }

        public LorvitorPacketSerialPortInfo PacketInfo { get; private set; }

        public uint DataType { get; private set; }

        /// <summary>
        /// The caller's byte array is stored as given, not copied.
        /// </summary>
        public byte[] Data { get; private set; }
    }
}

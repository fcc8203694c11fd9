namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    using BraneRix.DataEngine.DeviceSupport.Common.Packets;
    using System;

    /// <summary>
    /// Wraps a single packet for an event, set once in the constructor.
    /// </summary>
    public class LorvitorPacketArgs : EventArgs
    {
        public LorvitorPacketArgs(LorvitorPacket packet)
        {
            this.Packet = packet;
        }

        public LorvitorPacket Packet { get; private set; }
    }
}

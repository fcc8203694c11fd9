namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    using BraneRix.DataEngine.DeviceSupport.Common.Packets;
    using System;

    /// <summary>
    /// Wraps a single command packet for an event, set once in the constructor.
    /// </summary>
    public class LorvitorCommandArgs : EventArgs
    {
        public LorvitorCommandArgs(LorvitorPacketCommand command)
        {
            this.CommandPacket = command;
        }

        public LorvitorPacketCommand CommandPacket { get; private set; }
    }
}

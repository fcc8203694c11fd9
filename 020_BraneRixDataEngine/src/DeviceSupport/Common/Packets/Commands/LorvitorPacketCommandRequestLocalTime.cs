/*
 * Builds the request-local-time command, which has no payload, and records the DeviceClock time at
 * which it was serialized.
 */
using Lorvitor.ComponentModel;
using System;


namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandRequestLocalTime : LorvitorPacketCommand
    {
        private const uint CommandPayloadBaseSize = 0;

        public LorvitorPacketCommandRequestLocalTime(LorvitorRawDataContainer data)
            : base(data)
        {
        }

        public LorvitorPacketCommandRequestLocalTime()
            : base(LorvitorPacketCommand.COMMAND_REQUEST_LOCAL_TIME, CommandPayloadBaseSize)
        {
        }

        private DateTime _PCSendTime;
        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            // Stamped on every serialization, so GetSendTime reflects the latest call and returns
            // default(DateTime) before the first one.
            _PCSendTime = DeviceClock.Now;
            return data.GeneratePacket();
        }

        public DateTime GetSendTime()
        {
            return _PCSendTime;
        }
    }
}

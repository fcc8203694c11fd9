/*
 * Builds and parses the set-time command, whose payload is a 64-bit device time. A time given to
 * the constructor is sent as is. Otherwise the time is taken from DeviceClock.Now and converted by
 * DateTimeUtils.GetUnixTime each time the packet is serialized.
 */
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using System;


namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandSetTime : LorvitorPacketCommand
    {
        private const uint CommandPayloadBaseSize = sizeof(ulong);
        public const uint PacketPayloadSize = 2 + CommandPayloadBaseSize;

        public ulong DeviceTime { get; set; }
        private readonly bool _useFixedTime;

        public LorvitorPacketCommandSetTime(LorvitorRawDataContainer data)
            : base(data)
        {
            // A parsed packet keeps _useFixedTime false, so serializing it again replaces the time
            // that was read with the current clock.
            DeviceTime = data.ReadUnsignedLong();
        }

        public LorvitorPacketCommandSetTime()
            : base(LorvitorPacketCommand.COMMAND_SET_TIME, CommandPayloadBaseSize)
        {
        }

        public LorvitorPacketCommandSetTime(ulong time)
            : base(LorvitorPacketCommand.COMMAND_SET_TIME, CommandPayloadBaseSize)
        {
            DeviceTime = time;
            _useFixedTime = true;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            if (!_useFixedTime)
            {
                DeviceTime = DateTimeUtils.GetUnixTime(DeviceClock.Now);
            }
            data.WriteLeLong((long)DeviceTime);
            return data.GeneratePacket();
        }

        public override String ToString()
        {
            // Interprets DeviceTime through ConvertUnixMicrosecondDateTimeToDateTime and prints it
            // to the millisecond.
            return $"LorvitorPacketCommandSetTime time :{DateTimeUtils.ConvertUnixMicrosecondDateTimeToDateTime(DeviceTime):yyyy-MM-dd HH:mm:ss.fff} ";
        }
    }
}

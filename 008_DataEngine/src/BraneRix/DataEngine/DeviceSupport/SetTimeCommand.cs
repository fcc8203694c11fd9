/*
 * Builds an eight-byte device command that carries a time as microseconds since 1970-01-01.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class SetTimeCommand : DeviceCommand
    {
        public SetTimeCommand()
        {

        }

        public DateTime? Clock { get; set; }

        public override int Size
        {
            get
            {
                return 8;
            }
        }

        public override byte Command
        {
            get
            {
                return (byte)DeviceCommandEnum.SET_TIME;
            }
        }

        protected override void OnCreateCommand(byte[] buffer)
        {
            var t = new DateTime(1970, 1, 1);
            DateTime time = DeviceClock.Now;
            // When Clock is set it overrides the current device clock, which lets a caller send a
            // chosen time.
            if (Clock != null) time = Clock.Value;

            // The elapsed milliseconds are scaled to microseconds: one second after the epoch
            // gives 1,000,000. BitConverter uses the machine's byte order.
            var time_to_send = BitConverter.GetBytes((ulong)((time - t).TotalMilliseconds * 1000));
            Buffer.BlockCopy(time_to_send, 0, buffer, 0, 8);
        }        
    }
}

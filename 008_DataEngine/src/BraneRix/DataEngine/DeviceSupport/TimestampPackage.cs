/*
 * Reads a timestamp package: an eight-byte microsecond count followed by a from-channel byte and a
 * to-channel byte.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class TimestampPackage : DataPackage
    {
        public TimestampPackage()
    {
    }

        public DateTime TimeStamp
        {
            get
            {
                // The first eight bytes are an unsigned microsecond count in the machine's byte
                // order. It is scaled to seconds and added to the device time offset: 2,500,000
                // adds 2.5 seconds.
                return LorvitorDeviceConstants.Device_TimeOffset.AddSeconds(BitConverter.ToUInt64(Payload, 0) * 1e-6);
            }
        }

        public int ChannelFrom
        {
            get
            {
                // Bytes 8 and 9 of the payload hold the from-channel and to-channel numbers.
                return (Payload[8]);
            }
        }

        public int ChannelTo
        {
            get
            {
                return (Payload[9]);
            }
        }


        public override string ToString()
        {
            return string.Format("TimeStamp:{0} ChanFrom:{1} ChanTo:{2}", TimeStamp, ChannelFrom, ChannelTo);
        }

        public static DataPackage CreatePackage()
        {
            return new TimestampPackage();
        }        
    }
}

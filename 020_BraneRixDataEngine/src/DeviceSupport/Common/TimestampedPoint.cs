/*
 * Immutable pairing of a byte count with a time, plus a copy of that time kept as the original
 * packet timestamp.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport.Common
{
    public class TimestampedPoint
    {
        public long BytesBefore { get; }
        public DateTime Time { get; }
        public DateTime OriginalPacketTimestamp { get; }

        public TimestampedPoint(long bytesBefore, DateTime time)
        {
            BytesBefore = bytesBefore;
            Time = time;
            // Always equals Time, since both are get-only and set once here.
            OriginalPacketTimestamp = Time;
        }

        public override string ToString()
        {
            return $"Time : {Time:hh:mm:ss.fff}, OriginalTime : {OriginalPacketTimestamp:hh:mm:ss.fff}, BytesBefore : {BytesBefore}";
        }
    }
}

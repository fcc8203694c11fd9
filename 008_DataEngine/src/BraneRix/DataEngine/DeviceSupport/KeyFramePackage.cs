/*
 * Key frame package whose payload begins with two unsigned 32-bit values, Count at byte 0 and
 * Magic at byte 4, read by BitConverter in the machine's byte order; a payload shorter than 8
 * bytes makes these reads throw.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class KeyFramePackage : DataPackage
    {
        public KeyFramePackage()
            : base()
        {
        }

        public uint Count { get { return BitConverter.ToUInt32(this.Payload, 0); } }
        public uint Magic { get { return BitConverter.ToUInt32(this.Payload, 4); } }

        public override string ToString()
        {
            return string.Format("Key Frame: Count={0:D},Magic={1:X}", this.Count, this.Magic);
        }

        public static DataPackage CreatePackage()
        {
            return new KeyFramePackage();
        }
    }
}

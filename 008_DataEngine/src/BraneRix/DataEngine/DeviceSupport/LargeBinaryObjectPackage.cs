/*
 * Package whose payload is an 8-byte timestamp followed by the object's bytes.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class LargeBinaryObjectPackage : DataPackage
    {
        public LargeBinaryObjectPackage()
            : base()
        {
        }

        public DateTime TimeStamp
        {
            // The first 8 bytes count microseconds after Device_TimeOffset; for example, 1,500,000
            // becomes 1.5 seconds after that offset.
            get { return LorvitorDeviceConstants.Device_TimeOffset.AddSeconds(BitConverter.ToUInt64(this.Payload, 0) * 1e-6); }
        }

        public byte[] Blob
        {
            // Each access allocates a new array. A payload shorter than 8 bytes gives a negative
            // length, and the allocation throws OverflowException.
            get
            {
                // First 8 bytes is the timestamp
                byte[] blob = new byte[this.Payload.Length - 8];
                System.Buffer.BlockCopy(this.Payload, 8, blob, 0, blob.Length);
                return blob;
            }
        }

        public override string ToString()
        {
            return string.Format("Large Binary Object: Time={0:o},Size={1:D}", this.TimeStamp, this.Blob.Length);
        }

        public static DataPackage CreatePackage()
        {
            return new LargeBinaryObjectPackage();
        }
    }
}

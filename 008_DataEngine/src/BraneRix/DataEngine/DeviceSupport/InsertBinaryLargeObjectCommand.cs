/*
 * Device command whose body is the first part of Blob, at most 256 bytes.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    public class InsertBinaryLargeObjectCommand : DeviceCommand
    {
        byte[] blob;

        public InsertBinaryLargeObjectCommand()
        {
        }

        public byte[] Blob
        {
            get { return blob; }
            set { blob = value; }
        }

        public override int Size
        {
            // A null Blob gives 0 and a 1000-byte Blob gives 256.
            get { return System.Math.Min(256, this.Blob != null ? this.Blob.Length : 0); }
        }

        public override byte Command
        {
            get { return (byte)LorvitorDeviceCommands.Device_InsertBinaryLargeObject; }
        }

        protected override void OnCreateCommand(byte[] buffer)
        {
            // Copies buffer.Length bytes from the start of Blob, so the buffer must not be longer
            // than Blob; an empty buffer or a null Blob leaves the buffer untouched.
            if (buffer.Length == 0||this.Blob == null)
                return;

            System.Buffer.BlockCopy(this.Blob, 0, buffer, 0, buffer.Length);
        }
    }
}

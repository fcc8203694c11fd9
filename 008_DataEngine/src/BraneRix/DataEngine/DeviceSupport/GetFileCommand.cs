/*
 * Device command that requests a file by name: OnCreateCommand writes the ASCII bytes of Filename
 * into the command buffer.
 */
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class GetFileCommand : DeviceCommand
    {
        private string _file_name;

        public GetFileCommand()
        {

        }

        public string Filename
        {
            get { return _file_name; }
            set { _file_name = value; }
        }

        public override int Size
        {
            get { return 13; }
        }

        public override byte Command
        {
            get { return (byte)LorvitorDeviceCommands.Device_GetFile; }
        }

        protected override void OnCreateCommand(byte[] buffer)
        {
            byte[] filename_bytes = System.Text.Encoding.ASCII.GetBytes(this.Filename);
            // Names longer than Size (13 bytes) are truncated; for shorter names the rest of the
            // buffer is left as it is.
            System.Buffer.BlockCopy(filename_bytes, 0, buffer, 0, System.Math.Min(Size,filename_bytes.Length));
        }
    }
}

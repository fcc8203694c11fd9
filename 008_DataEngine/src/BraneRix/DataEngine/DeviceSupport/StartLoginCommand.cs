/*
 * Builds a device command that sends a username as raw ASCII bytes with no terminator.
 */
using System;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class StartLoginCommand : DeviceCommand
    {
        #region Properties

        public string Username { get; set; }


        #endregion
        #region Abstract Member Implementations

        public override int Size
        {
            get
            {
                // For ASCII the byte count equals the character count. A null Username makes
                // GetByteCount throw ArgumentNullException.
                return Encoding.ASCII.GetByteCount(Username);
            }
        }

        public override byte Command
        {
            get
            {
                return (byte)DeviceCommandEnum.START_LOGIN;
            }
        }

        protected override void OnCreateCommand(byte[] buffer)
        {
            byte[] cfgBuffer = Encoding.ASCII.GetBytes(Username);
            // The whole name is copied. Characters outside ASCII are encoded as '?', so Size and
            // the copied length still agree.
            Buffer.BlockCopy(cfgBuffer, 0, buffer, 0, cfgBuffer.Length);
        }
        #endregion     
    }
}

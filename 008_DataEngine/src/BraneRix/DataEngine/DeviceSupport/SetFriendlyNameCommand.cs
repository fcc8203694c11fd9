/*
 * Builds the device command that sends a friendly name as a null-terminated ASCII string of at
 * most 26 bytes.
 */
using System;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class SetFriendlyNameCommand : DeviceCommand
    {
        #region Properties

        public string FriendlyName { get; set; }


        #endregion
        #region Abstract Member Implementations

        public override int Size
        {
            get
            {
                // One extra byte holds the terminator, and the total is capped at 26: "Lab" gives
                // 4 bytes, and a 30-character name gives 26. An empty name gives 0.
                return string.IsNullOrEmpty(FriendlyName) ? 0 : Math.Min(Encoding.ASCII.GetByteCount(FriendlyName) + 1, 26);
            }
        }

        public override byte Command
        {
            get
            {
                return (byte)DeviceCommandEnum.SET_FRIENDLY_NAME;
            }
        }

        protected override void OnCreateCommand(byte[] buffer)
        {
            if (string.IsNullOrEmpty(FriendlyName) || buffer.Length == 0) return;
            byte[] friendlyBuffer = Encoding.ASCII.GetBytes(FriendlyName);
            // With a buffer of Size bytes, "Lab" fills bytes 0 to 2 and the last byte, 3, becomes
            // zero. For a long name, 25 bytes are copied and byte 25 is zeroed.
            Buffer.BlockCopy(friendlyBuffer, 0, buffer, 0, Math.Min(25, friendlyBuffer.Length));
            //Null terminate
            buffer[buffer.Length - 1] = (byte) 0;
        }
        #endregion     
    }
}

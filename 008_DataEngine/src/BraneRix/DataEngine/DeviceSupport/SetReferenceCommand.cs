/*
 * Builds a two-byte device command that sets the reference for one channel.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    public class SetReferenceCommand : DeviceCommand
    {
        #region Properties

        public byte ChannelID { get; set; }
        public byte Reference { get; set; }

        #endregion
        #region Abstract Member Implementations

        public override int Size
        {
            get
            {
                return 2;
            }
        }

        public override byte Command
        {
            get
            {
                return (byte)DeviceCommandEnum.SET_REFERENCE;
            }
        }

        protected override void OnCreateCommand(byte[] buffer)
        {
            // Byte 0 is the channel and byte 1 is the reference. The buffer must hold at least two
            // bytes, or these writes throw.
            buffer[0] = (byte) ChannelID;
            buffer[1] = (byte) Reference;
        }
        #endregion
    }
}

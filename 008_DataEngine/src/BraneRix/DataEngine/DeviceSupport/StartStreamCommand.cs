/*
 * Builds a two-byte device command that starts streaming with a session number and a mode.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    public class StartStreamCommand : DeviceCommand
    {
        #region Properties

        public byte Session { get; set; }
        public byte Mode { get; set; }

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
                return (byte)DeviceCommandEnum.START_STREAM;
            }
        }

        protected override void OnCreateCommand(byte[] buffer)
        {
            // Byte 0 is the session and byte 1 is the mode. The buffer needs at least two bytes.
            buffer[0] = (byte) Session;
            buffer[1] = Mode;
        }
        #endregion     
    }
}

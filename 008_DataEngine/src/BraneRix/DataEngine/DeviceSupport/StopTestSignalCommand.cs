/*
 * Builds a device command with no payload that stops the test signal. Only the command byte
 * identifies it.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    public class StopTestSignalCommand : DeviceCommand
    {
        #region Abstract Member Implementations

        public override int Size
        {
            get
            {
                return 0;
            }
        }

        public override byte Command
        {
            get
            {
                return (byte)DeviceCommandEnum.STOP_TEST_SIGNAL;
            }
        }        
        #endregion     
    }
}

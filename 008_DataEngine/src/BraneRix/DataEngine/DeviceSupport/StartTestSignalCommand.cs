/*
 * Builds a device command with no payload that starts the test signal. Only the command byte
 * identifies it.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    public class StartTestSignalCommand : DeviceCommand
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
                return (byte)DeviceCommandEnum.START_TEST_SIGNAL;
            }
        }        
        #endregion     
    }
}

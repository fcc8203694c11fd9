/*
 * Builds a device command with no payload that stops streaming. Only the command byte identifies
 * it.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    public class StopStreamCommand : DeviceCommand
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
                return (byte)DeviceCommandEnum.STOP_STREAM;
            }
        }        
        #endregion     
    }
}

namespace BraneRix.DataEngine.DeviceSupport
{
    //Uses the same setup as AcquireStream. No need for setup here.
    public class StartRecordingCommand : DeviceCommand
    {
        /// <summary>
        /// Has no parameters. Recording follows the setup that was sent earlier.
        /// </summary>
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
                return (byte)DeviceCommandEnum.START_RECORDING;
            }
        }  
    }
}

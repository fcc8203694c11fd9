namespace BraneRix.DataEngine.DeviceSupport
{
    //Uses the same setup as AcquireStream. No need for setup here.
    public class StopRecordingCommand : DeviceCommand
    {
        /// <summary>
        /// Has no parameters. The command byte alone ends recording.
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
                return (byte)DeviceCommandEnum.STOP_RECORDING;
            }
        }  
    }
}

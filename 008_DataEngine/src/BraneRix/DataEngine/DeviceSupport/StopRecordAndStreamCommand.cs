namespace BraneRix.DataEngine.DeviceSupport
{
    //Uses the same setup as AcquireStream. No need for setup here.
    public class StopRecordAndStreamCommand : DeviceCommand
    {
        /// <summary>
        /// Has no parameters. The command byte alone ends both recording and streaming.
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
                return (byte)DeviceCommandEnum.STOP_RECORD_AND_STREAM;
            }
        }  
    }
}

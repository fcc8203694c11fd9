namespace BraneRix.DataEngine.DeviceSupport
{
    //Uses the same setup as AcquireStream. No need for setup here.
    public class StartRecordAndStreamCommand : DeviceCommand
    {
        /// <summary>
        /// With a size of 0 the command carries no parameters. The device uses the setup already in
        /// place.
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
                return (byte)DeviceCommandEnum.START_RECORD_AND_STREAM;
            }
        }  
    }
}

namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    /// <summary>
    /// The values are the ASCII codes the device replies with. 0x3f answers a command that was not
    /// parsed.
    /// </summary>
    public enum DriveStatusResponse
    {
        Ok = 0x30,
        Dirty = 0x31,
        Incorrect = 0x32,
        IncorrectAndDirty = 0x33,
        CommandNotParsed = 0x3f
    }

    public enum DeviceClockStatus
    {        
        LastCommandSuccessful = 0x30,
        TimestampInvalid =0x31,
        CommunicationError = 0x32,
        NotConfigured = 0x33,
        CommandNotParsed = 0x3F,
        /// <summary>
        /// 0x40 lies outside the range of codes the device returns.
        /// </summary>
        Unknown = 0x40,
        // the later command protocol's names: the same states
        InvalidParameter = TimestampInvalid,
        FailedToSet = CommunicationError,
        // a later code this protocol never gives
        Hanging_On = 0x41
    }

    public enum StatusResponse
    {
        CalibrationWithinLimits = 0x31,
        CalibrationNotWithinLimits = 0x32,
        CalibrationCheckOperationIsRunning = 0x33,
        Unknown = 0x34,
        CommandNotParsed = 0x3f,
        // the later command protocol's name: calibration valid
        Success = CalibrationWithinLimits

    }

}

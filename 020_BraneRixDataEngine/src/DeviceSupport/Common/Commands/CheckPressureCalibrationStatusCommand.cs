/*
 * Queries the pressure auto-zero status and reads it from one reply character, which
 * IsCommandProcessFinished uses to tell whether the process has ended.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;

    public class CheckPressureCalibrationStatusCommand : DeviceCommand
    {
        #region Fields

        private const string _commandString = "$CMD$PressureAutoZeroStatus=?;";

        /// <summary>
        /// Index 28 is the character right after '=' in a reply beginning
        /// '$CMD$PressureAutoZeroStatus='.
        /// </summary>
        private const int ResponseIndex = 28;

        #endregion Fields

        #region Public Methods

        public static StatusResponse GetStatus(string command)
        {
            // The character code is cast with no Enum.IsDefined check.
            return (StatusResponse)command[ResponseIndex];
        }

        public static bool IsCommandProcessFinished(string fileContent)
        {
            var status = GetStatus(fileContent);
            // Unknown counts as finished along with both limit results; any other status returns
            // false.
            return status == StatusResponse.CalibrationWithinLimits || 
                   status == StatusResponse.CalibrationNotWithinLimits || 
                   status == StatusResponse.Unknown;
        }

        public override string GetCommandString()
        {
            return _commandString;
        }
        #endregion Public Methods
    }
}

/*
 * Returns the fixed '$CMD$PressureAutoZeroCalibrate=Enable' command that starts pressure auto-zero
 * calibration, with no reply parsing.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;

    /// <summary>
    /// A command that initializes the pressure calibration
    /// </summary>
    public class StartPressureCalibrationCommand : DeviceCommand
    {
        #region Fields

        private const string _commandString = "$CMD$PressureAutoZeroCalibrate=Enable";

        #endregion Fields

        #region Public Methods

        public override string GetCommandString()
        {
            return _commandString;
        }
        #endregion Public Methods
    }
}

/*
 * Produces the fixed command string that starts the device's pressure auto-zero check.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;

    /// <summary>
    /// A command that starts the pressure auto-zero check
    /// </summary>
    public class CheckPressureCalibrationCommand : DeviceCommand
    {
        #region Fields

        private const string CommandPrefix = "$CMD$";

        private const string Command = "PressureAutoZeroCheck=Enable";

        #endregion Fields

        #region Public Methods

        public override string GetCommandString()
        {
            // Gives '$CMD$PressureAutoZeroCheck=Enable', with no trailing semicolon.
            return CommandPrefix + Command;
        }

        #endregion Public Methods
    }
}

/*
 * Builds the device query for the alarm-clock status and maps one reply character to
 * DeviceClockStatus, with Unknown for undefined codes.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;
    using System;

    public class CheckAlarmClockStatusCommand : DeviceCommand
    {
        #region Fields

        /// <summary>
        /// Index 28 is the character right after '=' in a reply that begins
        /// '$CMD$DeviceClockAlarmStatus='.
        /// </summary>
        private const int ResponseIndex = 28;

        private const string Command = "$CMD$DeviceClockAlarmStatus=?;";

        #endregion Fields

        #region Public Methods

        public override string GetCommandString()
        {
            return Command;
        }

        public static DeviceClockStatus ReadDeviceResponse(string command)
        {
            // The character's code, not its digit value, is checked; a reply shorter than 29
            // characters throws.
            int status = command[ResponseIndex];
            if (Enum.IsDefined(typeof(DeviceClockStatus), status))
            {
                return (DeviceClockStatus)status;
            }
            return DeviceClockStatus.Unknown;
        }
        #endregion Public Methods
    }
}

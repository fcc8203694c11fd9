/*
 * Builds the device query for the clock status and maps one reply character's code to
 * DeviceClockStatus, with Unknown for undefined codes.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;
    using System;

    public class CheckDeviceClockStatusCommand : DeviceCommand
    {
        #region Fields

        /// <summary>
        /// Index 23 is the character right after '=' in a reply beginning
        /// '$CMD$DeviceClockStatus='.
        /// </summary>
        private const int ResponseIndex = 23;

        private const string Command = "$CMD$DeviceClockStatus=?;";

        #endregion Fields

        #region Public Methods

        public override string GetCommandString()
        {
            return Command;
        }

        public static DeviceClockStatus ReadDeviceResponse(string command)
        {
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

/*
 * Builds the command that sets the device clock to a given time.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;
    using System;
    using System.Globalization;

    /// <summary>
    /// A command that sets the new device time
    /// </summary>
    public class SetDeviceClockCommand : DeviceCommand
    {
        #region Fields

        private const string CommandPrefix = "$CMD$";

        private const string Command = "DeviceClock={0}";

        private readonly DateTime _deviceClockTime;
        #endregion Fields

        #region Constructors

        public SetDeviceClockCommand(DateTime deviceClockTime)
        {
            _deviceClockTime = deviceClockTime;
        }

        #endregion Constructors

        #region Public Methods

        public override string GetCommandString()
        {
            // The time is written as year, month, day, a literal T, then 24-hour hours, minutes
            // and seconds in invariant digits. No time zone or offset is written, so the
            // DateTime's Kind is not sent.
            return CommandPrefix + string.Format(Command, _deviceClockTime.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture));
        }
#endregion Public Methods
    }
}

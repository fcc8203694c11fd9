namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;
    using System;
    using System.Globalization;

    public class SetAlarmClockCommand : DeviceCommand
    {
        #region Fields

        private const string CommandPrefix = "$CMD$";

        private const string Command = "DeviceClockAlarm={0}";

        private readonly DateTime _alarmTime;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// A command that sets the new device alarm clock time
        /// </summary>
        public SetAlarmClockCommand(DateTime alarmTime)
        {
            _alarmTime = alarmTime;
        }

        #endregion Constructors

        #region Public Methods

        public override string GetCommandString()
        {
            // Formats the alarm time as yyyyMMdd'T'HHmmss, for example 20240105T083000, using the
            // invariant culture's Gregorian calendar.
            return CommandPrefix + String.Format(Command, _alarmTime.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture));
        }
        #endregion Public Methods
    }
}

namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;

    /// <summary>
    /// A command that initializes the formatting of the internal &amp; external drive
    /// </summary>
    public class FormatDriveCommand : DeviceCommand
    {
        #region Fields

        private const string CommandString = "$CMD$FormatDrives=Enable";

        #endregion Fields

        #region Public Methods

        public override string GetCommandString()
        {
            return CommandString;
        }
        #endregion Public Methods
    }
}

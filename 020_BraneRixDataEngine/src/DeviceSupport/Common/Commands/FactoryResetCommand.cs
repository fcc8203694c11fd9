namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;

    /// <summary>
    /// A command that instructs the device to reset the settings from the factory
    /// </summary>
    public class FactoryResetCommand : DeviceCommand
    {
        #region Fields

        private const string CommandPrefix = "$CMD$";

        private const string Command = "FactoryReset=Enable";

        #endregion Fields

        #region Public Methods

        public override string GetCommandString()
        {
            return CommandPrefix + Command;
        }
        #endregion Public Methods
    }
}

/*
 * Returns the fixed '$CMD$Shutdown' command string, with no parameter and no reply parsing.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;
    
    public class ShutDownCommand : DeviceCommand
    {
        #region Fields

        private const string _commandString = "$CMD$Shutdown";

        #endregion Fields

        #region Public Methods

        public override string GetCommandString()
        {
            return _commandString;
        }
        #endregion Public Methods
    }
}

/*
 * Returns the fixed '$CMD$EraseBonding' command string, with no parameter and no reply parsing.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;

    public class EraseBondingCommand : DeviceCommand
    {
        #region Fields

        private const string CommandString = "$CMD$EraseBonding";

        #endregion Fields

        #region Public Methods

        public override string GetCommandString()
        {
            return CommandString;
        }
        #endregion Public Methods
    }
}

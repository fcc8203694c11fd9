/*
 * Immutable pair of a panel identifier and an enabled flag, set once in the constructor and only
 * readable afterwards.
 */
namespace Lorvitor.ComponentModel
{
    public class ParameterPanelVisibilityChangedArgs
    {
        public ParameterPanelVisibilityChangedArgs(string identifier, bool isEnabled)
        {
            Identifier = identifier;
            IsEnabled = isEnabled;
        }

        public string Identifier { get; }
        public bool IsEnabled { get; }
    }
}

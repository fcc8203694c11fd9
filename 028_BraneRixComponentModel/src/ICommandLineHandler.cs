/*
 * Contract for a command-line handler: CanHandle tests an argument array, and Activate runs it
 * with a state object and activation info.
 */
namespace BraneRix.ComponentModel
{
    public interface ICommandLineHandler
    {
        CommandDescription Description { get; }

        CommandlineActivation Activation { get; }

        bool CanHandle(string[] args);

        void Activate(object state, CommandActivationInfo info, params string[] args);
    }
}

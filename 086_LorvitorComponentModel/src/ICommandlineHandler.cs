using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Handles command-line arguments. Activation sets when it runs, and CanHandle decides whether
    /// it takes the given arguments.
    /// </summary>
    public interface ICommandLineHandler
    {
        CommandDescription Description { get; }

        CommandlineActivation Activation { get; }

        bool CanHandle(string[] args);

        /// <summary>
        /// Returns a Validation result so callers can check ContinueOnFailedActivation before
        /// continuing.
        /// </summary>
        Task<Validation> Activate(object state, CommandActivationInfo info, params string[] args);

        /// <summary>
        /// If <see cref="ContinueOnFailedActivation"/> is false, no other activations will get activated.
        /// </summary>
        bool ContinueOnFailedActivation { get; }
    }
}

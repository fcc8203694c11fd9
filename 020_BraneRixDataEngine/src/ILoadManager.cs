/*
 * Contract for loading a recording asynchronously with cancellation, validating it and exposing
 * the result.
 */
using Lorvitor.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace BraneRix.DataEngine
{
    public interface ILoadManager
    {
        Task Load(CancellationToken token);
        void Validate();

        IRecording Recording { get; }
    }
}

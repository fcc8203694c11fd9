/*
 * Loads scoring results asynchronously, honouring a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
    public interface IScoringReader
    {
        Task<ScoringLoadResults> Load(CancellationToken cancellationToken);
    }
}

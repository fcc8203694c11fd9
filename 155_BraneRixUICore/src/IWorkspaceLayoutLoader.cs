using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// This is the interface to load a workspace layout blob.
    /// </summary>
    public interface IWorkspaceLayoutLoader
    {
        /// <summary>
        /// Returns the stored workspace layout as raw bytes.
        /// </summary>
        Task<byte[]> LoadWorkspaceLayoutBlob();
    }
}

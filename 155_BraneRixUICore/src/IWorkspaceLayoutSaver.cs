using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// This is the interface to save a workspace layout blob.
    /// </summary>
    public interface IWorkspaceLayoutSaver
    {
        /// <summary>
        /// Stores the workspace layout as raw bytes to be read back by the loader.
        /// </summary>
        Task SaveWorkspaceLayoutBlob(byte[] workspaceLayoutBlob);
    }
}

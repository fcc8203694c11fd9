using Lorvitor.Utilities;
using BraneRix.UI.Core.Resources;
using ApplicationInfo = Lorvitor.Utilities.ApplicationInfo;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Packaging forms a recording or workspace can be stored in.
    /// </summary>
    public enum ArchiveType
    {
        WorkspaceFile,
        WorkspaceData,
        Data,
        ZipFile
    }
}

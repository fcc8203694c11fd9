/*
 * Kinds of archive the UI can produce or open.
 */
using BraneRix.UI.Core.Resources;

namespace BraneRix.UI.Core
{
    public enum ArchiveType
    {
        WorkspaceFile,
        WorkspaceData,
        Data,
        ZipFile
    }
}

/*
 * Exposes details about an available newer version.
 */
using BraneRix.UI.Core;

namespace BraneRix.UI.Core
{
    public interface INewVersionInfo
    {
        VersionInfo NewVersionInfo { get; }
    }
}

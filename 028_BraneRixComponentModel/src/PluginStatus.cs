/*
 * Outcome of loading a plugin: OK is zero, the other three values name a failure.
 */
namespace BraneRix.ComponentModel
{
    public enum PluginStatus
    {
        OK = 0,
        LicenseFailed = 1,
        LoadFailed = 2,
        VersionIncompatibility = 3
    }
}


/*
 * Load result of a plugin: OK (0), or the reason it failed.
 */
namespace Lorvitor.ComponentModel
{
	public enum PluginStatus
    {
        OK,
        LicenseFailed,
        LoadFailed,
        VersionIncompatibility
    }
}

/*
 * Returns the file path of the assembly that defines the plugin's runtime type.
 */
using BraneRix;

namespace BraneRix.ComponentModel
{
    public static class PluginExtensions
    {
        public static string GetFileName(this IPlugin plugin)
        {
            return plugin.GetType().Assembly.Location;
        }
    }

}

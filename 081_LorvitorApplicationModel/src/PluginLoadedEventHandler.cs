/*
 * Callback that receives the loaded plugin as a string.
 */
namespace Lorvitor.ApplicationModel
{
    public delegate void PluginLoadedEventHandler(string plugin);
}

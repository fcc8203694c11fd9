/*
 * Takes the plugin array it works with through a single SetPlugins call.
 */
namespace BraneRix.ComponentModel
{
    public interface IExternalDevices
    {
        void SetPlugins( IPlugin[] devicePlugins ); 
    }
}

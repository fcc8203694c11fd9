/*
 * Add-in contract: Register receives the IApplication, and Unregister takes no arguments.
 */
namespace BraneRix.ComponentModel
{
    public interface IAppAddin
    {
        void Register(IApplication application);
        void Unregister();
    }
}

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for object that manages external device plugins.
    /// </summary>
    public interface IExternalDevices
    {
        /// <summary>
        /// Gives list of plugin to instance management.
        /// </summary>
        void SetPlugins(IPlugin[] devicePlugins);
    }
}

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for an object that wants to perform legacy data loading during
    /// application startup.
    /// </summary>
    public interface ILegacyLoader
    {
        /// <summary>
        /// Called by application while loading.
        /// </summary>
        void Load();
    }
}

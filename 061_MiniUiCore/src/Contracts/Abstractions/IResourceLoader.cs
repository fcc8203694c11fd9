namespace MiniUi.Core.Contracts.Abstractions
{
    /// <summary>
    /// Resource loader interface.
    /// </summary>
    public interface IResourceLoader
    {
        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="resourceId">The resource id.</param>
        /// <returns>The string.</returns>
        string GetString(string resourceId);
    }
}

namespace MiniUi.Core.Contracts.Services
{
    /// <summary>
    /// A language service.
    /// </summary>
    public interface ILanguageSettingsService
    {
        /// <summary>
        /// Gets the language code of the application.
        /// </summary>
        /// <returns>
        /// The language code.
        /// </returns>
        string GetLanguageCode();
    }
}

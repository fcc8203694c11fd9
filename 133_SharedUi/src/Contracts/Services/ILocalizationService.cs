/*
 * Contract for a service whose localization setup runs asynchronously.
 */
namespace SharedUi.Contracts.Services;

public interface ILocalizationService
{
    Task InitializeAsync();
}

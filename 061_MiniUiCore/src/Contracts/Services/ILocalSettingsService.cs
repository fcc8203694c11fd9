/*
 * Async contract to read, save, add and check keyed settings of any type, and save all.
 */
namespace MiniUi.Core.Contracts.Services;

public interface ILocalSettingsService
{
    Task<T?> ReadSettingAsync<T>(string key);


    Task SaveSettingAsync<T>(string key, T value);


    Task<bool> ContainsSettingAsync(string key);


    Task AddSettingAsync<T>(string key, T value);


    Task SaveSettingsAsync();
}

using Microsoft.Win32;

using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models;

namespace MiniUi.Core.Services;
/// <inheritdoc cref="ILanguageSettingsService"/>
public class LanguageSettingsService : ILanguageSettingsService
{
    private string? _appName;

    /// <summary>
    /// default constructor
    /// </summary>
    public LanguageSettingsService(AppSettings settings)
    {
        _appName = RegionHelper.GetTitleBasedOnRegion(settings);
    }

    /// <summary>
    /// default language used if it is not set in the registry
    /// </summary>
    private string DefaultLanguageCode => "en";

    /// <summary>
    /// registry subkey to find the live registry in
    /// </summary>
    private string? RegistrySubKey => @"SOFTWARE\Lorvitor Medical\" + _appName;

    /// <inheritdoc cref="ILanguageSettingsService.GetLanguageCode"/>
    public string GetLanguageCode()
    {
        // The current-user setting wins; the machine-wide key is read only when the user value is
        // missing or empty.
        var code = ReadCodeFromKey(Registry.CurrentUser.OpenSubKey(RegistrySubKey));
        if (string.IsNullOrEmpty(code))
            code = ReadCodeFromKey(Registry.LocalMachine.OpenSubKey(RegistrySubKey));

        if (!string.IsNullOrEmpty(code))
            return code;

        return DefaultLanguageCode;
    }

    /// <summary>
    /// reads from the registry for the language
    /// </summary>
    /// <param name="key">the RegistryKey to read from</param>
    /// <returns>the language code</returns>
    private string ReadCodeFromKey(RegistryKey? key) => key?.GetValue("Language", "") as string;
}

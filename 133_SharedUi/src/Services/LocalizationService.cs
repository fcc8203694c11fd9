using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;

using SharedUi.Contracts.Services;

using WinUI3Localizer;

using Windows.Storage;

namespace SharedUi.Services;

// For more info on localization, visit:
// https://github.com/microsoft/WindowsAppSDK-Samples/tree/main/Samples/WinUI3Localizer
// https://learn.microsoft.com/windows/apps/windows-app-sdk/input-and-language/localize-strings
public class LocalizationService : ILocalizationService
{
	private readonly ILanguageSettingsService _languageSettingsService;

	public LocalizationService(ILanguageSettingsService languageSettingsService)
	{
		_languageSettingsService = languageSettingsService;
	}

	public async Task InitializeAsync()
	{
		var languageCode = _languageSettingsService.GetLanguageCode();

		// Set default language to the language code from the language settings so that fallback kicks in when no
		// file for other languages was created yet.
		var stringsPath = Path.Combine(AppContext.BaseDirectory, "Strings");
		// This throws if the Strings folder is absent, so a missing folder fails initialisation
		// before the localizer is built.
		await StorageFolder.GetFolderFromPathAsync(stringsPath);
		var localizer = await new LocalizerBuilder()
			.AddStringResourcesFolderForLanguageDictionaries(stringsPath)
			.SetOptions(o => o.DefaultLanguage = languageCode)
			.Build();
	}
}

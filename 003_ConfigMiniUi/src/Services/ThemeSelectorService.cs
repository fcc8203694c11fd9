/*
 * Keeps the app's light/dark theme in Theme, applies it to the main window's root element, and
 * stores it as text in local settings. InitializeAsync only loads the value.
 * SetRequestedThemeAsync must be called once the window has content to make the theme visible.
 * SetThemeAsync applies a new theme and then saves it.
 */
using System;
using System.Threading.Tasks;
using ConfigMiniUi.Contracts.Services;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;
using Microsoft.UI.Xaml;

namespace ConfigMiniUi.Services;

public class ThemeSelectorService : IThemeSelectorService
{
    private const string SettingsKey = "AppBackgroundRequestedTheme";

    private readonly ILocalSettingsService _localSettingsService;
    public ElementTheme Theme { get; set; }

    private readonly ILogger<ThemeSelectorService> _logger;
    
    public ThemeSelectorService(ILocalSettingsService localSettingsService, ILogger<ThemeSelectorService> logger)
    {
        _localSettingsService = localSettingsService;
        _logger = logger;
        _logger.LogCallerInfo();
    }

    public async Task InitializeAsync()
    {
        _logger.LogCallerInfo();
        // This only restores the saved value; it does not change the window.
        Theme = await LoadThemeFromSettingsAsync();
        await Task.CompletedTask;
    }

    public async Task SetThemeAsync(ElementTheme theme)
    {
        _logger.LogCallerInfo();
        Theme = theme;
        await SetRequestedThemeAsync();
        await SaveThemeInSettingsAsync(Theme);
    }

    public async Task SetRequestedThemeAsync()
    {
        _logger.LogCallerInfo();
        // If the window content is not a FrameworkElement, for example when it has not been set
        // yet, nothing is applied. Theme still keeps the value.
        if (App.MainWindow.Content is FrameworkElement rootElement)
        {
            rootElement.RequestedTheme = Theme;
        }

        await Task.CompletedTask;
    }

    private async Task<ElementTheme> LoadThemeFromSettingsAsync()
    {
        var themeName = await _localSettingsService.ReadSettingAsync<string>(SettingsKey);

        // The name is stored with ToString, so "Dark" parses back to ElementTheme.Dark. A missing
        // or unrecognised value falls back to Default.
        if (Enum.TryParse(themeName, out ElementTheme cacheTheme))
        {
            return cacheTheme;
        }

        return ElementTheme.Default;
    }

    private async Task SaveThemeInSettingsAsync(ElementTheme theme)
    {
        await _localSettingsService.SaveSettingAsync(SettingsKey, theme.ToString());
    }
}

/*
 * Theme contract: exposes the current ElementTheme and asynchronous initialize, set and
 * requested-theme operations.
 */
using Microsoft.UI.Xaml;

namespace ConfigMiniUi.Contracts.Services;

public interface IThemeSelectorService
{
    ElementTheme Theme { get; }

    Task InitializeAsync();

    Task SetThemeAsync(ElementTheme theme);

    Task SetRequestedThemeAsync();
}

/*
 * Checks that a setting saved by one LocalSettingsService instance is read back by a new instance
 * over the same file, as on the program's next start. It also checks that an unknown key reads as
 * null. The file gets a unique name under the local application path and is deleted afterwards.
 */
using System.IO.Abstractions;
using Lorvitor.ComponentModel;
using Microsoft.Extensions.Logging.Abstractions;
using MiniUi.Core.Models;
using MiniUi.Core.Services;
using Xunit;

namespace MiniUiTests;

/// <summary>The mini programs' local settings (061's LocalSettingsService over its FileService).</summary>
public class MiniUiSettingsTests
{
    [Fact]
    public async Task LocalSettings_SavedSettingIsReadByTheNextStart()
    {
        var fileSystem = new FileSystem();
        var appSettings = new AppSettings { LocalSettings = new LocalSettingsOptions { LocalSettingsFile = $"MiniUiTest-{Guid.NewGuid():N}.json" } };
        var file = Path.Combine(ComponentModelUtilities.LocalApplicationPath, appSettings.LocalSettings.LocalSettingsFile);
        try
        {
            await new LocalSettingsService(new FileService(fileSystem), appSettings, NullLogger<LocalSettingsService>.Instance, fileSystem)
                .SaveSettingAsync("Window", new[] { 10, 20 });

            // The second instance stands for the next start, so the value must come from the file,
            // not from memory.
            var next = new LocalSettingsService(new FileService(fileSystem), appSettings, NullLogger<LocalSettingsService>.Instance, fileSystem);
            Assert.Equal(new[] { 10, 20 }, await next.ReadSettingAsync<int[]>("Window"));
            Assert.Null(await next.ReadSettingAsync<int[]>("Missing"));
        }
        finally
        {
            File.Delete(file);
        }
    }
}

/*
 * Keeps application settings as a dictionary of JSON strings, loaded lazily from one file in the
 * local application folder and written back through IFileService. Every public method first calls
 * Initialize, so the file is read at most once per instance; after that, the in-memory dictionary
 * is the source for reads. SaveSettingAsync writes the whole dictionary at once, while
 * AddSettingAsync changes only memory until SaveSettingsAsync is called.
 */
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models;
using Lorvitor.ComponentModel;

namespace MiniUi.Core.Services;

public class LocalSettingsService : ILocalSettingsService
{
    private const string _defaultLocalSettingsFile = "LocalSettings.json";

    private readonly IFileService _fileService;
    private readonly AppSettings _appSettings;
    private readonly ILogger<LocalSettingsService> _logger;
    private readonly IFileSystem _fileSystem;

    private IDictionary<string, object> _settings;

    private bool _isInitialized;

    private static string _applicationDataFolder => ComponentModelUtilities.LocalApplicationPath;

    private readonly string _localsettingsFile;

    public LocalSettingsService(IFileService fileService, AppSettings appSettings, ILogger<LocalSettingsService> logger, IFileSystem fileSystem)
    {
        _fileService = fileService;
        _appSettings = appSettings;
        _logger = logger;
        _fileSystem = fileSystem;

        // The file name comes from AppSettings.LocalSettings when present; otherwise
        // LocalSettings.json is used in the same folder.
        _localsettingsFile = _appSettings.LocalSettings?.LocalSettingsFile ?? _defaultLocalSettingsFile;

        _settings = new Dictionary<string, object>();

        _logger.LogCallerInfo();
    }

    private void Initialize()
    {
        if (!_isInitialized)
        {
            _logger.LogCallerInfo();

            _logger.LogInformation($"Using FileService to initialize settings (path: {_fileSystem.Path.Combine(_applicationDataFolder, _localsettingsFile)})");
            
            // A null read result becomes an empty dictionary, so later lookups and writes never
            // see null.
            _settings = _fileService.Read<IDictionary<string, object>>(
                folderPath: _applicationDataFolder,
                fileName: _localsettingsFile) ?? new Dictionary<string, object>();

            _isInitialized = true;
        }
    }

    public async Task<T> ReadSettingAsync<T>(string key)
    {
        _logger.LogCallerInfo();
        _logger.LogInformation("Reading local setting: {key}", key);

        Initialize();

        if (_settings.TryGetValue(key, out var obj))
        {
            // Stored values are JSON text, so they are cast to string and deserialized into T. An
            // absent key yields default(T), for example null or 0.
            return await Json.ToObjectAsync<T>((string)obj);

        }

        return default;
    }

    public async Task SaveSettingAsync<T>(string key, T value)
    {
        _logger.LogCallerInfo();
        _logger.LogInformation("Saving local setting: {key} = {value}", key, value);

        // Null values are never stored, so saving null leaves any earlier value for the key
        // unchanged.
        if (value == null)
        {
            _logger.LogWarning("Value is null, not saving");

            return;
        }

        Initialize();

        _settings[key] = await Json.StringifyAsync(value);

        // Writes the full dictionary, including entries added earlier through AddSettingAsync.
        _fileService.Save(_applicationDataFolder, _localsettingsFile, _settings);
    }

    public async Task AddSettingAsync<T>(string key, T value)
    {
        _logger.LogCallerInfo();
        _logger.LogInformation("Adding local setting: {key} = {value}", key, value);

        if (value == null)
        {
            _logger.LogWarning("Value is null, not saving");

            return;
        }

        Initialize();

        // Not persisted here; a later SaveSettingAsync or SaveSettingsAsync writes it to the file.
        _settings[key] = await Json.StringifyAsync(value);
    }

    public async Task SaveSettingsAsync()
    {
        _logger.LogCallerInfo();
        _logger.LogInformation("Saving _settings to local settings");

        Initialize();

        _fileService.Save(_applicationDataFolder, _localsettingsFile, _settings);

        await Task.CompletedTask;
    }

    public async Task<bool> ContainsSettingAsync(string key)
    {
        _logger.LogCallerInfo();
        _logger.LogInformation("Checking if local settings contains key: " + key);

        Initialize();

        await Task.CompletedTask;

        return _settings.ContainsKey(key);
    }
}

/*
 * Keeps one process-wide settings container and saves it as indented JSON in the user settings
 * folder. The static constructor fixes the file path and installs an empty container, so the
 * AppSettings, MainWindow and RecordingLibrary accessors return objects even before Load runs.
 * Load replaces the container from disk once. Save writes a temp file, swaps it in, and then
 * deletes the temp and backup files. The accessors read the current container on each call, so a
 * reference taken before Load still points at the old default objects.
 */
using System;
using System.IO;
using log4net;
using Newtonsoft.Json;
using Lorvitor.ApplicationModel.Settings.Containers;

namespace Lorvitor.ApplicationModel.Settings
{
    public static class LocalAppSettings
    {
        public const string LocalAppSettingsFileName = "LocalAppSettings.json";

        private static string _localAppSettingsFileName;
        private static ILog _log;
        private static bool _loaded;

        private static LocalAppSettingsContainer _settingsContainer;

        static LocalAppSettings()
        {
            _log = LogManager.GetLogger(typeof(LocalAppSettings));
            _localAppSettingsFileName = Path.Combine(PathInfo.UserSettingsPath, LocalAppSettingsFileName);
            // initialize with empty settings to avoid null references
            _settingsContainer = new LocalAppSettingsContainer();
        }

        public static AppSettings AppSettings => _settingsContainer.AppSettings;
        public static MainWindow MainWindow => _settingsContainer.MainWindow;
        public static RecordingLibrary RecordingLibrary => _settingsContainer.RecordingLibrary;
        public static bool FileExists => File.Exists(_localAppSettingsFileName);

        public static void Load()
        {
            // Only the first call reads the file. _loaded is set even when the file is absent,
            // empty or unreadable, so later calls never try again.
            if (!_loaded)
            {
                if (FileExists)
                {
                    var json = File.ReadAllText(_localAppSettingsFileName);

                    if (!string.IsNullOrEmpty(json))
                    {
                        try
                        {
                            _settingsContainer = JsonConvert.DeserializeObject<LocalAppSettingsContainer>(json);
                        }
                        catch (Exception)
                        {
                            // do nothing, keep old settings container
                        }
                    }
                }
            }

            _loaded = true;
        }

        public static void Save()
        {
            var backupFile = $"{_localAppSettingsFileName}.old";
            var tempFile = $"{_localAppSettingsFileName}.temp";

            try
            {
                // The settings are written to a side file first, so a failure while serializing or
                // writing leaves the existing settings file untouched.
                File.WriteAllText(tempFile, JsonConvert.SerializeObject(_settingsContainer, Formatting.Indented));

                if (FileExists)
                {
                    // File.Replace swaps the temp file in and moves the previous file to the .old
                    // name, which the finally block then deletes.
                    File.Replace(tempFile, _localAppSettingsFileName, backupFile);
                }
                else
                {
                    File.Copy(tempFile, _localAppSettingsFileName);
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException("Could not save local settings file", e);
            }
            finally
            {
                CleanUpTempFiles(backupFile, tempFile);
            }
        }

        /// <summary>
        /// Only IOException is caught, and it is logged per file, so one locked file does not stop
        /// the others being deleted. Other exception types propagate out of Save's finally block.
        /// </summary>
        private static void CleanUpTempFiles(params string[] fileNames)
        {
            foreach (var fileName in fileNames)
            {
                try
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                catch (IOException ex)
                {
                    _log.Warn("ServerSettingsFileHelper Could not delete temp file: " + fileName, ex);
                }
            }
        }
    }
}

/*
 * Backs up five values from the program's registry key, under both the machine hive and the
 * current-user hive, to text files. It then switches the stored language ID to a default when that
 * ID is one of the listed legacy IDs. Upgrade runs the export first and the language change
 * second, so a failed export leaves the setting unchanged. An error in either step is logged and
 * returned as false rather than thrown.
 */
using Lorvitor.ApplicationModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using log4net;
using Microsoft.Win32;

namespace TordaTor
{
    public class RegistryUpgrader
    {
        /// <summary>
        /// Root folder for backups; the registry exports go into its "registry" subfolder.
        /// </summary>
        private string _backupFolder;

        public RegistryUpgrader(string backupFolder)
        {
            _backupFolder = backupFolder;
        }

        /// <summary>
        /// Upgrades the registry keys. Does nothing if the registry keys doesn't exist
        /// </summary>
        /// <param name="legacyLanguages">List of obsolete language IDs to be replaced by default language value</param>
        /// <param name="defaultLanguage">New default language</param>
        /// <returns>true if upgrade succeeds or not needed</returns>
        /// <returns>true - won't cause any problems (reg settings will be empty)</returns>
        public bool Upgrade(IList<string> legacyLanguages, string defaultLanguage)
        {
            try
            {
                // The export must come first: if it throws, the catch below skips UpdateSettings,
                // so the language changes only after the export has finished without error.
                ExportRegistrySettings();
                UpdateSettings(legacyLanguages, defaultLanguage);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Could not update registry setting during upgrade", ex);
                return false;
            }
        }

        private void UpdateSettings(IList<string> legacyLanguages, string defaultLanguage)
        {
            // The ID is lowercased, but List.Contains compares exactly, so legacy IDs must be
            // supplied in lowercase. For example, a stored "EN-US" becomes "en-us" and matches
            // only an "en-us" entry in the list.
            var languageId = AppUtilities.GetLanguageID().ToLower();
            if (legacyLanguages.Contains(languageId))
            {
                _logger.Info(string.Format("Switching language setting from {0} to {1}", languageId, defaultLanguage));
                AppUtilities.SetLanguageID(defaultLanguage);
            }
        }

        private void ExportRegistrySettings()
        {
            const string defaultSettingsRegistryFilename = "DefaultSettingsRegistry.txt";
            const string userSettingsRegistryFilename = "UserSettingsRegistry.txt";
            var registryFolder = Path.Combine(_backupFolder, "registry");
            // CreateDirectory does nothing if the folder already exists, and WriteAllText replaces
            // the text files on a repeated run.
            Directory.CreateDirectory(registryFolder);
            var defaultSettingsPath = Path.Combine(registryFolder, defaultSettingsRegistryFilename);
            var userSettingsPath = Path.Combine(registryFolder, userSettingsRegistryFilename);
            _logger.Info(string.Format("Backing up registry settings to {0} and {1}", defaultSettingsPath, userSettingsPath));
            ExportKey(Registry.LocalMachine, defaultSettingsPath);
            _logger.Info(string.Format("Global registry settings exported ok to {0}", defaultSettingsPath));
            ExportKey(Registry.CurrentUser, userSettingsPath);
            _logger.Info(string.Format("User registry settings exported ok to {0}", userSettingsPath));
        }

        private void ExportKey(RegistryKey regKey, string savePath)
        {
            var sb = new StringBuilder();
            // The one-argument OpenSubKey opens the key read-only. A hive without the key gives
            // null, and no file is written for that hive.
            var key = regKey.OpenSubKey(PathInfo.RegistrySoftwarePath);
            if (key is null)
            {
                return;
            }
            _logger.Info(string.Format("Found registry key {0}", key));
            WriteValue(sb, "AllUsersLocation", key.GetValue("AllUsersLocation"));
            WriteValue(sb, "UserLocation", key.GetValue("UserLocation"));
            WriteValue(sb, "RecordingLibraryLocation", key.GetValue("RecordingLibraryLocation"));
            WriteValue(sb, "UseAllUsersSettingsOnly", key.GetValue("UseAllUsersSettingsOnly"));
            WriteValue(sb, "UserCanModifyLocations", key.GetValue("UserCanModifyLocations"));
            var content = sb.ToString();
            try
            {
                File.WriteAllText(savePath, content);
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("Could not back up registry key {0} to file {1}: {2}", regKey.Name, savePath, ex.Message));
                // Rethrown so that Upgrade sees the failure and returns false.
                throw;
            }
        }

        /// <summary>
        /// Appends one name=value line and skips values that are absent (null). For example, a
        /// DWORD of 1 under UseAllUsersSettingsOnly is written as "UseAllUsersSettingsOnly=1".
        /// </summary>
        private void WriteValue(StringBuilder builder, string key, object value)
        {
            if (value == null)
            {
                return;
            }
            builder.AppendLine(string.Format("{0}={1}", key, value));
        }

        static readonly ILog _logger = LogManager.GetLogger(typeof(RegistryUpgrader));
    }
}

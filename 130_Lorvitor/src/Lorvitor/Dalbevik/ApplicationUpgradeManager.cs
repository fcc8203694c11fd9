/*
 * Upgrades installed settings databases and report folders from files placed in an Incoming folder
 * under the default all-users settings path. The constructor reads the version of the incoming
 * database and of the installed default-language database, and Upgrade then scans every known
 * language for incoming databases and report folders, registering older installed copies at custom
 * and default locations. When the check reports no upgrade, incoming files are copied over the
 * installed ones and the Incoming folder is deleted. Otherwise a timestamped backup folder is
 * created and an UpgradeDialog drives ExecuteUpgradeJobs, which runs the registered jobs in order
 * and then the non-English default-settings, registry and recording-database steps, stopping at
 * the first failure.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUI;
using Lorvitor.Upgrader;
using Lorvitor.Upgrader.UI;
using TordaTor;
using BraneRix.Data.Sqlite;
using BraneRix.UI.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// A class to manage upgrading this version of the application from a previous version
/// based on new database files and new language packs in Incoming directory. 
/// </summary>
namespace Lorvitor.Dalbevik
{
    /// <summary>
    /// The ApplicationUpgradeManager class handles installation of upgrades to Dalbevik
    /// </summary>
    /// <remarks>
    /// This class upgrades the Dalbevik application by comparing incoming database
    /// versions against existing databases and reports in the Incoming folder (based at PathInfo.DefaultAllUserSettingsPath).
    /// When performing an upgrade, the ApplicationUpgradeManager delegates to the 
    /// Lorvitor.Upgrader.UpgradeDialog class one or more UpgradeJob tasks to be run to
    /// install the upgrade files.  This will re-populate the following directories if they exists (and backup existing files):
    /// - PathInfo.UserSettingsPath
    /// - PathInfo.AllUsersSettingsPath
    /// - PathInfo.DefaultUserSettingsPath
    /// - PathInfo.DefaultAllUserSettingsPath
    /// </remarks>
    public class ApplicationUpgradeManager
    {
        /// <summary>
        /// Language codes scanned in this order for incoming databases and report folders; the
        /// default language is listed first and is skipped by the non-English default-settings
        /// step.
        /// </summary>
        readonly List<String> _languages;
        /// <summary>
        /// Created empty by the constructor and passed to RegistryUpgrader together with the
        /// default language.
        /// </summary>
        readonly List<String> _legacyLanguages;

        /// <summary>
        /// Folder under the default all-users settings path that holds incoming databases and
        /// report folders.
        /// </summary>
        private const string _incomingSubfolder = "Incoming";
        /// <summary>
        /// Used both for the incoming database subfolder and for the database branch of the backup
        /// tree.
        /// </summary>
        private const string _dbSubfolder = "DB";

        /// <summary>
        /// Version of the first .ndb file found in the incoming DB folder, or the fallback version
        /// when there is none; installed databases at or below it count as old.
        /// </summary>
        private Version _newVersion;
        /// <summary>
        /// Version of the installed default-language database under AllUsersSettingsPath, which may
        /// be a custom location; it decides whether the recording database is removed.
        /// </summary>
        private Version _oldVersion;
        private const string _defaultLanguage = "en";
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ApplicationUpgradeManager));
        /// <summary>
        /// Returned whenever a database file cannot be found, so a missing file reads as the lowest
        /// possible version.
        /// </summary>
        private readonly Version _fallbackVersion = new Version(0, 0, 0, 0);
        /// <summary>
        /// Recording databases from versions older than this are removed during upgrade
        /// </summary>
        private readonly Version _recordingDbBreakVersion = new Version(7, 0, 0);
        /// <summary>
        /// When true, the dialog runs SilentUpgrade instead of ShowDialog, and every upgrader gets
        /// a null message callback.
        /// </summary>
        private bool _upgradeSilently;
        /// <summary>
        /// Root of every backup written during this run; all jobs create their own subfolders
        /// beneath it.
        /// </summary>
        private readonly string _backupPath;

        /// <summary>
        /// Constructs an instance of the ApplicationUpgradeManager
        /// </summary>
        /// 
        /// <param name="upgradeSilently">If true, the upgrade manager will display a window without
        /// waiting for user response before continuing. This window will also not provide user interaction capability</param>
        /// 
        ///
        public ApplicationUpgradeManager(bool upgradeSilently)
        {
            // The folder name has second resolution in the format
            // day-month-year-hour-minute-second, so two managers created within the same second
            // share one backup folder.
            _backupPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"DalbevikUpgrade", DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));
            _languages = new List<String> { _defaultLanguage, "de", "fr", "es", "it", "ja", "sv", "zh", "pl", "pt", "cs", "da", "fi", "nl", "no" };
            _upgradeSilently = upgradeSilently;

            // Must be read before any IsOldVersion call, because every installed database is
            // compared against this value.
            _newVersion = ReadIncomingDatabaseVersion();

            // Uses AllUsersSettingsPath rather than the default path, so a custom global location
            // is the one whose version is recorded.
            var dbPath = Path.Combine(Environment.ExpandEnvironmentVariables(PathInfo.AllUsersSettingsPath), DefaultLanguageDbName);
            _oldVersion = ReadDatabaseVersion(dbPath);


            // Both the resource strings and the thread's formatting culture are set to the UI
            // culture, so dialog text and number or date formatting follow the same language.
            var culture = Thread.CurrentThread.CurrentUICulture;
            Resources.Strings.Culture = Thread.CurrentThread.CurrentCulture = culture;
            _logger.Info("CurrentUICulture detected: " + culture.Name);
            _logger.Info(string.Format("Incoming version detected: {0}", _newVersion));

            _legacyLanguages = new List<string>();
        }

        #region Run
        /// <summary>
        /// Runs any upgrade operations. Returns true if operation can continue, otherwise false, indicating
        /// the application should close.
        /// </summary>
        /// <returns>True if operation can continue, otherwise false, indicating
        /// the application should close.</returns>
        public bool Upgrade()
        {
            // Returns false only when reinstalling incoming files fails or the dialog ends in
            // neither OK nor Ignore; a failure to create the backup folder is thrown instead.
            var check = CheckForUpgrades();
            // No upgrade needed: incoming files overwrite installed copies and the Incoming folder
            // is then removed.
            if (!check.UpgradeRequired)
            {
                _logger.Info("Upgrades not required - installing files to final locations");
                try
                {
                    // A throw here happens only while the incoming DB folder exists, and it makes
                    // Upgrade report that the application should close.
                    InstallIncomingFiles(true);
                }
                catch (Exception)
                {
                    return false;
                }
                // CleanUp copies only files still missing at the install location, then deletes
                // the whole Incoming folder; its own errors are logged, not thrown.
                CleanUp();
                return true;
            }

            _logger.Info(string.Format("Upgrades required from version {0} to {1} - starting process", _oldVersion, _newVersion));
            return RunUpgrade(check);
        }

        /// <summary>
        /// Creates the backup root before the dialog starts, because every job writes its backups
        /// beneath it; a failure is logged and rethrown to the caller of Upgrade.
        /// </summary>
        private bool RunUpgrade(UpgradeInfo info)
        {
            _logger.Info("Creating backup path at " + _backupPath);
            try
            {
                Directory.CreateDirectory(_backupPath);
                _logger.Info("Backup path created OK");
            }
            catch (Exception exception)
            {
                _logger.Error("Could not create backup folder", exception);
                throw;
            }

            // The dialog receives ExecuteUpgradeJobs as the callback that performs the work, plus
            // the backup path.
            var frm = new UpgradeDialog(info, ExecuteUpgradeJobs, _backupPath);
            _logger.Info("Upgrade dialog created");

            _logger.Info($"Upgrading silently: {_upgradeSilently}");
            // Silent mode runs the jobs without waiting for the user; both branches yield a
            // DialogResult that is mapped below.
            var result = _upgradeSilently ? frm.SilentUpgrade() : frm.ShowDialog();
            if (result == DialogResult.OK)
            {
                return true;
            }
            else if (result == DialogResult.Ignore)
            {
                // Leaves things exactly as before - reinstalls sansn incoming database files
                try
                {
                    // Skipping the upgrade copies incoming files over the installed ones with
                    // overwrite, the same as the no-upgrade path but without removing the Incoming
                    // folder.
                    InstallIncomingFiles(true);
                }
                catch (Exception exception)
                {
                    _logger.Error("Error encountered while rolling back after user skipped upgrade", exception);
                    return false;
                }
                return true;
            }
            else
            {
                // Any other result, such as a cancel, tells the caller the application should
                // close.
                return false;
            }            
        }

        /// <summary>
        /// Warns the user about a missing language pack when the application language is not the
        /// default language and the incoming folder holds exactly one database.
        /// </summary>
        internal void WarnAboutLanguagePack()
        {
            //check if incoming has a language pack
            var hasIncomingLanguagePack = Directory.Exists(IncomingDatabasePath) && Directory.GetFiles(IncomingDatabasePath, $"*.ndb").Count() == 1;

            //if not default language and no language pack, warn user.
            if (!AppUtilities.GetLanguageID().Equals(_defaultLanguage, StringComparison.OrdinalIgnoreCase) & hasIncomingLanguagePack)
            {
                // The non-short-circuit & evaluates both conditions; the message shows only when
                // the application language is not the default and the incoming DB folder holds
                // exactly one .ndb file.
                MessageBox.Show(string.Format(Upgrader.Resources.Strings.InstallLanguagePack, _newVersion), Lorvitor.ComponentModel.Constants.Application.BareApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Runs the jobs in list order, each result replacing the previous one, and breaks at the
        /// first failure. The follow-up steps run one after another only while every earlier step
        /// succeeded. A job matching none of the three kinds leaves the previous result unchanged.
        /// Exceptions are logged and rethrown to the dialog.
        /// </summary>
        private bool ExecuteUpgradeJobs(IList<UpgradeJobExecInfo> info, Action<string> setMessage)
        {
            bool result = true;
            _logger.Info(string.Format("Executing {0} upgrade jobs", info.Count));

            try
            {
                foreach (var jobexec in info)
                {
                    if (jobexec.IsGlobalDatabase)
                    {
                        _logger.Info("Executing global db upgrade job at " + jobexec.DataBaseToUpgrade);
                        // Backups are split by kind and location, for example
                        // _backupPath\DB\global\remote for a custom global database.
                        var backupPath = Path.Combine(_backupPath, _dbSubfolder, "global", jobexec.IsRemote ? "remote" : "local");
                        var setProgress = jobexec.SetProgress;
                        // Global upgrades are given the incoming database as their source, whereas
                        // user upgrades below get the new version number instead.
                        result = new DatabaseUpgrader(setProgress, _upgradeSilently ? null : setMessage).UpgradeGlobal(jobexec.DataBaseToUpgrade, jobexec.IncomingDataBase, backupPath);
                    }
                    else if (jobexec.IsUserDatabase)
                    {
                        _logger.Info("Executing user db upgrade job at " + jobexec.DataBaseToUpgrade);
                        var backupPath = Path.Combine(_backupPath, _dbSubfolder, "user", jobexec.IsRemote ? "remote" : "local");
                        var setProgress = jobexec.SetProgress;
                        result = new DatabaseUpgrader(setProgress, _upgradeSilently ? null : setMessage).UpgradeUser(jobexec.DataBaseToUpgrade, backupPath, _newVersion);
                    }
                    else if (jobexec.IsReportJob)
                    {
                        _logger.Info("Executing report upgrade at " + jobexec.ReportFolder);
                        // Report backups are keyed by the report folder name, so different
                        // languages do not overwrite each other.
                        var backupPath = GetReportBackupPath(_backupPath, jobexec);
                        var setProgress = jobexec.SetProgress;
                        result = new ReportsUpgrader(setProgress, _upgradeSilently ? null : setMessage).Upgrade(jobexec.ReportFolder, jobexec.IncomingReportFolder, backupPath);
                    }

                    _logger.Info(string.Format("Success:{0}", result));
                    // Stops at the first failed job; later jobs in the list are not attempted.
                    if (!result) break;
                }

                if (result)
                {
                    // Runs after all jobs, so it sees the databases as the jobs left them.
                    result = UpgradeNonEnglishDatabasesDefaultSettingsIfNeeded(setMessage);
                }

                if (result)
                {
                    _logger.Info("All jobs completed OK. Upgrading registry");
                    // Reached only when every job and the default-settings step succeeded.
                    result = UpgradeRegistry();
                }

                if (result)
                {
                    _logger.Info("Registry updated OK. Cleaning up recording db");
                    // Runs last; it returns true whenever it completes, including when nothing
                    // needs removing.
                    result = UpgradeRecordingDb();
                }

                return result;
            }
            catch (Exception exception)
            {
                _logger.Error("Error while running upgrade", exception);
                throw;
            }
        }

        /// <summary>
        /// Takes the last segment of the report folder, so a job on C:\Data\Reports-de with
        /// IsRemote false backs up to backupRoot\reports\Reports-de\local.
        /// </summary>
        public static string GetReportBackupPath(string backupRoot, UpgradeJobExecInfo jobexec)
        {
            var reportFolderName = jobexec.ReportFolder.Split(Path.DirectorySeparatorChar).Last();
            return Path.Combine(backupRoot, "reports", reportFolderName, jobexec.IsRemote ? "remote" : "local");
        }

        #endregion

        #region Upgrade Check Work
        /// <summary>
        /// Examines incoming files to determine if any upgrades are required
        /// </summary>
        /// <returns></returns>
        private UpgradeInfo CheckForUpgrades()
        {
            // For each language, an incoming database leads to four location checks: custom user,
            // default user, custom global and default global. Incoming report folders are checked
            // separately, even when no incoming database exists for that language.
            UpgradeInfo info = new UpgradeInfo();

            _logger.Info("Checking for upgrades");

            foreach (var language in _languages)
            {
                var dbName = DbName(language);
                // A single-element Path.Combine returns that path unchanged.
                var incomingDb = Path.Combine(new[] { Path.Combine(IncomingDatabasePath, dbName) });
                if (File.Exists(incomingDb))
                {
                    _logger.Info("Found " + incomingDb);
                    var userDbHandled = false;
                    var globalDbHandled = false;
                    var customPath = Path.Combine(Environment.ExpandEnvironmentVariables(PathInfo.UserSettingsPath), dbName);

                    _logger.Info("Checking for user settings db at custom location: " + customPath);
                    // The custom location is considered only when it differs from the default one,
                    // ignoring case, so the same file is never registered twice.
                    if (!Environment.ExpandEnvironmentVariables(PathInfo.UserSettingsPath).Equals(Environment.ExpandEnvironmentVariables(PathInfo.DefaultUserSettingsPath), StringComparison.OrdinalIgnoreCase) &&
                        File.Exists(customPath) &&
                        IsOldVersion(customPath))
                    {
                        // User entries carry no incoming database; the fourth argument is true for
                        // the custom entry.
                        info.RemoteUserDatabases.Add(new DatabaseUpgradeInfo(language, customPath, true, true, null));
                        userDbHandled = true;
                        _logger.Info("Upgrade registered for " + customPath);
                    }

                    customPath = Path.Combine(Environment.ExpandEnvironmentVariables(PathInfo.DefaultUserSettingsPath), dbName);
                    _logger.Info("Checking for user settings db at usual location: " + customPath);
                    if (File.Exists(customPath) && IsOldVersion(customPath))
                    {
                        // The fourth argument is false here when a custom-location entry was
                        // already registered for the same language.
                        info.LocalUserDatabases.Add(new DatabaseUpgradeInfo(language, customPath, false, !userDbHandled, null));
                        _logger.Info("Upgrade registered for " + customPath);
                    }

                    customPath = Path.Combine(Environment.ExpandEnvironmentVariables(PathInfo.AllUsersSettingsPath), dbName);
                    _logger.Info("Checking for global settings db at custom location: " + customPath);
                    if (!Environment.ExpandEnvironmentVariables(PathInfo.AllUsersSettingsPath).Equals(Environment.ExpandEnvironmentVariables(PathInfo.DefaultAllUserSettingsPath), StringComparison.OrdinalIgnoreCase) &&
                        File.Exists(customPath) &&
                        IsOldVersion(customPath))
                    {
                        // Global entries carry the incoming database path because the global
                        // upgrade copies from it.
                        info.RemoteGlobalDatabases.Add(new DatabaseUpgradeInfo(language, customPath, true, true, incomingDb));
                        globalDbHandled = true;
                        _logger.Info("Upgrade registered for " + customPath);
                    }

                    customPath = Path.Combine(Environment.ExpandEnvironmentVariables(PathInfo.DefaultAllUserSettingsPath), dbName);
                    _logger.Info("Checking for global settings db at usual location: " + customPath);
                    if (File.Exists(customPath) && IsOldVersion(customPath))
                    {
                        // As with user databases, the default-location entry gets false as its
                        // fourth argument when a custom global entry exists.
                        info.LocalGlobalDatabases.Add(new DatabaseUpgradeInfo(language, customPath, false, !globalDbHandled, incomingDb));
                        _logger.Info("Upgrade registered for " + customPath);
                    }
                }

                // Report folders are named Reports- followed by the language code, both in
                // Incoming and at the install locations.
                var incomingReportPath = Path.Combine(IncomingPath, "Reports-" + language);
                if(ThereAreReportsIn(incomingReportPath))
                {
                    _logger.Info("Found " + incomingReportPath);
                    var defaultReportPath = Path.Combine(Environment.ExpandEnvironmentVariables(PathInfo.DefaultAllUserSettingsPath), "Reports-" + language);
                    var reportPath = Path.Combine(Environment.ExpandEnvironmentVariables(PathInfo.AllUsersSettingsPath), "Reports-" + language);

                    // A report folder is registered only when the installed folder already holds
                    // report documents; empty or missing folders get nothing.
                    if (ThereAreReportsIn(defaultReportPath))
                    {
                        info.LocalReportFolders.Add(new ReportUpgradeInfo(defaultReportPath, incomingReportPath, false));
                        _logger.Info("Upgrade registered " + incomingReportPath + " => " + defaultReportPath);
                    }

                    // This comparison is case-sensitive, unlike the database path comparisons
                    // above.
                    if(!reportPath.Equals(defaultReportPath) && ThereAreReportsIn(reportPath))
                    {
                        info.RemoteReportFolders.Add(new ReportUpgradeInfo(reportPath, incomingReportPath, true));
                        _logger.Info("Upgrade registered " + incomingReportPath + " => " + reportPath);
                    }              
                }
           }

            return info;
        }

        /// <summary>
        /// The pattern with ? matches files such as .doc and .docx in any subfolder; a missing
        /// folder counts as having no reports.
        /// </summary>
        private bool ThereAreReportsIn(string path)
        {
            return (Directory.Exists(path) &&
                    Directory.GetFiles(path, "*.doc?", SearchOption.AllDirectories).Any());
        }

        private bool IsOldVersion(string path)
        {
            var version = ReadDatabaseVersion(path);
            return new Version(version.Major, version.Minor, version.Build) <= _newVersion;
        }
        #endregion

        /// <summary>
        /// An existing folder with no .ndb yields null, which ReadDatabaseVersion turns into the
        /// fallback; with several files, whichever GetFiles returns first decides the version.
        /// </summary>
        private Version ReadIncomingDatabaseVersion()
        {
            // give up if there is no data there to upgrade to
            if (!Directory.Exists(IncomingDatabasePath))
            {
                return _fallbackVersion;
            }

            var dbName = Directory.GetFiles(IncomingDatabasePath, "*.ndb").FirstOrDefault();

            return ReadDatabaseVersion(dbName);
        }

        /// <summary>
        /// Always under the default all-users settings path, never the custom one.
        /// </summary>
        private string IncomingPath
        {
            get
            {
                return Path.Combine(Environment.ExpandEnvironmentVariables(PathInfo.DefaultAllUserSettingsPath),
                    _incomingSubfolder);
            }
        }
        private string IncomingDatabasePath
        {
            get
            {
                return Path.Combine(IncomingPath,
                    _dbSubfolder);
            }
        }

        /// <summary>
        /// Produces names such as BareApplicationName.de.ndb.
        /// </summary>
        private string DbName(string language)
        {
            return Lorvitor.ComponentModel.Constants.Application.BareApplicationName + "." + language + ".ndb";
        }

        private string DefaultLanguageDbName
        {
            get
            {
                return DbName(_defaultLanguage);
            }
        }

        /// <summary>
        /// Opens the file as an SQLite data store only long enough to read its version; the using
        /// block disposes it.
        /// </summary>
        private Version ReadDatabaseVersion(string dbName)
        {
            // give up if there is no incoming database - maybe our install is corrupt or incomplete
            if (string.IsNullOrEmpty(dbName) || !File.Exists(dbName))
            {
                return _fallbackVersion;
            }

            using (var data = BraneRix.Data.Sqlite.DefaultData.Create(dbName))
            {
                return data.Version();
            }
        }

        /// <summary>
        /// Backups made by the registry upgrader go under the same run-specific backup root.
        /// </summary>
        public bool UpgradeRegistry()
        {
            return new RegistryUpgrader(_backupPath).Upgrade(_legacyLanguages, _defaultLanguage);
        }

        /// <summary>
        /// Only the default user settings location is checked. When the installed version is below
        /// 7.0.0 the recording database is backed up and then deleted, and the original is removed
        /// only after the copy succeeded.
        /// </summary>
        private bool UpgradeRecordingDb()
        {
            var originalRecordingDbPath = Path.Combine(Environment.ExpandEnvironmentVariables(PathInfo.DefaultUserSettingsPath), "RecordingDB.ndb");
            if (!File.Exists(originalRecordingDbPath))
            {
                _logger.Info("No recording db found");
                return true;
            }

            if (_oldVersion.CompareTo(_recordingDbBreakVersion) >= 0)
            {
                _logger.Info($"Recording db upgrade not needed for version {_oldVersion}");
                return true;
            }

            var recDbBackupPath = Path.Combine(_backupPath, _dbSubfolder, "user", "recording");
            var recDbBakFile = Path.Combine(recDbBackupPath, "RecordingDB.ndb");
            _logger.Info($"Backing up recording db from {originalRecordingDbPath} to {recDbBakFile}");

            // IO errors from these steps propagate out of ExecuteUpgradeJobs, where they are
            // logged and rethrown.
            Directory.CreateDirectory(recDbBackupPath);
            File.Copy(originalRecordingDbPath, recDbBakFile, overwrite: true);

            _logger.Info("Recording db backed up OK. Removing original");
            File.Delete(originalRecordingDbPath);
            _logger.Info("Recording db removed OK");

            return true;
        }

        /// <summary>
        /// Checks if there are non-english databases we can attempt updating default settings for.
        /// We are only updating default settings, as those have stayed largely backwards compatible, the data and settings may have broken columns.
        /// This only runs if the incoming folder has only a single english database in it.
        /// </summary>
        /// <param name="setMessage"></param>
        /// <returns></returns>
        private bool UpgradeNonEnglishDatabasesDefaultSettingsIfNeeded(Action<string> setMessage)
        {
            // Runs only when the incoming folder holds the English database alone and at least one
            // older non-English database is installed.
            var nonEnglishDatabasePaths = GetNonEnglishDatabasePathsInPossibleLocations();
            if (!ShouldUpgradeNonEnglishDatabasesDefaultSettings(nonEnglishDatabasePaths))
            {
                _logger.Info("Default language upgrade task not needed for non-English databases");
                return true;
            }
            _logger.Info($"Running default settings upgrade task for {nonEnglishDatabasePaths.Count} non-English databases");

            foreach (var dbPath in nonEnglishDatabasePaths)
            {
                _logger.Info($"Executing language upgrade tasks for {dbPath}");
                // All languages share one backup folder; their file names differ by language code,
                // so the backups do not collide.
                var backupPath = Path.Combine(_backupPath, _dbSubfolder, "global", "default-settings-only");
                // No progress callback is passed, so only messages are reported for these
                // databases; the first failure stops the loop.
                var ok = new DatabaseUpgrader(null, _upgradeSilently ? null : setMessage).UpgradeLanguage(dbPath, backupPath);
                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }

        private bool ShouldUpgradeNonEnglishDatabasesDefaultSettings(IList<string> nonEnglishDatabasePaths)
        {
            return ShouldUpgradeNonEnglishDatabasesDefaultSettings(IncomingDatabasePath, DbName(_defaultLanguage), nonEnglishDatabasePaths);
        }

        /// <summary>
        /// Takes every input as a parameter, so it depends on no instance state.
        /// </summary>
        internal static bool ShouldUpgradeNonEnglishDatabasesDefaultSettings(string incomingDatabasePath, string englishDatabaseName, IList<string> nonEnglishDatabasePaths)
        {
            if (!HasOnlyEnglishIncoming(incomingDatabasePath, englishDatabaseName))
            {
                //upgrader managed language pack upgrade or no language pack, no point in updating default settings
                return false;
            }

            //non-English databases exist in any of the locations being checked
            return nonEnglishDatabasePaths.Any();
        }

        /// <summary>
        /// True only when the folder exists and holds exactly one .ndb file whose name matches the
        /// English database name, ignoring case.
        /// </summary>
        internal static bool HasOnlyEnglishIncoming(string incomingDatabasePath, string englishDatabaseName)
        {
            if (!Directory.Exists(incomingDatabasePath))
            {
                return false;
            }
            var incomingFiles = Directory.GetFiles(incomingDatabasePath, $"*.ndb");
            if (incomingFiles.Length != 1)
            {
                return false;
            }
            return string.Equals(Path.GetFileName(incomingFiles[0]), englishDatabaseName, StringComparison.OrdinalIgnoreCase);
        }

        private IList<string> GetNonEnglishDatabasePathsInPossibleLocations()
        {
            // Only the default all-users location is listed; Distinct removes duplicates ignoring
            // case.
            var possibleLocations = new[] {
                Environment.ExpandEnvironmentVariables(PathInfo.DefaultAllUserSettingsPath),
            }.Distinct(StringComparer.OrdinalIgnoreCase);

            return GetNonEnglishDatabasePathsInPossibleLocations(_languages, _defaultLanguage, possibleLocations, DbName, IsOldVersion);
        }

        /// <summary>
        /// Skips the default language and collects every existing old database for each remaining
        /// language. The case-insensitive set keeps a path from appearing twice when two locations
        /// resolve to the same file.
        /// </summary>
        internal static IList<string> GetNonEnglishDatabasePathsInPossibleLocations(
            IEnumerable<string> languages, 
            string defaultLanguage, 
            IEnumerable<string> possibleLocations,
            Func<string, string> dbNameFactory,
            Func<string, bool> isOldVersion)
        {
            var dbPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var lang in languages)
            {
                if (lang.Equals(defaultLanguage, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var dbName = dbNameFactory(lang);

                foreach (var possibleLocation in possibleLocations)
                {
                    var dbPath = Path.Combine(possibleLocation, dbName);
                    if (File.Exists(dbPath) && isOldVersion(dbPath))
                    {
                        dbPaths.Add(dbPath);
                    }
                }
            }

            return dbPaths.ToList();
        }

        /// <summary>
        /// Moves remaining incoming files to their install locations and deletes the Incomming Folder
        /// from the root of the common application settings directory
        /// </summary>
        public void CleanUp()
        {
            // Any failure is logged and swallowed, so the caller always continues.
            try
            {
                if (Directory.Exists(IncomingPath))
                {
                    // Copies only files missing at the destination, so databases the upgrade
                    // already replaced are not overwritten before the Incoming folder is deleted.
                    InstallIncomingFiles(false);
                    RemoveIncomingFiles();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Unable to clean up application upgrade files, some files may remain", exception);
            }
        }

        /// <summary>
        /// Copies the whole default all-users settings folder into the Global folder under the
        /// backup root.
        /// </summary>
        private void BackupFiles()
        {
            var globalDb = new DirectoryInfo(InstallPath);
            var globalDbBak = new DirectoryInfo(GlobalBackupPath);

            _logger.Info("Backing up files from " + globalDb.FullName + " to " + globalDbBak.FullName);
            UpgradeUtilities.CopyFilesRecursively(globalDb, globalDbBak, true);
        }

        private string GlobalBackupPath
        {
            get
            {
                return Path.Combine(_backupPath, "Global");
            }
        }

        private string InstallPath
        {
            get
            {
                return Environment.ExpandEnvironmentVariables(PathInfo.DefaultAllUserSettingsPath);
            }
        }

        /// <summary>
        /// With freshInstall true, incoming databases and report folders overwrite installed
        /// copies; with false, only databases missing at the destination and report folders with no
        /// documents are filled in.
        /// </summary>
        public void InstallIncomingFiles(bool freshInstall)
        {
            if (freshInstall)
            {
                _logger.Info("Rolling installation back to fresh install state");
            } else
            {
                _logger.Info("Moving any remaining files from incoming to install location");
            }
            try
            {
                
                // A single-element Path.Combine simply yields the expanded default all-users path.
                var lastPath = Path.Combine(new[] { Environment.ExpandEnvironmentVariables(PathInfo.DefaultAllUserSettingsPath) });

                // This enumeration throws if the incoming DB folder is missing. The catch below
                // logs the error and skips the report folders as well; any other failure is
                // passed on to the caller.
                foreach (var path in Directory.EnumerateFiles(IncomingDatabasePath, "*.ndb"))
                {
                    var pi = new FileInfo(path);
                    var destPath = Path.Combine(lastPath, pi.Name);
                    _logger.Info("Moving " + path + " to " + destPath);
                    // When not a fresh install, copies only if the destination is missing, so the
                    // copy without overwrite cannot fail on an existing file.
                    if (freshInstall || !File.Exists(destPath))
                    {
                        File.Copy(path, destPath, freshInstall);
                    }
                }

                // Matches language report folders such as Reports-de directly under Incoming.
                foreach (var path in Directory.GetDirectories(IncomingPath, "Reports-??"))
                {
                    var incoming = new DirectoryInfo(path);
                    var dest = Path.Combine(lastPath, incoming.Name);
                    // A destination that already has report documents is left alone unless this is
                    // a fresh install.
                    if(freshInstall || !ThereAreReportsIn(dest))
                    {
                        var dir = new DirectoryInfo(dest);
                        _logger.Info("Moving report folder " + incoming.Name);
                        UpgradeUtilities.CopyFilesRecursively(incoming, dir, true);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error(freshInstall ? "Error encountered during attempt to revert to fresh install state. Application may be unstable." : "Error encountered while attempting to move final files to install locations.", exception);
                if (Directory.Exists(IncomingDatabasePath))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes the Incoming folder recursively, including its DB and report subfolders; errors
        /// propagate to CleanUp.
        /// </summary>
        private void RemoveIncomingFiles()
        {
            var lastPath = Path.Combine(Environment.ExpandEnvironmentVariables(PathInfo.DefaultAllUserSettingsPath), _incomingSubfolder);
            _logger.Info("Cleaning up upgrade folder " + lastPath);
            Directory.Delete(lastPath, true);
        }
    }
}

using System;
using System.IO;
using System.Reflection;
using System.Threading;
using log4net;
using Microsoft.Win32;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Provides application default paths.
    /// The application, plugin, EULA, data, temp, workflow, license and program-data paths are taken from environment variables or defaults.
    /// The settings paths are looked-up from environment variables, then the registry (per user or all-users), then the defaults.
    /// </summary>
    public static partial class PathInfo
    {
        #region Private Member Variables

        private static readonly ILog log = LogManager.GetLogger("BraneRix.PathInfo");

        #endregion Private Member Variables

        #region Constructors

        /// <summary>
        /// Static-constructor
        /// </summary>
        static PathInfo()
        {
            // Defaults must be set first, because the registry policy lookup needs
            // RegistrySoftwarePath and every later lookup falls back to these defaults.
            InitializeDefaultPaths();

            // The policies must be read before the settings paths, because UseAllUsersSettingsOnly
            // decides whether GetPath reads the LocalMachine or the CurrentUser hive.
            ObtainRegisteryUsePolicies();

            // Settings paths are resolved before the local paths, though neither step reads the
            // other's results.
            InitalizeSettingsPaths();

            InitializeLocalPaths();
        }

        #endregion Constructors

        #region Public Properties

        #region Registry Policies

        public const String RegKey_UseAllUsersSettingsOnly = "UseAllUsersSettingsOnly";

        public const String RegKey_UserCanModifyLocations = "UserCanModifyLocations";

        public const String RegKey_AllUsersLocation = "AllUsersLocation";

        public const String RegKey_UserLocation = "UserLocation";

        public const String RegKey_RecordingLibraryLocation = "RecordingLibraryLocation";

        public const String RegKey_VideoProfilesLocation = "VideoProfilesLocation";

        public const String RegKey_ExternalHelpLocation = "ExternalHelpLocation";

        public const String RegKey_DevicesLocation = "DevicesLocation";

        public const String RegKey_Test = "WriteAccessTest";

        /// <summary>
        /// Indicates that only the all-users path is to be used by the application.
        /// </summary>
        public static Boolean UseAllUsersSettingsOnly { get; private set; }

        /// <summary>
        /// Indicates that the user has permission to modify the paths used by the application.
        /// </summary>
        public static Boolean UserCanModifyLocations { get; private set; }

        #endregion Registry Policies

        #region Active Paths

        /// <summary>
        /// Gets the absolute representative path of the application.
        /// </summary>
        public static String ApplicationPath { get; private set; }

        /// <summary>
        /// Gets the path used for obtaining "plugins" components and modules.
        /// </summary>
        public static String PluginsPath { get; private set; }

        /// <summary>
        /// Gets the path used for obtaining the end-user license agreement file(s).
        /// </summary>
        public static String EULAPath { get; private set; }

        /// <summary>
        /// Gets the current data-path being used.
        /// </summary>
        public static String DataPath { get; private set; }

        /// <summary>
        /// Gets the path to where the license file resides.
        /// </summary>
        public static String LicensePath { get; private set; }

        /// <summary>
        /// Gets the path where program support-file data is located.
        /// </summary>
        public static String ProgramDataPath { get; private set; }

        /// <summary>
        /// Gets the "sandboxed" ".Temp" used for temporary storage, and other functions.
        /// </summary>
        public static String TempPath { get; private set; }

        /// <summary>
        /// Gets the current-workflow path being used.
        /// </summary>
        public static String WorkflowPath { get; private set; }

        /// <summary>
        /// Gets the current video-profile path being used.
        /// </summary>
        public static String VideoProfilePath { get; private set; }

        /// <summary>
        /// Gets the current external-help path being used.
        /// </summary>
        public static String ExternalHelpPath { get; private set; }

        /// <summary>
        /// Gets the current devices-profile path being used.
        /// </summary>
        public static String DevicesPath { get; private set; }

        /// <summary>
        /// Gets the current recording path.
        /// </summary>
        public static String RecordingPath { get; set; }

        /// <summary>
        /// Gets the current-user's reports path.
        /// </summary>
        public static String UserReportsPath { get; set; }

        /// <summary>
        /// Gets the default mode for reports.
        /// </summary>
        public static String AllUsersReportsPath { get; set; }

        /// <summary>
        /// Gets the current-user's snippets path.
        /// </summary>
        public static String UserReportsSnippetsPath { get; set; }

        /// <summary>
        /// Gets the default mode for snippets.
        /// </summary>
        public static String AllUsersReportsSnippetPath { get; set; }

        /// <summary>
        /// Gets/sets the all-users settings-path being used.
        /// This path is used for administrative tasks.
        /// </summary>
        public static String AllUsersSettingsPath { get; private set; }

        /// <summary>
        /// Gets/sets the current-user's settings-path being used.
        /// </summary>
        public static String UserSettingsPath { get; private set; }

        /// <summary>
        /// Gets/sets the current recording library path being used.
        /// </summary>
        public static String RecordingLibraryPath { get; private set; }

        #endregion Active Paths

        #region Registry Key Paths

        public static String RegistrySoftwarePath { get; private set; }

        #endregion Registry Key Paths

        #region Default Paths

        /// <summary>
        /// Gets the default data base path.
        /// </summary>
        public static String DefaultProgramDataPath { get; private set; }

        /// <summary>
        /// Gets the default all-users settings path.
        /// </summary>
        public static String DefaultAllUserSettingsPath { get; private set; }

        /// <summary>
        /// Gets the default user-settings path.
        /// </summary>
        public static String DefaultUserSettingsPath { get; private set; }

        /// <summary>
        /// Gets the default ".Temp" path.
        /// </summary>
        public static String DefaultTempPath { get; private set; }

        /// <summary>
        /// Gets the default "plug-ins" path.
        /// </summary>
        public static String DefaultPluginsPath { get; private set; }

        /// <summary>
        /// Gets the default "Workflow" files library path.
        /// </summary>
        public static String DefaultWorkflowPath { get; private set; }

        /// <summary>
        /// Gets the default license-file path.
        /// </summary>
        public static String DefaultLicensePath { get; private set; }

        /// <summary>
        /// Gets the default video-profile path.
        /// </summary>
        public static String DefaultVideoProfilePath { get; private set; }

        /// <summary>
        /// Gets the default external-help path.
        /// </summary>
        public static String DefaultExternalHelpPath { get; private set; }

        /// <summary>
        /// Gets the default devices-profile path.
        /// </summary>
        public static String DefaultDevicesPath { get; private set; }

        #endregion Default Paths

        #endregion Public Properties

        #region Private Setters

        private static void SetUseAllUsersSettingsOnly(Boolean value)
        {
            UseAllUsersSettingsOnly = value;
        }

        private static void SetUserCanModifyLocations(Boolean value)
        {
            UserCanModifyLocations = value;
        }

        private static void SetApplicationPath(String value)
        {
            ApplicationPath = value;
        }

        private static void SetPluginsPath(String value)
        {
            PluginsPath = value;
        }

        private static void SetEULAPath(String value)
        {
            EULAPath = value;
        }

        private static void SetDataPath(String value)
        {
            DataPath = value;
        }

        private static void SetLicensePath(String value)
        {
            LicensePath = value;
        }

        private static void SetProgramDataPath(String value)
        {
            ProgramDataPath = value;
        }

        private static void SetTempPath(String value)
        {
            TempPath = value;
        }

        private static void SetWorkflowPath(String value)
        {
            WorkflowPath = value;
        }

        private static void SetVideoProfilePath(String value)
        {
            VideoProfilePath = value;
        }

        private static void SetExternalHelpPath(String value)
        {
            ExternalHelpPath = value;
        }

        private static void SetDevicesPath(String value)
        {
            DevicesPath = value;
        }

        private static void SetAllUsersSettingsPath(String value)
        {
            AllUsersSettingsPath = value;
        }

        private static void SetUserSettingsPath(String value)
        {
            UserSettingsPath = value;
        }

        private static void SetRecordingLibraryPath(String value)
        {
            RecordingLibraryPath = value;
        }

        private static void SetRegistrySoftwarePath(String value)
        {
            RegistrySoftwarePath = value;
        }

        private static void SetDefaultProgramDataPath(String value)
        {
            DefaultProgramDataPath = value;
        }

        private static void SetDefaultAllUserSettingsPath(String value)
        {
            DefaultAllUserSettingsPath = value;
        }

        private static void SetDefaultUserSettingsPath(String value)
        {
            DefaultUserSettingsPath = value;
        }

        private static void SetDefaultTempPath(String value)
        {
            DefaultTempPath = value;
        }

        private static void SetDefaultPluginsPath(String value)
        {
            DefaultPluginsPath = value;
        }

        private static void SetDefaultWorkflowPath(String value)
        {
            DefaultWorkflowPath = value;
        }

        private static void SetDefaultLicensePath(String value)
        {
            DefaultLicensePath = value;
        }

        private static void SetDefaultVideoProfilePath(String value)
        {
            DefaultVideoProfilePath = value;
        }

        private static void SetDefaultExternalHelpPath(String value)
        {
            DefaultExternalHelpPath = value;
        }

        private static void SetDefaultDevicesPath(String value)
        {
            DefaultDevicesPath = value;
        }

        #endregion Private Setters

        #region Private Methods

        /// <summary>
        /// Initializes the default paths to hard-code data paths to use in case none are found.
        /// </summary>
        private static void InitializeDefaultPaths()
        {
            // process assembly path
            Assembly assembly = Assembly.GetExecutingAssembly();

            // The application path is the folder of this assembly, so EULA and the default plugins
            // folder follow wherever the binaries are deployed.
            SetApplicationPath(Path.GetDirectoryName(assembly.Location));

            // The subkey is relative to a registry root; the same key name is opened under both
            // LocalMachine and CurrentUser.
            SetRegistrySoftwarePath(String.Format("SOFTWARE\\{0}\\{1}", "Melbelor", Constants.SupplierInfo.ApplicationNameWithVersion));
            // This default is the shared program-data folder (expanded later), and ProgramDataPath falls
            // back to it when LORVITOR_PROGRAM_DATA_PATH is unset.
            SetDefaultProgramDataPath(Utilities.IsWindowsVistaOrLater() ? "%PROGRAMDATA%" : "%ALLUSERSPROFILE%");

            if (Utilities.IsWindowsVistaOrLater())
            {
                // On Vista or later the all-users default is the program-data root, the vendor
                // name and the versioned application name joined with backslashes.
                SetDefaultAllUserSettingsPath(String.Format("{0}\\{1}\\{2}", DefaultProgramDataPath, "Melbelor", Constants.SupplierInfo.ApplicationNameWithVersion));
            }
            else
            {
                // Include the all-users application data folder name
                SetDefaultAllUserSettingsPath(String.Format("{0}\\{3}\\{1}\\{2}", DefaultProgramDataPath, "Melbelor", Constants.SupplierInfo.ApplicationNameWithVersion, GetAllUsersAppLocation()));
            }

            // Both branches of the locale check below produce the same string, so the culture does
            // not change the result.
            if (Utilities.IsWindowsVistaOrLater())
            {
                SetDefaultUserSettingsPath(String.Format("%LOCALAPPDATA%\\{0}\\{1}", "Melbelor", Constants.SupplierInfo.ApplicationNameWithVersion));
            }
            else
            {
                String locale = Thread.CurrentThread.CurrentUICulture.Name.ToLower();
                if (locale.StartsWith("ja"))
                {
                    SetDefaultUserSettingsPath(String.Format("%APPDATA%\\{0}\\{1}", "Melbelor", Constants.SupplierInfo.ApplicationNameWithVersion));
                }
                else
                {
                    SetDefaultUserSettingsPath(String.Format("%APPDATA%\\{0}\\{1}", "Melbelor", Constants.SupplierInfo.ApplicationNameWithVersion));
                }
            }

            // The default temp folder is a fixed "LORVITOR" subfolder of the system temp path, so every
            // instance shares it.
            SetDefaultTempPath(Path.Combine(Path.GetTempPath(), "LORVITOR"));
            SetDefaultPluginsPath(Path.Combine(ApplicationPath, "Plugins"));
            // The default workflow path is built under the user settings default, so it holds the
            // same %LOCALAPPDATA% (before Vista %APPDATA%) prefix.
            SetDefaultWorkflowPath(Path.Combine(DefaultUserSettingsPath, "Workflows"));
            // License and devices defaults share the all-users settings folder itself, while video
            // profiles and external help get subfolders of it.
            SetDefaultLicensePath(DefaultAllUserSettingsPath);
            SetDefaultDevicesPath(DefaultAllUserSettingsPath);
            SetDefaultVideoProfilePath(Path.Combine(DefaultAllUserSettingsPath, "VideoProfiles"));
            SetDefaultExternalHelpPath(Path.Combine(DefaultAllUserSettingsPath, "ExternalHelp"));
        }

        /// <summary>
        /// Gets the folder name of the common application data location.
        /// This is logically the "All User's Application Path (Settings)" for Windows XP
        /// </summary>
        /// <returns>Returns "Program Files" if the folder name cannot be obtained</returns>
        private static String GetAllUsersAppLocation()
        {
            // Any failure falls back to the literal "Program Files" name so that building the
            // default path never throws.
            try
            {
                // Application Path
                String path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // Only the last folder name is taken, because the caller inserts it after the root
                // in the all-users default.
                return Path.GetFileName(path);
            }
            catch
            {
                return "Program Files";
            }
        }

        /// <summary>
        /// Obtains the registery entries which specify if the logged-in
        /// user should use only the all-user settings, or if the user
        /// can modify the locations used by the application.
        /// </summary>
        private static void ObtainRegisteryUsePolicies()
        {
            // Errors are swallowed, so a value of the wrong type leaves both policies at their
            // property defaults: false and false.
            try
            {
                RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey(RegistrySoftwarePath);
                if (softwareKey != null)
                {
                    // The value must be a DWORD; a missing value reads as 0, meaning per-user
                    // settings are allowed.
                    SetUseAllUsersSettingsOnly((Int32)softwareKey.GetValue(PathInfo.RegKey_UseAllUsersSettingsOnly, 0) != 0);

                    // A missing value reads as 1, so users may change locations unless the policy
                    // turns this off.
                    SetUserCanModifyLocations((Int32)softwareKey.GetValue(PathInfo.RegKey_UserCanModifyLocations, 1) != 0);
                }
                else
                {
                    // With no machine key, users get their own settings and may change locations.
                    SetUseAllUsersSettingsOnly(false);

                    SetUserCanModifyLocations(true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Initializes the local paths used primarily by the application.
        /// </summary>
        private static void InitializeLocalPaths()
        {
            log.Info("Initializing local paths...");

            // The EULA folder has no override and always sits beside the application.
            SetEULAPath(Expand(Path.Combine(ApplicationPath, "EULA")));

            SetPluginsPath(Expand(GetEnvironmentVariable("LORVITOR_PLUGINS_PATH", DefaultPluginsPath)));

            // DataPath has no default, so it stays empty unless LORVITOR_DATA_PATH is set; Expand
            // returns the empty string unchanged.
            SetDataPath(Expand(GetEnvironmentVariable("LORVITOR_DATA_PATH", String.Empty)));

            SetTempPath(Expand(GetEnvironmentVariable("LORVITOR_TEMP_PATH", DefaultTempPath)));

            // RecordingPath is not overridable by environment here, but its setter is public, so
            // callers can change it later.
            RecordingPath = Expand(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Resources.RecordingsFolderName));

            SetWorkflowPath(Expand(GetEnvironmentVariable("LORVITOR_WORKFLOW_PATH", DefaultWorkflowPath)));

            SetLicensePath(Expand(GetEnvironmentVariable("LORVITOR_LICENSE_PATH", DefaultLicensePath)));

            SetProgramDataPath(Expand(GetEnvironmentVariable("LORVITOR_PROGRAM_DATA_PATH", DefaultProgramDataPath)));

            log.InfoFormat("EULAPath = {0}", EULAPath);
            log.InfoFormat("PluginsPath = {0}", PluginsPath);
            log.InfoFormat("DataPath = {0}", DataPath);

            log.InfoFormat("TempPath = {0}", TempPath);
            log.InfoFormat("RecordingPath = {0}", RecordingPath);
            log.InfoFormat("WorkflowPath = {0}", WorkflowPath);
            log.InfoFormat("LicensePath = {0}", LicensePath);
            log.InfoFormat("ProgramDataPath = {0}", ProgramDataPath);

            // Only recording and workflow folders are created here; temp, plugins, license and
            // data paths are used as found.
            CreateDirectoryIfNotExists(RecordingPath);
            CreateDirectoryIfNotExists(WorkflowPath);
        }

        /// <summary>
        /// Initializes the local paths used in :
        /// - ConfigurationManager
        /// - VideoProfilesManager
        /// - DevicesManager
        /// </summary>
        private static void InitalizeSettingsPaths()
        {
            log.Info("Initializing settings paths...");

            // Lookup order is environment variable, then the registry value, then the default,
            // with the hive chosen by UseAllUsersSettingsOnly.
            SetAllUsersSettingsPath(Expand(GetPath(ConfigurationDataCatalogManager.ConfigurationRegKey, DefaultAllUserSettingsPath, ConfigurationDataCatalogManager.ConfigurationEnvironmentVariable, UseAllUsersSettingsOnly)));

            SetUserSettingsPath(Expand(GetPath(RegKey_UserLocation, DefaultUserSettingsPath, "LORVITOR_USER_PRIVATE_DIR", UseAllUsersSettingsOnly)));

            // The recording library has no default of its own and falls back to the user settings
            // default.
            SetRecordingLibraryPath(Expand(GetPath(RegKey_RecordingLibraryLocation, DefaultUserSettingsPath, DocumentsArchiveManager.DocumentsArchiveEnvironmentVariable, UseAllUsersSettingsOnly)));

            SetVideoProfilePath(Expand(GetPath(RegKey_VideoProfilesLocation, DefaultVideoProfilePath, VideoProfilesManager.VideoProfilesEnvironmentVariable, UseAllUsersSettingsOnly)));

            SetExternalHelpPath(Expand(GetPath(RegKey_ExternalHelpLocation, DefaultExternalHelpPath, ExternalHelpManager.ExternalHelpEnvironmentVariable, UseAllUsersSettingsOnly)));

            SetDevicesPath(Expand(GetPath(RegKey_DevicesLocation, DefaultDevicesPath, DevicesListManager.DevicesEnvironmentVariable, UseAllUsersSettingsOnly)));

            log.InfoFormat("AllUsersSettingsPath = {0}", AllUsersSettingsPath);
            log.InfoFormat("UserSettingsPath = {0}", UserSettingsPath);
            log.InfoFormat("RecordingLibraryPath = {0}", RecordingLibraryPath);
            log.InfoFormat("VideoProfilePath = {0}", VideoProfilePath);
            log.InfoFormat("ExternalHelpPath = {0}", ExternalHelpPath);
            log.InfoFormat("DevicesPath = {0}", DevicesPath);

            // Creation failures are ignored, so these paths may name folders that do not exist.
            CreateDirectoryIfNotExists(AllUsersSettingsPath);
            CreateDirectoryIfNotExists(UserSettingsPath);
            CreateDirectoryIfNotExists(RecordingLibraryPath);
            CreateDirectoryIfNotExists(VideoProfilePath);
            CreateDirectoryIfNotExists(ExternalHelpPath);
            CreateDirectoryIfNotExists(DevicesPath);
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Looks-up a specific keyed-location based on registry/environment and supplied default paths, where an environment variable overrides
        /// the registry setting, which overrides the default path.
        /// </summary>
        /// <param name="registryKey"></param>
        /// <param name="defaultValue"></param>
        /// <param name="environmentVariable"></param>
        /// <param name="useAllUsersSettingsOnly"></param>
        /// <returns></returns>
        public static String GetPath(String registryKey, String defaultValue, String environmentVariable, Boolean useAllUsersSettingsOnly)
        {
            String path = String.Empty;
            // Look in the environment for the variable being specified.
            if (!String.IsNullOrEmpty(environmentVariable))
            {
                // An environment variable that is set but empty is ignored, and the registry is
                // consulted next.
                path = Environment.GetEnvironmentVariable(environmentVariable);

                if (!String.IsNullOrEmpty(path))
                {
                    return path;
                }
            }

            try
            {
                if (useAllUsersSettingsOnly)
                {
                    RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey(RegistrySoftwarePath);
                    if (softwareKey != null)
                    {
                        // A registry value that is not a string gives null through "as", and null
                        // then falls back to the default below.
                        path = softwareKey.GetValue(registryKey, defaultValue) as String;
                    }
                }
                else
                {
                    RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey(RegistrySoftwarePath);
                    if (softwareKey != null)
                    {
                        path = softwareKey.GetValue(registryKey, defaultValue) as String;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed registry read is logged and the default is used, so this method does
                // not throw from registry access.
                log.Error("Failed to read registry settings of path", ex);
            }

            // A missing subkey leaves path empty, and it also ends up as the default.
            if (String.IsNullOrEmpty(path))
            {
                path = defaultValue;
            }

            return path;
        }

        public static void SetPath(String registryKey, String path, Boolean allUserPath)
        {
            // Writing under LocalMachine usually needs elevation; exceptions from opening,
            // creating or writing are not caught here.
            if (allUserPath)
            {
                // Create this path if it does not already exist
                RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey(RegistrySoftwarePath, true);

                if (softwareKey == null)
                {
                    softwareKey = Registry.LocalMachine.CreateSubKey(RegistrySoftwarePath);
                }

                if (softwareKey != null)
                {
                    // The all-users value is written explicitly as REG_SZ; the per-user branch
                    // lets the registry infer the kind from the string.
                    softwareKey.SetValue(registryKey, path, RegistryValueKind.String);
                }
            }
            else
            {
                // Create this path if it does not already exist
                RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey(RegistrySoftwarePath, true);

                if (softwareKey == null)
                {
                    softwareKey = Registry.CurrentUser.CreateSubKey(RegistrySoftwarePath);
                }

                if (softwareKey != null)
                {
                    softwareKey.SetValue(registryKey, path);
                }
            }
        }

        /// <summary>
        /// Gets an environment-variable's value or applies the default if its able to deduce the value.
        /// </summary>
        /// <param name="environmentVariable">Name of the environment variable to look-up.</param>
        /// <param name="defaultValue">Value to use if none is found.</param>
        /// <returns>Returns the looked-up, or default, value.</returns>
        private static String GetEnvironmentVariable(String environmentVariable, String defaultValue)
        {
            // An empty value counts as unset, so an empty variable cannot clear a default.
            String value = Environment.GetEnvironmentVariable(environmentVariable);

            if (String.IsNullOrEmpty(value))
            {
                value = defaultValue;
            }

            return value;
        }

        /// <summary>
        /// Creates a temporary location and returns its path (if permitted, otherwise returns String.Empty).
        /// </summary>
        /// <returns>Returns the path created for the temp-store.</returns>
        public static String CreateTempPath()
        {
            String path = Path.GetTempPath();

            // The folder name comes from the current time, so two calls in the same time unit get
            // the same folder.
            path = Path.Combine(path, DateTime.Now.ToCompactISOString(false));

            // Try to create the folder, if it already exists, don't care
            try
            {
                Directory.CreateDirectory(path);
            }
            catch
            {
                // Any creation failure yields an empty string rather than an exception, so callers
                // must check for it.
                return String.Empty;
            }

            return path;
        }

        /// <summary>
        /// Quietly attempts to create the specified directory if it doesn't already exist.
        /// </summary>
        /// <param name="path">The path to create, if it doesn't exist.</param>
        private static void CreateDirectoryIfNotExists(String path)
        {
            try
            {
                // The existence check is not atomic, but CreateDirectory succeeds on an existing
                // folder, and all errors are suppressed.
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            }
            catch
            {
                // Quiet.
            }
        }

        /// <summary>
        /// Returns the supplied path with its environment variables (from "%ENVNAME%") expanded.
        /// A null or empty path is returned as is.
        /// </summary>
        /// <param name="path">Path to expand.</param>
        /// <returns></returns>
        public static String Expand(String path)
        {
            // Checked first so null passes through; ExpandEnvironmentVariables throws on null.
            if (String.IsNullOrEmpty(path))
            {
                return path;
            }

            // Unknown %NAME% tokens are left in the string unchanged.
            return Environment.ExpandEnvironmentVariables(path);
        }

        #endregion Public Methods

        /// <summary>
        /// Gets the LORVITOR File Extension (.lorvitor).
        /// </summary>
        public static String TempLorvitorFileExtension
        {
            get { return @".lorvitor"; }
        }
        /// <summary>
        /// Obtains a temprorary filename.
        /// </summary>
        /// <param name="extension">The file-extension for which to obtain the temp-filename for.</param>
        /// <returns></returns>
        public static String GetTempFileName(String extension)
        {
            // GetRandomFileName makes no file, so nothing reserves the name until the caller
            // creates it.
            String path = String.Empty;

            // Create a random-file, not guaranteed unique.
            path = Path.GetRandomFileName();

            // Change its extension to the supplied one.
            path = Path.ChangeExtension(path, extension);

            // Get the system temporary-path and combine with the filename.
            path = Path.Combine(Path.GetTempPath(), path);

            return path;
        }
    }
}

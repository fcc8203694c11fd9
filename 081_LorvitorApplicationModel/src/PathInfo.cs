using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using log4net;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public static class PathInfo
	{
		private static readonly ILog _logger = LogManager.GetLogger("PathInfo");

		public const String RegKey_UseAllUsersSettingsOnly = "UseAllUsersSettingsOnly";
		public const String RegKey_UserCanModifyLocations = "UserCanModifyLocations";
		public const String RegKey_AllUsersLocation = "AllUsersLocation";
		public const String RegKey_UserLocation = "UserLocation";
		public const String RegKey_RecordingLibraryLocation = "RecordingLibraryLocation";
		public const String RegKey_VideoProfilesLocation = "VideoProfilesLocation";
		public const string RegKey_ExternalHelpLocation = "ExternalHelpLocation";
		public const String RegKey_DevicesLocation = "DevicesLocation";
		public const String RegKey_Test = "WriteAccessTest";

		private const String TempPathExtension = "DalbevikTemp";
		private const String EulaFileName = "eula.rtf";
		private const String WorkflowsExtension = "Workflows";
		private const String VideoProfilesExtension = "VideoProfiles";
		private const string ExternalHelpExtension = "ExternalHelp";

		static PathInfo()
		{
			InitializePathInfo();

			InitializeUserPriviledges();
			InitializeSettingsPaths();
			InitializeApplicationPaths();
		}

		/// <summary>
		/// Gets a value indicating whether only the all users settings locations are used.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if only the all users settings are used; otherwise, <c>false</c>.
		/// </value>
		public static Boolean UseAllUsersSettingsOnly { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance is user privileged. If so, they are allowed to change the recording location or to use alternate profiles
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is user privileged; otherwise, <c>false</c>.
		/// </value>
		public static Boolean UserCanModifyLocations { get; private set; }

		/// <summary>
		/// Gets the application path.
		/// </summary>
		/// <value>The application path.</value>
		public static String ApplicationPath { get; private set; }

		/// <summary>
		/// Gets the plugins path.
		/// </summary>
		/// <value>The plugins path.</value>
		public static String PluginsPath { get; private set; }

		/// <summary>
		/// Gets the EULA path
		/// </summary>
		/// <value>The EULA path</value>
		public static String EULAPath { get; private set; }

		/// <summary>
		/// Gets the data path.
		/// </summary>
		/// <value>The data path.</value>
		public static String DataPath { get; private set; }

		/// <summary>
		/// Get the license path.
		/// </summary>
		/// <value>The license path.</value>
		public static String LicensePath { get; private set; }

		/// <summary>
		/// Gets the program data path.
		/// </summary>
		/// <value>The program data path.</value>
		public static String ProgramDataPath { get; private set; }

		/// <summary>
		/// Gets the temp path.
		/// </summary>
		/// <value>The temp path.</value>
		public static String TempPath { get; private set; }

		/// <summary>
		/// Gets or sets the workflow path.
		/// </summary>
		/// <value>The workflow path.</value>
		public static String WorkflowPath { get; private set; }

		public static String VideoProfilePath { get; private set; }

		public static String ExternalHelpPath { get; private set; }

		/// <summary>
		/// Gets the recording path.
		/// </summary>
		/// <value>The recording path.</value>
		public static String RecordingPath { get; private set; }
		public static String CloudRecordingsPath { get; private set; }

		public static string GetDumpPath()
		{
			var path = System.IO.Path.Combine(RecordingPath, "DataDump");
			CreatePath(path);
			return path;
		}

		/// <summary>
		/// Gets or sets the user's reports path.
		/// </summary>
		public static String UserReportsPath { get; set; }

		/// <summary>
		/// Gets or sets the all users reports path on network
		/// </summary>
		public static String AllUsersReportsPath { get; set; }

		/// <summary>
		/// Gets or sets report snippets path for the current user
		/// </summary>
		public static String UserReportsSnippetsPath { get; set; }

		/// <summary>
		/// Gets or sets the all users report snippets path on network
		/// </summary>
		public static String AllUsersReportsSnippetPath { get; set; }

		/// <summary>
		/// Gets the network settings path.
		/// </summary>
		/// <value>The network settings path.</value>
		public static String AllUsersSettingsPath { get; private set; }

		/// <summary>
		/// Gets the default user settings path.
		/// </summary>
		/// <value>The default user settings path.</value>
		public static String UserSettingsPath { get; private set; }

		/// <summary>
		/// Gets the recording library path.
		/// </summary>
		/// <value>The recording library path.</value>
		public static String RecordingLibraryPath { get; private set; }
		public static String RegistrySoftwarePath { get; private set; }

		/// <summary>
		/// Default program data path
		/// </summary>
		public static string DefaultProgramDataPath { get; private set; }

		/// <summary>
		/// Default all user settings path
		/// </summary>
		public static string DefaultAllUserSettingsPath { get; private set; }

		/// <summary>
		/// Default user settings path
		/// </summary>
		public static string DefaultUserSettingsPath { get; private set; }

		/// <summary>
		/// Default temp path
		/// </summary>
		public static string DefaultTempPath { get; private set; }

		/// <summary>
		/// Default plugins path
		/// </summary>
		public static string DefaultPluginsPath { get; private set; }

		/// <summary>
		/// Default workflow path
		/// </summary>
		public static string DefaultWorkflowPath { get; private set; }

		/// <summary>
		/// Default license path
		/// </summary>
		public static string DefaultLicensePath { get; private set; }

		/// <summary>
		/// Default video profile path
		/// </summary>
		public static string DefaultVideoProfilePath { get; private set; }

		/// <summary>
		/// Default devices path
		/// </summary>
		public static string DefaultDevicesPath { get; private set; }
		/// <summary>
		/// Initializes the path info.
		/// </summary>
		private static void InitializePathInfo()
		{
			ApplicationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			RegistrySoftwarePath = string.Format(@"SOFTWARE\{0}\{1}", "Lorvitor Medical", ApplicationConstants.ApplicationInfo.DisplayNameWithExtension);
			DefaultProgramDataPath = @"%PROGRAMDATA%";
			DefaultAllUserSettingsPath = string.Format(DefaultProgramDataPath + @"\TelmeTec\" + ApplicationConstants.ApplicationInfo.DisplayNameWithExtension);
			DefaultUserSettingsPath = string.Format(@"%LOCALAPPDATA%\{0}\{1}", "Lorvitor Medical", ApplicationConstants.ApplicationInfo.DisplayNameWithExtension);
			DefaultTempPath = Path.Combine(Path.GetTempPath(), TempPathExtension);
			DefaultPluginsPath = Path.Combine(ApplicationPath, "Plugins");
			DefaultWorkflowPath = Path.Combine(DefaultUserSettingsPath, WorkflowsExtension);
			DefaultLicensePath = DefaultAllUserSettingsPath;
			DefaultDevicesPath = DefaultAllUserSettingsPath;
			DefaultVideoProfilePath = ExtendWithVideoProfileExtension(DefaultAllUserSettingsPath);
		}

		public static string ExtendWithVideoProfileExtension(string parentFolder)
		{
			return Path.Combine(parentFolder, VideoProfilesExtension);
		}

		public static string ExtendWithExternalHelpExtension(string parentFolder)
		{
			return Path.Combine(parentFolder, ExternalHelpExtension);
		}

		private static string GetApplicationDataFolder()
		{
			try
			{
				return Path.GetFileName(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
			}
			catch
			{
				return "Application Data";
			}
		}

		/// <summary>
		/// Initializes the user priviledges. This determines if the user is "priviledged" enough to use alternate recording/profile paths etc
		/// </summary>
		private static void InitializeUserPriviledges()
		{
			try
			{
				var software = Registry.LocalMachine.OpenSubKey(RegistrySoftwarePath);
				if (software != null)
				{
					UseAllUsersSettingsOnly = ((Int32)software.GetValue(RegKey_UseAllUsersSettingsOnly, 0)) != 0;
					UserCanModifyLocations = ((Int32)software.GetValue(RegKey_UserCanModifyLocations, 1)) != 0;
				}
				else
				{
					UseAllUsersSettingsOnly = false;
					UserCanModifyLocations = true;
				}
			}
			catch
			{
				// do nothing because we just stick with the defaults (failure case means key error--no key, etc)
			}
		}

		/// <summary>
		/// Initializes the application paths.
		/// </summary>
		private static void InitializeApplicationPaths()
		{
			_logger.Info("Initializing application paths");

			// initialize class props:
			EULAPath = Expand(Path.Combine(ApplicationPath, EulaFileName));

			PluginsPath = Expand(GetPath("NGENPLUGINS", DefaultPluginsPath));
			DataPath = Expand(GetPath("NGENDATAPATH", String.Empty));
			TempPath = Expand(GetPath("NGENTEMPPATH", DefaultTempPath));

			var fi = Path.GetDirectoryName(TempPath);
			if (fi != null && !fi.Equals(TempPathExtension, StringComparison.InvariantCultureIgnoreCase))
			{
				TempPath = Path.Combine(TempPath, TempPathExtension);
			}

			var myDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			RecordingPath = Expand(Path.Combine(myDocumentsPath, Lorvitor.ApplicationModel.Resources.Strings.MyRecordingsDataPath));
			CloudRecordingsPath = Expand(Path.Combine(myDocumentsPath, "Lorvitor Cloud Recordings"));
			WorkflowPath = Expand(GetPath("NGENWORKFLOWPATH", DefaultWorkflowPath));

			LicensePath = Expand(GetPath("NGENLICENSEPATH", DefaultLicensePath));

			ProgramDataPath = Expand(GetPath("NGENPROGRAMDATAPATH", DefaultProgramDataPath));

			_logger.InfoFormat("{0} : {1}", nameof(EULAPath), EULAPath);
			_logger.InfoFormat("{0} : {1}", nameof(PluginsPath), PluginsPath);
			_logger.InfoFormat("{0} : {1}", nameof(DataPath), DataPath);
			_logger.InfoFormat("{0} : {1}", nameof(TempPath), TempPath);
			_logger.InfoFormat("{0} : {1}", nameof(RecordingPath), RecordingPath);
			_logger.InfoFormat("{0} : {1}", nameof(WorkflowPath), WorkflowPath);
			_logger.InfoFormat("{0} : {1}", nameof(LicensePath), LicensePath);
			_logger.InfoFormat("{0} : {1}", nameof(ProgramDataPath), ProgramDataPath);

			// the path here is not user changable so...
			CreatePath(RecordingPath);
			CreatePath(CloudRecordingsPath);

			// workflows are loaded from multiple venues, so create this location to assure we have one to write to as needed
			CreatePath(WorkflowPath);
		}

		/// <summary>
		/// Initializes the settings paths.
		/// </summary>
		private static void InitializeSettingsPaths()
		{
			_logger.Info("Initializing settings paths");

			AllUsersSettingsPath = Expand(GetPath(RegKey_AllUsersLocation, DefaultAllUserSettingsPath, "NGENCOMMONCONFIGURATIONPATH", UseAllUsersSettingsOnly));
			UserSettingsPath = Expand(GetPath(RegKey_UserLocation, DefaultUserSettingsPath, "NGENCONFIGURATIONPATH", UseAllUsersSettingsOnly));
			RecordingLibraryPath = Expand(GetPath(RegKey_RecordingLibraryLocation, DefaultUserSettingsPath, "NGENRECORDINGLIBRARYPATH", UseAllUsersSettingsOnly));
			VideoProfilePath = Expand(GetPath(RegKey_VideoProfilesLocation, DefaultVideoProfilePath, "NGENVIDEOPROFILESPATH", UseAllUsersSettingsOnly));
			ExternalHelpPath = ExtendWithExternalHelpExtension(AllUsersSettingsPath);

			_logger.InfoFormat("{0} : {1}", nameof(AllUsersSettingsPath), AllUsersSettingsPath);
			_logger.InfoFormat("{0} : {1}", nameof(UserSettingsPath), UserSettingsPath);
			_logger.InfoFormat("{0} : {1}", nameof(RecordingLibraryPath), RecordingLibraryPath);
			_logger.InfoFormat("{0} : {1}", nameof(VideoProfilePath), VideoProfilePath);
			_logger.InfoFormat("{0} : {1}", nameof(ExternalHelpPath), ExternalHelpPath);

			CreatePath(AllUsersSettingsPath);
			CreatePath(UserSettingsPath);
			CreatePath(RecordingLibraryPath);
			CreatePath(VideoProfilePath);
			CreatePath(ExternalHelpPath);
		}

		/// <summary>
		/// Gets the path.
		/// </summary>
		/// <param name="registryKey">The registry key.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <param name="environmentVariable">The environment variable.</param>
		/// <param name="useAllUsersSettingsOnly"></param>
		/// <returns></returns>
		public static String GetPath(String registryKey, String defaultValue, String environmentVariable, bool useAllUsersSettingsOnly)
		{
			String value = String.Empty;
			if (!String.IsNullOrEmpty(environmentVariable))
			{
				value = Environment.GetEnvironmentVariable(environmentVariable);
				if (!String.IsNullOrEmpty(value))
				{
					return value;
				}
			}

			// now the defaults:
			try
			{
				if (useAllUsersSettingsOnly)
				{
					RegistryKey software = Registry.LocalMachine.OpenSubKey(RegistrySoftwarePath);
					if (software != null)
					{
						value = software.GetValue(registryKey, defaultValue) as String;
					}
				}
				else
				{
					RegistryKey software = Registry.CurrentUser.OpenSubKey(RegistrySoftwarePath);
					if (software != null)
					{
						value = software.GetValue(registryKey, defaultValue) as String;
					}
				}
			}
			catch (Exception e)
			{
				_logger.Error("Error getting path", e);
			}

			if (String.IsNullOrEmpty(value))
			{
				value = defaultValue;
			}
			return value;
		}

		public static void SetPath(String registryKey, String path, bool allUserPath)
		{
			if (allUserPath)
			{
				// all user keys are in the local machine area:
				RegistryKey software = Registry.LocalMachine.OpenSubKey(RegistrySoftwarePath, true);
				if (software == null)
				{
					software = Registry.LocalMachine.CreateSubKey(RegistrySoftwarePath);
				}
				if (software != null)
				{
					software.SetValue(registryKey, path, RegistryValueKind.String);
				}
			}
			else
			{
				RegistryKey software = Registry.CurrentUser.OpenSubKey(RegistrySoftwarePath, true);
				if (software == null)
				{
					software = Registry.CurrentUser.CreateSubKey(RegistrySoftwarePath);
				}
				if (software != null)
				{
					software.SetValue(registryKey, path);
				}
			}
		}

		/// <summary>
		/// Gets the path.
		/// </summary>
		/// <param name="environmentVariable">The environment variable.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
		private static String GetPath(String environmentVariable, String defaultValue)
		{
			var value = Environment.GetEnvironmentVariable(environmentVariable);
			if (String.IsNullOrEmpty(value))
			{
				value = defaultValue;
			}
			return value;
		}

		/// <summary>
		/// Creates the temp path.
		/// </summary>
		/// <returns></returns>
		public static String CreateTempPath()
		{
			var tempPath = Path.GetTempPath();
			tempPath = Path.Combine(tempPath, Path.GetRandomFileName().Replace(".", ""));
			try
			{
				Directory.CreateDirectory(tempPath);
			}
			catch
			{
				return String.Empty;
			}
			return tempPath;
		}

		/// <summary>
		/// Creates the path if possible. No-op if the path already exists.
		/// </summary>
		/// <param name="path">The path to create.</param>
		public static void CreatePath(String path)
		{
			try
			{
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Expands the windows environment variables in the specified path.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public static String Expand(String path)
		{
			if (String.IsNullOrEmpty(path))
			{
				return path;
			}

			return Environment.ExpandEnvironmentVariables(path);
		}

		public static String TempLorvitorRecordingPrefix { get { return "LorvitorRec_"; } }

		public static void InjectTestRecordingPath(String recordingPath)
		{
			RecordingPath = recordingPath;
		}
	}
}

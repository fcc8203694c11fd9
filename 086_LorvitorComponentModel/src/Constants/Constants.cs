using System;

// The constants of namespace Lorvitor.ComponentModel.Constants, written from their callers; the values follow
// BraneRix.ComponentModel.Constants where it has them.
namespace Lorvitor.ComponentModel.Constants
{
	public static class Application
	{
		/// <summary>The program's name (Dalbevik.exe).</summary>
		public const string BareApplicationName = "Dalbevik";
	}

	public static class Sheets
	{
		// ids of the two default signal-sheet templates (chosen: no part gives them)
		public static readonly Guid BlankTemplateID = new Guid("51510000-0000-0000-0000-000000000001");
		public static readonly Guid AllSignalsTemplateID = new Guid("51510000-0000-0000-0000-000000000002");
		public static readonly Guid BlankTrendTemplateID = new Guid("51510000-0000-0000-0000-000000000003");
	}

	/// <summary>The download message that ends a download.</summary>
	public static class Messages
	{
		public const DownloadMessages Finished = DownloadMessages.EndingDownload;
	}

	/// <summary>IDs of tool plugins (chosen: no part gives them).</summary>
	public static class ToolPlugins
	{
		public const string SingleBodySource = "Lorvitor.DetectorUI.SingleBodySourceTool";
	}

	public static class Settings
	{
		/// <summary>Mutable process-wide defaults, as in the old API.</summary>
		public static bool IgnoreSegmentsDuringDownload = false;
		public static TimeSpan IgnoreSegmentsDuration = TimeSpan.FromMinutes(2.00);
		public static bool AdminMode = false;
		public static IConsoleRecordingConfiguration ConsoleRecordingConfiguration;
		public static string UserName = string.Empty;
		public static string[] FieldsHiddenInCloudServerMode = new string[0];
		public static string[] WakeCriticalMarkerDefinitions = new string[0];
		public static int DefaultEpochDuration = 30;
		public static double PowerlineFilter = 50.0;
		public static bool ApplyAliasingAutomatically = true;
		public static int AudioGain = 100;
		public static EventVisibility EventVisibility = EventVisibility.Editable;
		public static string DeviceNetworkAdapter = string.Empty;
		public static int UPnPTimeout = 3000;
		public static bool UseFolderContentHashForLocationScanning = false;
		public static int DirectoryExistsCheckTimeoutMilliseconds = 500;
		public static string DefaultStartSheet = "BraneRix.LorvitorStartPage";
		public static Mode.CloudMode CloudMode = Mode.CloudMode.None;
		// set by Application.InitializeApplicationSettings from the stored settings
		public static bool SynchronizeT3Time = true;
		public static int DownloadFolderOption = 0;
		public static bool HalfPageFlip = true;
		public static MouseWheelScrollMode MouseWheelScrollingMode = MouseWheelScrollMode.FullPage;
		public static string DefaultMarkerGroup = "Sleep";
		public static int WatermarkOpacity = 40;
		public static WatermarkVerticalLocation WatermarkLocation = WatermarkVerticalLocation.Center;
		public static bool AllowedToOpenALockedRecording = false;
		public static bool CopyRecordingLocally = false;
		public static System.Drawing.Color DefaultSelectionColor = System.Drawing.Color.Blue;
		public static bool CalculateAndDisplaySingleBodySource = true;
		public static bool RequireUserAuthentication = false;
		public static bool EnableAuditLogging = false;
		public static bool SsiEnabled = false;
		public static SsiDurationHours SsiDuration = SsiDurationHours.NoCustomDuration;
		public static int RecordingServerDownloadTimeoutInSeconds;
		public static bool EnableDataExchange = true;
		public static string[] WindowTimeSpans = { "00:00:30", "00:01:00", "00:02:00", "00:03:00", "00:04:00", "00:05:00", "00:10:00", "00:15:00", "00:20:00", "00:30:00", "00:40:00", "00:50:00", "01:00:00", "01:30:00", "02:00:00", "04:00:00" };
		public static string LibraryTab = "Library";
		public static int RecordingsResumableWithinHours = 24;
	}

	/// <summary>A custom SSI duration, in seconds as stored in the "SSIUseCustomDurationSeconds" setting.</summary>
	public enum SsiDurationHours
	{
		NoCustomDuration = 0,
		FourHours = 4 * 3600,
		SixHours = 6 * 3600,
		Six = SixHours, Default = NoCustomDuration
	}

	/// <summary>SqliteRecording.Type: a workspace database is the native format (NativeFileFormatName, which
	/// CompositeScanner drops when standalone natives are not allowed).</summary>
	public static class Workspace
	{
		public const string DataType = "Native";
	}

	public static class Files
	{
		public const string BackupDatabaseFileName = "Backup.ndb";

		// LorvitorFileFormatScanner (native Dalbevik recordings) reads the following.
		/// <summary>The data file the writer writes, one per channel (LorvitorFileFormat.CreateSignal: "&lt;label&gt;.bin";
		/// the Legacy.File.Extension).</summary>
		public const string HostApplicationFileExtension = ".bin";
		/// <summary>The other data file extension LorvitorScanResult reads headers from (Legacy.File.Extension_AS1,
		/// LorvitorDefs.LorvitorIntermediateFileExtension): the device's intermediate file.</summary>
		public const string HostApplicationFileWoutR2Extension = ".nif";
		/// <summary>A recording's workspace database: RecordingStorage.OriginalWorkspacePath is "&lt;name&gt;.ndb".</summary>
		public const string WorkspaceDataFilePattern = "*.ndb";
		/// <summary>The workspace database's extension, as in the pattern above.</summary>
		public const string WorkspaceDataExtension = ".ndb";
		/// <summary>Chosen (no part gives it): the workspace's state database beside the header, matched by the pattern above.</summary>
		public const string WorkspaceStateFile = "WorkspaceState.ndb";
		/// <summary>Chosen (no part gives it): a study archived into one file, as the cloud connector keeps a study ("abc.zip").</summary>
		public const string StudyArchive = ".zip";
	}

	/// <summary>File patterns of LorvitorFileFormatScanner. The *FilePattern/*SimplifiedPattern members are regular
	/// expressions for FileReader.FindFiles (matched against the file name); Pradition/SignalII are wildcards for
	/// Directory.GetFiles. Values: the numbered forms follow the file names DeviceFileUtilities parses, the plain
	/// forms the writer ("&lt;label&gt;.bin", one recording); Pradition/SignalII are chosen (see each).</summary>
	public static class Plugins
	{
		public static class Dalbevik
		{
			/// <summary>Data files split into numbered parts ("night_1.bin", "night_2.bin"), grouped by the scanner.</summary>
			public const string HostApplicationDataFilePattern = @"_\d+\.bin$";
			/// <summary>Second-generation device store files "07_ab12f.nif".</summary>
			public const string StreamingSampleStoreFilePattern = @"\d{2}_[a-f0-9]{5}\.nif$";
			/// <summary>First-generation numbered store files "Data_1.nif"/"Data1.nif".</summary>
			public const string StreamingSampleStoreFileSimplifiedPattern = @"^Data_?\d+\.nif$";
			/// <summary>Fallback: any data file, as the writer writes them ("thorax.bin"); all form one recording.</summary>
			public const string HostApplicationDataFileSimplifiedPattern = @"\.bin$";
			/// <summary>Fallback: any intermediate store file.</summary>
			public const string StreamingSampleStoreFileSimplifiedFilePattern = @"\.nif$";
			/// <summary>Chosen: the extra data files the scanner adds to multi-part sets ("*.data*").</summary>
			public const string PraditionDataFilePattern = "*.data*";
			/// <summary>Chosen: the second-generation data files the scanner looks for (".lorvitor2").</summary>
			public const string SignalIIDataFilePattern = "*.lorvitor2";
		}
	}

	/// <summary>The "PowerLineFrequency" setting's values (AppUtilities.PowerlineAppSettingToFrequency: 0 is 50 Hz,
	/// any other 60 Hz); GeneralPage stores them.</summary>
	public enum PowerlineFrequency
	{
		Freq50Hz,
		Freq60Hz
	}

	/// <summary>Windows' long-path prefixes: local \\?\C:\..., network \\?\UNC\server\share\....</summary>
	public static class LongPathAlternatives
	{
		public const string LongLocalPathPrefix = @"\\?\";
		public const string LongNetworkPathPrefix = @"\\?\UNC\";
	}

	/// <summary>Identifiers of the recording library's fixed groups. The
	/// default group's id is the old API's; the other three are chosen in its pattern.</summary>
	public static class RecordingLibrary
	{
		public static Guid DEFAULT_GROUP_ID = new Guid("10000000-0000-0000-0000-000000000001");
		public static Guid RecentlyUpdatedGroupId = new Guid("10000000-0000-0000-0000-000000000002");
		public static Guid RecordedThisMonthGroupId = new Guid("10000000-0000-0000-0000-000000000003");
		public static Guid RecordedLastMonthGroupId = new Guid("10000000-0000-0000-0000-000000000004");
	}
}

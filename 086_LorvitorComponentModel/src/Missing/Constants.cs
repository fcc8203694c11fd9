using System;

// The new API's constants (namespace Lorvitor.ComponentModel.Constants, which callers import with
// "using"): only the members parts 086/081 call. Written for this build; the values follow the old-API
// twin BraneRix.ComponentModel.Constants (028) where it has them.
namespace Lorvitor.ComponentModel.Constants
{
	public static class Application
	{
		/// <summary>The program's name (Dalbevik.exe).</summary>
		public const string BareApplicationName = "Dalbevik";
	}

	public static class Settings
	{
		/// <summary>Mutable process-wide defaults, as in the old API.</summary>
		public static bool IgnoreSegmentsDuringDownload = false;
		public static TimeSpan IgnoreSegmentsDuration = TimeSpan.FromMinutes(2.00);
		public static bool AdminMode = false;
		public static IConsoleRecordingConfiguration ConsoleRecordingConfiguration; // set by the /configure command-line handler (130)
		public static string UserName = string.Empty;
		public static string[] WakeCriticalMarkerDefinitions = new string[0]; // set from the "WakeCriticalMarkers" setting (155)
		public static int DefaultEpochDuration = 30; // 028's values; 020 reads them
		public static double PowerlineFilter = 50.0;
		public static bool ApplyAliasingAutomatically = true;
		public static int AudioGain = 100; // percent; set from the "T3.AudioGain" setting (155)
		public static EventVisibility EventVisibility = EventVisibility.Editable; // set from the "EventVisibility" setting (155, 156)
		public static Mode.CloudMode CloudMode = Mode.CloudMode.None; // 089's LoadManager reads it (None: not in cloud mode)
	}

	public static class Files
	{
		public const string BackupDatabaseFileName = "Backup.ndb";
	}

	/// <summary>Windows' long-path prefixes: local \\?\C:\..., network \\?\UNC\server\share\....</summary>
	public static class LongPathAlternatives
	{
		public const string LongLocalPathPrefix = @"\\?\";
		public const string LongNetworkPathPrefix = @"\\?\UNC\";
	}
}

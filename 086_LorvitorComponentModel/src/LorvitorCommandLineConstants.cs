/*
 * Constants for the command-line interface: numeric error codes and the slash-prefixed switch
 * strings that select commands and options. All are compile-time constants, so their values are
 * copied into each calling assembly when it is compiled. Changing a number or a string therefore
 * takes effect in another assembly only after that assembly is recompiled.
 */
namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Error codes are grouped in numeric blocks by area: 0 and 1 are general, the 100s cover
	/// destination and source, the 200s analysis, the 300s report plus the graph settings file, and
	/// the 400s graph generation. 501 to 503 are recording export, 550 to 555 event export, and 600
	/// upward covers configuration, device, oximeter, channel definition, parsing, plugin, cloud
	/// task and recording-length errors.
	/// </summary>
	public static class LorvitorCommandLineConstants
	{
		/// <summary>
		/// A single const declaration lists every code, separated by commas and ended by the final
		/// semicolon. A new code goes inside it, with a number taken from the block of its area.
		/// </summary>
		public const int
			Error_GeneralException = 0,
			Error_RecordingNotLoaded = 1,
			Error_NoDestination = 100,
			Error_SourceNotDevice = 101,

			Error_AnalysisNoProtocolSelected = 200,
			Error_AnalysisProtocolNotFound = 201,
			Error_AnalysisFailed = 202,
			Error_AnalysisNotSupportedForDevice = 203,
			
			Error_ReportNoTemplateSelected = 300,
			Error_ReportTemplateNotFound = 301,
			Error_ReportMultipleTemplatesFound = 302,
			Error_GraphSettingsFileNotFound = 303,
			
			Error_GraphNoTemplateSelected = 400,
			Error_GraphTemplateNotFound = 401,
			Error_GraphFailedToGenerate = 402,
			Error_GraphMultipleTemplatesFound = 403,
			
			Error_ExportRecordingPluginMissing = 501,
			Error_ExportRecordingFolderInvalid = 502,
			Error_ExportRecordingInvalidExtension = 503,

			Error_ExportEventsNoScoringSelected = 550,
			Error_ExportEventsNoScoringsFound = 551,
			Error_ExportEventsScoringNotFound = 552,
			Error_ExportEventsOutputFileNotSet = 553,
			Error_ExportEventsInvalidOutputFile = 554,
			Error_ExportEventsWriteFailed = 555,

			Error_ConfigurationDevicePathNotSet = 600,
			Error_ConfigurationFileNotFound = 601,
			Error_ConfigurationFailedToOpenDeviceIni = 602,
			Error_ConfigurationNoRecordingID = 603,
			Error_ConfigurationInvalidOximeterSerial = 604,
			Error_ConfigurationInvalidRecordingDuration = 605,
			Error_ConfigurationInvalidTime = 606,
			Error_ConfigurationInvalidnumberOfNights = 607,
			Error_ConfigurationNoRecordingInformation = 608,
			Error_ConfigurationBadFileFormat = 609,
			Error_ConfigurationFailedToWriteSetupFile = 610,
			Error_ConfigurationFailedToSyncTime = 611,
			Error_ConfigurationFailedToReadConfgFile = 612,
			Error_ConfigurationNoPatientInfo = 613,
			Error_ConfigurationFailedToWritePatientInfoToDevice = 614,
			Error_ConfigurationFailedToDeleteFromDevice = 615,
			Error_ConfigurationInvalidEtCO2Serial = 616,
			Error_UnknownDevice = 617,
			Error_PairingWithOximeter = 618,
			Error_SettingBluetootActivationMode = 619,
			Error_PressureSensorCalibrationNotValid = 620,
			Error_Channel_Empty_Label = 621,
			Error_Channel_Empty_Type = 622,
			Error_Channel_Empty_Index = 623,
			Error_Channel_Index_NotANumber = 624,
			Error_Channel_Index_Out_Of_Bounts = 624,
			Error_Start_Time_Set_But_Missing_Duration = 625,
			Error_Parsing_StartDate = 626,
			Error_Channel_SubType_Empty = 627,
			Error_Configuration_Not_Supported = 628,
			Error_Patient_DOB_Format_Wrong = 629,
			Error_InvalidOximeterBluetoothAddress = 630,
			Error_ExpectedPathNotSet = 631,
			Error_DirectoryIsNotEmpty = 632,
			Error_SettingCulture = 633,
			Error_RequiredParameterMissing = 634,
			Error_PluginNotFound = 635,
			Error_CloudTaskError = 636,
			Error_CloudTaskMethodNotFound = 637,
			Error_Configuration_Invalid = 638,
			Error_RecordingIsTooShort = 639,

			Error_StartOnBeltsNotSupported = 640,

			Error_NotSupportedOnThisVersion = 641;
	}

	/// <summary>
	/// Command-line switch literals. Each starts with a slash and most are lowercase, but
	/// DateOfBirth is "/DOB". Several constant names differ from their text: SignalsToExport is
	/// "/signals", SingleSessionSignal is "/onlyexportsignalswithsinglesession", Autodetect is
	/// "/autodetectdevice" and TxLinkAddCertificateToStore is "/txlinkaddrootcert". Refer to the
	/// constant rather than guessing the text from its name.
	/// </summary>
	public static class LorvitorSwitches
	{
		/// <summary>
		/// Switches are grouped loosely by feature: recording and analysis input; output and raw
		/// files; device download and patient details; graph, export and report outputs; settings
		/// import; device configuration and oximeter pairing; signal and event export; and the SSI
		/// options.
		/// </summary>
		public const string
		Recording = "/recording",
		Analysis = "/analysis",
		ArousalTool = "/arousaltool",
		ConfigFile = "/configfile",
		
		Output = "/output",
		RawFilesPath = "/rawfilespath",
		ConvertRawFiles = "/convertrawfiles",
		
		Device = "/device",
		Download = "/download",
		Patient = "/patient",
		FirstName = "/firstname",
		LastName = "/lastname",
		ID = "/id",
		DateOfBirth = "/DOB",
		Eject = "/eject",

		Graph = "/graph",
		Export = "/export",
		Report = "/report",
		
		Statistics = "/statistics",
		
		Culture = "/culture",

		ImportSettings = "/importsettings",
		ImportDataBase = "/importdatabase",
		ImportPluginId = "/importpluginid",
		
		Preferences = "/preferences",

		PrintPlugins = "/printplugins",
		
		Scan = "/scan",
		
		SetConfiguration = "/setconfiguration",
		Info = "/info",
		Configure = "/configure",

		SkipPressureCalibration = "/skippressurecalibrationcheck",
		StartOnBelts = "/startonbelts",
		SkipPairing = "/skippairing",
		Autodetect = "/autodetectdevice",
		OximeterPin = "/oximeterpin",
		OximeterAddress = "/oximeteraddress",

		RecordingTypeName = "/recordingtypename",
		DeviceProfileName = "/deviceprofilename",

		Logo = "/logo",

		SingleDocument = "/singledocument",

		Periods = "/periods",

		CreateRecording = "/createrecording",

		IpAddress = "/ipaddress",

		TxLinkAddCertificateToStore = "/txlinkaddrootcert",

		Details = "/details",
		ExportSignals = "/exportsignals",
		SignalsToExport = "/signals",
		SingleSessionSignal = "/onlyexportsignalswithsinglesession",
		
		Indexer = "/indexer",

		SleepTool = "/sleeptool",
		Format = "/format",
		ExportEvents = "/exportevents",

		DisableSsi = "/disablessi",
		EnableSsi = "/enablessi",
		SsiDuration = "/ssiduration";
	}

}

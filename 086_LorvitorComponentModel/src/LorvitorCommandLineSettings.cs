/*
 * Carries every option the command line can set as one flat object: paths, action flags, device,
 * recording and patient fields, cloud request fields and export choices. It holds values and
 * checks none of them. Its only logic picks the output directory, using the base path when no
 * output folder is given.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Plain property bag with public setters. The flags are independent booleans, and nothing here
    /// stops several actions, or both EnableSsi and DisableSsi, from being true at once.
    /// </summary>
    public class LorvitorCommandLineSettings
    {
        public string DevicePath { get; set; }
        public string BasePath { get; set; }
        public string AnalysisProtocol { get; set; }
        public string ExportGraphConfigurationFile { get; set; }
        /// <summary>
        /// GraphWidth is the only property with an initializer, so it starts at 700 when not set.
        /// </summary>
        public int GraphWidth { get; set; } = 700;
        public string ExportReportTemplate { get; set; }
        public string ExportReportExtension { get; set; }
        public string OutputFolder { get; set; }
        public string ExportRecordingPath { get; set; }
        public string ConfigureDevicePath { get; set; }
        public string LogoPath { get; set; }

        /// <summary>
        /// The RecordingPatient flag and the four RecordingPatient strings are separate properties.
        /// The strings are neither cleared nor checked when the flag is false.
        /// </summary>
        public bool RecordingPatient { get; set; }
        public string RecordingPatientFirstName { get; set; }
        public string RecordingPatientLastName { get; set; }
        public string RecordingPatientId { get; set; }
        public string RecordingPatientDOB { get; set; }

        public bool ShowPreferences { get; set; }
        public bool ShowInfo { get; set; }
        public bool ConfigureDevice { get; set; }
        public bool Download { get; set; }
        public bool Eject { get; set; }
        public bool DeviceScan { get; set; }
        public bool ExportRecording { get; set; }
        public bool Analyze { get; set; }
        public bool ExportStatistics { get; set; }
        public bool ExportImages { get; set; }
        public bool UseOutputFolder { get; set; }
        public bool AutoDetectDevice { get; set; }
        public bool ExportReport { get; set; }
        public bool ExportGraph { get; set; }
        public bool ExportEvents { get; set; }
        public string ExportEventsScoring { get; set; }

        /// <summary>
        /// The lists have no initializer, so each stays null until assigned, and any code that
        /// iterates over them has to handle null.
        /// </summary>
        public List<string> BiPolarChannelsConfigurations { get; set; }
        public List<string> ExgChannelsConfigurations { get; set; }
        public string OximeterAddress { get; set; }
        public string OximeterPin { get; set; }

        public string RecordingTypeName { get; set; }
        public string RecordingId { get; set; }
        public string RecordSound { get; set; }
        public string PressureType { get; set; }
        public string BatteryType { get; set; }
        /// <summary>
        /// Duration, NumberOfNights, StartTime, PatientWeight, PatientHeight and similar values are
        /// held as strings, so nothing here checks their format or range.
        /// </summary>
        public string Duration { get; set; }
        public string StartTime { get; set; }
        public bool StartOnBelts { get; set; }
        public string NumberOfNights { get; set; }

        public string PatientId { get; set; }
        public string PatientName { get; set; }
        public string PatientDateOfBirth { get; set; }
        public string PatientGender { get; set; }
        public string PatientWeight { get; set; }
        public string PatientHeight { get; set; }
        public string PatientSid { get; set; }
        public string PatientAddress { get; set; }
        public string PatientCity { get; set; }
        public string PatientState { get; set; }
        public string PatientPostalCode { get; set; }
        public string PatientPhone { get; set; }
        public string PatientEmail { get; set; }

        public string DeviceProfileName { get; set; }

        public bool SkipPairing { get; set; }
        public bool SkipPressureCalibration { get; set; }
        public bool SingleDocumentExport { get; set; }
        /// <summary>
        /// Periods is also null until assigned.
        /// </summary>
        public List<Period> Periods { get; set; }
        public string RawFilesPath { get; set; }
        public bool ConvertRawFiles { get; set; }
        public string Culture { get; set; }

        public string ConfigurationKeyValue { get; set; }
        public bool SetConfiguration { get; set; }
        public bool ImportSettings { get; set; }
        public string ImportDatabase { get; set; }
        public string ImportPluginId { get; set; }
        public bool CloudCommand { get; set; }

        public string Url { get; set; }
        public string ActionName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string AuthToken { get; set; }
        public string TaskId { get; set; }
        public string DestinationFolder { get; set; }
        public string CloudOximeterData { get; set; }
        public string JsonInput { get; set; }

        public string ProcessName { get; set; }
        public string CloudProcessId { get; set; }
        public string CloudPatientId { get; set; }
        public string CloudPatientMr { get; set; }
        public string ReasonToEndProcess { get; set; }
        public string CloudPatientHeight { get; set; }
        public string CloudPatientWeight { get; set; }
        public string DateString { get; set; }
        public string ConfigFilePath { get; set; }
        public bool RunArousalTool { get; set; }
        public bool PrintPlugins { get; set; }

        public bool CreateDummyRecording { get; set; }
        public string DummyRecordingMetadataFilePath { get; set; }

        public bool RunTxLinkAddCert { get; set; }
        public string IpAddress { get; set; }

        public bool Details { get; set; }
        public bool ExportSignal { get; set; }
        public string SignalsToExport { get; set; }
        public bool OnlyExportSignalsWithASingleSession { get; set; }
        /// <summary>
        /// TimeZone defaults to null, not to the local time zone.
        /// </summary>
        public System.TimeZoneInfo TimeZone { get; set; }
        public bool RunIndexer { get; set; }
        public bool RunSleepTool { get; set; }

        public string Format { get; set; }
        public bool DisableSsi { get; set; }
        public bool EnableSsi { get; set; }
        public string SsiDuration { get; set; }

        /// <summary>
        /// Returns OutputFolder, or BasePath when OutputFolder is null or empty. For example,
        /// OutputFolder "" with BasePath "base" gives "base". If both are unset, the result is
        /// null.
        /// </summary>
        public string GetOutputDirectory()
        {
            // A whitespace-only OutputFolder is not empty, so it is returned unchanged.
            if (string.IsNullOrEmpty(this.OutputFolder))
                return this.BasePath;
            return this.OutputFolder;
        }
    }
}

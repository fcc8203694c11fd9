/*
 * Carries every option from the Lorvitor command line and works out where output files go. The
 * flags choose which tasks run, and the string values feed those tasks. GetExportDirectory builds
 * on GetOutputDirectory, which falls back to the recording folder.
 */
using System.IO;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// Settings parsed from the "/lorvitor" switches. Switch flags are true when present. Path
    /// values are empty rather than null once parsed.
    /// </summary>
    internal class LorvitorCommandSettings
    {
        public LorvitorCommandSettings()
        {
            // The 700 default stays when /graphwidth is absent, has other than one value, or is
            // not a number.
            GraphWidth = 700;
        }

        #region Scan Options

        public string DevicePath { get; set; }
        /// <summary>
        /// Comes from /recording. The error log is written here, and this is also the fallback
        /// output folder.
        /// </summary>
        public string BasePath { get; set; }
        public string StudyID { get; set; }

        #endregion
        #region Analysis Options

        public string AnalysisProtocol { get; set; }

        #endregion

        #region Export Options
        
        public string ExportGraphTemplate { get; set; }
        public string ExportReportTemplate { get; set; }
        public string ExportReportExtension { get; set; }
        public string OutputFolder { get; set; }

        #endregion

        public bool ShowPreferences
        {
            get;
            set;
        }
        
        public bool ShowInfo
        {
            get;
            set;
        }

        public bool ConfigureDevice
        {
            get;
            set;
        }


        public bool Download
        {
            get;
            set;
        }
        public bool Eject
        {
            get;
            set;
        }
        public bool DeviceScan
        {
            get;
            set;
        }

        public bool IgnoreUpright
        {
            get;
            set;
        }

        public bool ExportRecording
        {
            get;
            set;
        }

        public string ExportRecordingPath { get; set; }

        public string ConfigureDevicePath { get; set; }

        public bool Analyze
        {
            get;
            set;
        }

        public bool ExportStatistics
        {
            get;
            set;
        }

        public bool ExportImages
        {
            get;
            set;
        }

        public bool UseOutputFolder
        {
            get;
            set;
        }

        public bool AutoDetectDevice
        {
            get;
            set;
        }

        public bool ExportReport
        {
            get;
            set;
        }

        public bool ExportGraph
        {
            get;
            set;
        }

        public int GraphWidth
        {
            get;
            set;
        }

        public string LogoPath
        {
            get;
            set;
        }

        /// <summary>
        /// Uses /output when it gave a value, otherwise the recording folder. For example, with no
        /// /output and a recording in "rec", the result is "rec".
        /// </summary>
        public string GetOutputDirectory()
        {
            if (!string.IsNullOrEmpty(OutputFolder))
            {
                return OutputFolder;
            }

            return BasePath;
        }

        /// <summary>
        /// An explicit /export path wins. Otherwise the file is "Data.edf" in the output directory,
        /// so /output "out" gives "out\Data.edf".
        /// </summary>
        public string GetExportDirectory()
        {
            if (!string.IsNullOrEmpty(ExportRecordingPath))
            {
                return ExportRecordingPath;
            }

            return Path.Combine(GetOutputDirectory(), "Data.edf");
        }
    }
}

using Microsoft.Extensions.Logging;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.A1;
using QuadeZo.QuadeZo.T3;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.FileFormat;
using System.IO.Abstractions;
using System.Text;
using System.Xml;
using Constants = Lorvitor.ComponentModel.Constants;

namespace MiniUi.Core.Helpers
{
    /// <summary>
    /// Helper class for device utility functions is extracted here for code-reusability.
    /// </summary>
    public class LorvitorDeviceUtilitiesHelper
    {
        /// <summary>
        /// Both fields are set only by Initialize and used with !, so Initialize must run before
        /// any method here.
        /// </summary>
        private static ILogger<LorvitorDeviceUtilitiesHelper>? _logger;
        private static IFileSystem? _fileSystem;

        /// <summary>
        /// Initialize the helper before use.
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="fileSystem"></param>
        public static void Initialize(ILogger<LorvitorDeviceUtilitiesHelper> logger, IFileSystem fileSystem)
        {
            _logger = logger;
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Configure the device, to create a schedule, save patient information, string template, and biocal settings.
        /// </summary>
        /// <param name="device">The device to configure.</param>
        /// <param name="recordingTemplate">A recording template containing schedules and other information.</param>
        /// <param name="configurationVersion">The configure version of the device, this will determine which files to copy.</param>
        /// <param name="subjectInfo">Patient information.</param>
        /// <param name="bioCalibrationManager">Handles bio calibration settings for the device.</param>
        /// <param name="timeZone">The device timezone.</param>
        /// <param name="recTempXml">Optional RecTemp XML.</param>
        /// <param name="recordingId">Optional recording ID. If a value is provided, it will be set in the recording template. If not set, a new Guid will be generated and set in the recording template.</param>
        /// <returns></returns>
        public static async Task ConfigureDevice(IDownloadDevice device, RecordingTemplate recordingTemplate,
            SetupParserVersion configurationVersion, ISubjectInfo subjectInfo, IBioCalibrationManager bioCalibrationManager,
            TimeZoneInfo timeZone, string? recTempXml = null, string? recordingId = null)
        {
            // Only the device is checked; a null template, subject or manager fails later inside
            // the calls that use them.
            ArgumentNullException.ThrowIfNull(device, nameof(device));
            
            //  Setup temp, and clean up after us
            var tempPath = CreateTempPath();
            // CreateTempPath returns an empty string if creating the folder fails, so this check
            // retries the creation.
            if (!_fileSystem!.Directory.Exists(tempPath))
            {
                _fileSystem.Directory.CreateDirectory(tempPath);
            }

            // Converted before the ID is set and before serializing, so both SETUP.INI and
            // TEMPLATE.XML describe the device-compatible template.
            device.ConvertTemplateToDeviceCompatibility(recordingTemplate);

            // Any existing RecordingID on the template is always replaced: by the given ID or by a
            // fresh Guid.
            recordingTemplate.RecordingID = recordingId ?? Guid.NewGuid().ToString();

            // Write the template to disk, depending on the platform
            // If we're going to copy via configuration files it needs to be an actual file
            _logger!.LogInformation("Create setup ini file");
            var tmpIniFileName = _fileSystem.Path.Combine(tempPath, "SETUP.INI");
            var tmpXmlFileName = _fileSystem.Path.Combine(tempPath, "TEMPLATE.XML");

            // Create/write ini file
            var ini = new SetupParser().FromTemplate(recordingTemplate, configurationVersion);
            // An empty INI means the template could not be mapped for this configuration version,
            // so nothing is written to the device.
            if (string.IsNullOrEmpty(ini)) throw new ArgumentException("Invalid device profile.");

            // SETUP.INI is written as ASCII; non-ASCII characters in the template become '?' in
            // the file.
            _fileSystem.File.WriteAllText(tmpIniFileName, ini, Encoding.ASCII);
            _fileSystem.File.WriteAllText(tmpXmlFileName, recordingTemplate.ToXML());

            var tempPatientInfoFile = string.Empty;
            try
            {
                // Newer configuration versions use a different patient info file name
                tempPatientInfoFile = _fileSystem.Path.Combine(tempPath, (int)configurationVersion > (int)SetupParserVersion.V2 ? "PATINF.NPF" : "PatientInfo.npf");
                _fileSystem.File.WriteAllText(tempPatientInfoFile, LorvitorPatientInfo.ToEncryptedString(subjectInfo));
            }
            catch (Exception exception)
            {
                // A failed write is logged but not rethrown, and tempPatientInfoFile may already
                // hold the path, so the upload below can still be attempted.
                _logger!.LogError(exception, "Error while writing to patient information file");
            }

            // Remove previous study files from the device
            device.DeleteStudyFilesOnDevice();

            // Upload the config files to the device
            _logger!.LogInformation("Copy setup files to the device");
            device.CopyFileToConfig(tmpIniFileName, "SETUP.INI", false);
            device.CopyFileToConfig(tmpXmlFileName, "TEMPLATE.XML", false);
            // The target name must match the one chosen when writing the temp file, using the same
            // version rule.
            if (!string.IsNullOrEmpty(tempPatientInfoFile)) device.CopyFileToConfig(tempPatientInfoFile, (int)configurationVersion > (int)SetupParserVersion.V2 ? "PATINF.NPF" : "PatientInfo.npf", false);

            // Update info on templates tablets etc
            _logger!.LogInformation("Update info on templates tablets etc.");
            // Only V3 and V4 take the compressed RECTEMP and BIOCAL files.
            if (configurationVersion is SetupParserVersion.V3 or SetupParserVersion.V4)
            {
                CopyConfigurationFilesToDevice(recTempXml, bioCalibrationManager, device);
            }

            // Null leaves the device clock untouched; otherwise the local time is converted into
            // the device's time zone.
            DateTime? now = Constants.Settings.SynchronizeT3Time ? TimeZoneInfo.ConvertTime(DateTime.Now, timeZone) : null;
            // Null when the template has no schedule or the first schedule has no real start time.
            var scheduleTime = GetRecordingStartTime(recordingTemplate);

            // Synchronize clock and schedule the recording
            await device.SetDeviceClockAndScheduleRecording(now, scheduleTime);

            // clean up
            _fileSystem.Directory.Delete(tempPath, true);
        }

        /// <summary>
        /// Create a folder we as temporary storage
        /// </summary>
        /// <returns></returns>
        public static string CreateTempPath()
        {
            // A random file name with its dot removed, e.g. "abcd1234.xyz" becomes "abcd1234xyz",
            // gives a unique folder name.
            var path = _fileSystem!.Path.GetTempPath();
            path = _fileSystem.Path.Combine(path, _fileSystem.Path.GetRandomFileName().Replace(".", ""));
            try
            {
                _fileSystem.Directory.CreateDirectory(path);
            }
            catch
            {
                // Callers get an empty string rather than an exception when the folder cannot be
                // created.
                return string.Empty;
            }

            return path;
        }

        /// <summary>
        /// Copies the recording template xml and biocal settings to the device.
        /// </summary>
        /// <param name="recTempXml">This is the serialized xml of the device's recording template.</param>
        /// <param name="bioCalibrationManager">A service with access to bio calibration procedures.</param>
        /// <param name="downloadableDevice"></param>
        public static void CopyConfigurationFilesToDevice(string? recTempXml, IBioCalibrationManager bioCalibrationManager, IDownloadDevice downloadableDevice)
        {
            // This is a list of all the configuration files we want to write, with the GZIP file version
            // If we want to add new configuration copy files to device, add to this list as well, file name and Func for the content value
            var configurationFiles = new Dictionary<string, Func<string>>
            {
                {
                    "RECTEMP.GZ",
                    () => recTempXml ?? string.Empty
                },
                {
                    "BIOCAL.GZ",
                    () => GetBioCalibrationsAsXml(bioCalibrationManager)
                }
            };

            // Save.
            var tmpHardDrive = CreateTempPath();
            try
            {
                //save all the configuration files to the device
                foreach (var item in configurationFiles)
                {
                    var file = item.Key;
                    var get = item.Value;

                    // Each file is compressed with ZipUtilities before upload; an exception stops
                    // the loop, so later files are skipped.
                    BufferToConfig(ZipUtilities.CreateZipBuffer(get()), _fileSystem!.Path.Combine(tmpHardDrive, file), downloadableDevice);
                }
            }
            catch (Exception exception)
            {
                _logger!.LogError(exception, "Error while copying configuration files to the device");
                throw;
            }
        }

        /// <summary>
        /// Create a file, based on a string.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="filePath"></param>
        /// <param name="donloadDevice"></param>
        private static void BufferToConfig(byte[] buffer, string filePath, IDownloadDevice donloadDevice)
        {
            // CreateNew throws if the file already exists, which aborts the remaining files in the
            // caller's loop.
            using (var fileStream = _fileSystem!.FileStream.New(filePath, FileMode.CreateNew, FileAccess.ReadWrite))
            {
                fileStream.Write(buffer, 0, buffer.Length);
            }

            // The device-side name is the temp file's own name, so the dictionary key controls it.
            donloadDevice.CopyFileToConfig(filePath, _fileSystem.Path.GetFileName(filePath), false);
        }

        /// <summary>
        /// Checks the recording template for if a start time has been configured, and returns a DateTime if it exists.
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public static DateTime? GetRecordingStartTime(RecordingTemplate template)
        {
            // No schedules means no scheduled start.
            if (!template.Schedules.Any()) return null;

            var directive = template.Schedules.First().Start;

            // DateTime.MinValue marks a duration-only schedule with an immediate start, so it maps
            // to null.
            return (directive > DateTime.MinValue) ? directive : null;
        }

        /// <summary>
        /// Creates a XML string from sensor settings existing on a device.
        /// </summary>
        /// <param name="sensors">Sensor configurations existing on device.</param>
        /// <returns>XML string containing sensor settings or empty string if no sensor configuration could be found.</returns>
        public static string GetSensorsAsXml(ISensors sensors)
        {
            var textWriter = new StringWriter();
            var xmlWriter = new XmlTextWriter(textWriter);

            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("Sensors");

            // Add each sensor as raw XML
            foreach (var sensor in sensors.Items)
            {
                // Each sensor's XML is inserted raw and unescaped, so it must already be
                // well-formed.
                xmlWriter.WriteRaw(sensor.ToXML());
            }

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();

            // The StringWriter is UTF-16, so the declaration states encoding="utf-16".
            return textWriter.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Creates a XML string from bio calibrations or empty string if no bio calibrations exists.
        /// </summary>
        /// <param name="bioCalibrationManager">Bio calibration manager with access to the bio calibrations available on device.</param>
        /// <returns>XML string containing bio calibration settings or empty string if no bio calibrations could be found.</returns>
        public static string GetBioCalibrationsAsXml(IBioCalibrationManager bioCalibrationManager)
        {
            var textWriter = new StringWriter();
            var xmlWriter = new XmlTextWriter(textWriter);

            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("Procedures");

            var procedures = bioCalibrationManager.LoadProcedures(); //get the procedures

            // With no procedures the result is still a document with an empty Procedures element,
            // not an empty string.
            foreach (BioCalibrationProcedure procedure in procedures)
            {
                BioCalibrationStep[] steps = bioCalibrationManager.GetStepsForProcedure(procedure); //for each procedure get the steps

                xmlWriter.WriteStartElement("Procedure");
                xmlWriter.WriteElementString("Name", procedure.Name);

                foreach (BioCalibrationStep bioCalibrationStep in steps)
                {
                    xmlWriter.WriteStartElement("Step");
                    xmlWriter.WriteElementString("ID", bioCalibrationStep.ID);
                    xmlWriter.WriteElementString("Action", bioCalibrationStep.Step);
                    xmlWriter.WriteElementString("Result", bioCalibrationStep.Result);

                    // A Channels element is written only when there is at least one channel; null
                    // and empty arrays produce none.
                    if (bioCalibrationStep.Channels != null && bioCalibrationStep.Channels.Length >= 1)
                    {
                        xmlWriter.WriteStartElement("Channels");

                        foreach (var channel in bioCalibrationStep.Channels)
                        {
                            xmlWriter.WriteElementString("Channel", channel);
                        }
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();

            return textWriter.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Returns a string fallback for some duplicated Lorvitor T3 & A1 device IDs.
        /// </summary>
        /// <param name="deviceId">The device id, used to determine where to fallback.</param>
        /// <returns></returns>
        public static string GetDeviceFallBackId(string deviceId)
        {
            // Only the three "S" IDs are mapped; any other ID is returned unchanged.
            return deviceId switch
            {
                "TelmeTec.T3SDevice" => "TelmeTec.T3Device",
                "TelmeTec.A1SDevice" => "TelmeTec.A1Device",
                "TelmeTec.A1SOnlineDevice" => "TelmeTec.A1OnlineDevice",
                _ => deviceId
            };
        }

        /// <summary>
        /// Attempts to read a recording template from a TEMPLATE.XML file on a device. If no file can be
        /// located, a SETUP.INI file is read to create the template. If neither file can be found the return value is null.
        /// </summary>
        /// <param name="device">A device with a configuration.</param>
        /// <returns>Instance of RecordingTemplate if file could be located on the device, otherwise returns null.</returns>
        public static RecordingTemplate? ReadRecordingTemplateFromDevice(IDownloadDevice? device)
        {
            if (device == null)
            {
                return null;
            }

            RecordingTemplate? recTemplate = null;

            using (var deviceStream = device.GetFileStream("TEMPLATE.XML"))
            {
                // A missing TEMPLATE.XML falls through to SETUP.INI; an empty one does too, since
                // it leaves recTemplate null.
                if (deviceStream != null)
                {
                    var templateString = deviceStream?.GetStringFromStream();
                    recTemplate = string.IsNullOrEmpty(templateString) ? null : RecordingTemplate.FromXml(templateString!);
                }
            }

            if (recTemplate == null)
            {
                using (var deviceStream = device?.GetFileStream("SETUP.INI"))
                {
                    if (deviceStream != null)
                    {
                        var templateString = deviceStream?.GetStringFromStream();
                        // The device's current template supplies the device type needed to parse
                        // the INI.
                        recTemplate = new SetupParser().ToTemplate(templateString, device?.RecordingTemplate.DeviceType);
                    }
                }
            }

            return recTemplate;
        }

        /// <summary>
        /// Reads the contents of the SETUP.INI file of a binded device based on the filesOnDevice enumerable and the device extension object.
        /// </summary>
        /// <param name="device">A device with methods to fetch extension objects.</param>
        public static string GetSetupIniContent(IDownloadDevice? device)
        {
            // Matching is on the file name alone, ignoring case and folder.
            var setupFilePath = device?.FilesOnDevice.FirstOrDefault(f => _fileSystem!.Path.GetFileName(f).Equals("SETUP.INI", StringComparison.InvariantCultureIgnoreCase));
            if (setupFilePath == null)
            {
                return string.Empty;
            }

            var fileName = _fileSystem!.Path.GetFileName(setupFilePath);
            string fileContent;

            // T3 devices are read from their local Path, A1 WPD devices through a device stream,
            // others straight from the listed path.
            switch (device)
            {
                case LorvitorT3DownloadDevice t3Device:
                    setupFilePath = _fileSystem.Path.Combine(t3Device.Path, fileName);
                    fileContent = _fileSystem.File.ReadAllText(setupFilePath);
                    break;
                case LorvitorA1WPDDownloadableDevice nA1wdDevice:
                    {
                        using var setupIniFile = nA1wdDevice.GetFileStream(fileName);
                        var setupIniFileLength = nA1wdDevice.GetFileStreamLength(fileName);
                        var buffer = new byte[setupIniFileLength];
                        // A single Read call; fewer bytes returned leaves trailing zero bytes,
                        // which decode as '\0' characters.
                        setupIniFile.Read(buffer, 0, (int)setupIniFileLength);
                        var content = Encoding.UTF8.GetString(buffer);
                        fileContent = content;
                        break;
                    }
                default:
                    fileContent = _fileSystem!.File.ReadAllText(setupFilePath);
                    break;
            }

            return fileContent;
        }
    }
}

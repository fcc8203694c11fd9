// Written from its caller SelectAndEditAdditionalDevice: the steps of the mini UI's helper of the same name, over
// IDownloadDevice.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;

namespace Lorvitor.DataManagementFW
{
    public static class LorvitorDeviceUtilities
    {
        /// <summary>
        /// Connects the device to the auxiliary (oximeter) device at the Bluetooth address and makes sure the
        /// oximeter's activation mode is Bluetooth: connect, wait for the connection, read the mode, set it when it
        /// differs and read it back. False for no device, a failed connection, a mode that did not stick, or any
        /// error (cancellation included).
        /// </summary>
        public static async Task<bool> ConnectAndSetBLEDeviceActivationModeAsync(IDownloadDevice device, string bluetoothAddress, CancellationToken ct)
        {
            if (device == null)
                return false;
            try
            {
                device.ConnectToAuxiliaryDevice(bluetoothAddress);
                await Task.Delay(200, ct);
                if (!await device.CheckAuxiliaryDeviceConnectionStatus(bluetoothAddress, ct))
                    return false;

                if (await device.GetOximeterActivationMode(bluetoothAddress) == ActivationMode.BluetoothMode)
                    return true;
                device.SetOximeterActivationMode(ActivationMode.BluetoothMode, bluetoothAddress);
                await Task.Delay(200, ct);
                return await device.GetOximeterActivationMode(bluetoothAddress) == ActivationMode.BluetoothMode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // The members below (written from their callers in DeviceUIHandler and OnlineRecordingUtilities
        // and the configuration dialogs) follow DeviceHelper and LorvitorDeviceUtilitiesHelper (MiniUiCore, outside Core).

        /// <summary>
        /// The parser version of a download device's files from its id and firmware version (Unknown for another device,
        /// or while no firmware version is known): older T3 firmware the legacy ones, T3 PSG its own, T3S/A1S version 4,
        /// the rest version 3.
        /// </summary>
        public static SetupParserVersion GetVersionFromDevice(DeviceInformation deviceInfo)
        {
            if (!(deviceInfo is DownloadDeviceInformation device) || string.IsNullOrEmpty(device.FirmwareVersion)
                || !Version.TryParse(device.FirmwareVersion.TrimEnd('+'), out var firmware))
                return SetupParserVersion.Unknown;
            switch (deviceInfo.Id)
            {
                case "TelmeTec.T3Device":
                    if (firmware < BraneRix.DataEngine.DeviceSupport.LorvitorDeviceConstants.Versions.T3LegacyOld)
                        return SetupParserVersion.T3Legacy;
                    if (firmware < BraneRix.DataEngine.DeviceSupport.LorvitorDeviceConstants.Versions.T3LegacyNew)
                        return SetupParserVersion.T3LegacyUTC2;
                    break;
                case "TelmeTec.T3PSGDevice":
                    return SetupParserVersion.T3PSuiteLegacy;
                case "TelmeTec.T3SDevice":
                case "TelmeTec.A1SDevice":
                    return SetupParserVersion.UseMarkerInformationParser4;
            }
            return SetupParserVersion.UseMarkerInformationParser3;
        }

        /// <summary>
        /// Configures a download device for its next recording: the
        /// template made device-compatible with a new recording id, its SETUP.INI (of the device's parser version) and
        /// TEMPLATE.XML, the patient file (PATINF.NPF above V2, else PatientInfo.npf), the old study files deleted, the
        /// configuration files for V3/V4, then the clock set (to the time zone's now; local without one) and the recording
        /// scheduled at the template's first schedule's start. An empty SETUP.INI throws.
        /// </summary>
        public static async Task ConfigureDevice(IDownloadDevice device, RecordingTemplate recordingTemplate, SetupParserVersion configurationVersion,
            ISubjectInfo subjectInfo, Lorvitor.ApplicationModel.IDeviceManager deviceManager, IBioCalibrationManager bioCalibrationManager, TimeZoneInfo timeZone)
        {
            if (device == null) throw new ArgumentNullException(nameof(device));
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName().Replace(".", ""));
            System.IO.Directory.CreateDirectory(folder);
            device.ConvertTemplateToDeviceCompatibility(recordingTemplate);
            recordingTemplate.RecordingID = Guid.NewGuid().ToString();
            var ini = new BraneRix.DataEngine.DeviceSupport.SetupParser().FromTemplate(recordingTemplate, configurationVersion);
            if (string.IsNullOrEmpty(ini)) throw new ArgumentException("Invalid device profile.");
            var patientFile = (int)configurationVersion > (int)SetupParserVersion.V2 ? "PATINF.NPF" : "PatientInfo.npf";
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "SETUP.INI"), ini, System.Text.Encoding.ASCII);
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "TEMPLATE.XML"), recordingTemplate.ToXML());
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, patientFile), BraneRix.DataEngine.FileFormat.LorvitorPatientInfo.ToEncryptedString(subjectInfo));

            device.DeleteStudyFilesOnDevice();
            foreach (var name in new[] { "SETUP.INI", "TEMPLATE.XML", patientFile })
                device.CopyFileToConfig(System.IO.Path.Combine(folder, name), name, false);
            if (configurationVersion == SetupParserVersion.V3 || configurationVersion == SetupParserVersion.V4)
                CopyConfigurationFilesToDevice(deviceManager, bioCalibrationManager, device);

            var start = recordingTemplate.Schedules.FirstOrDefault()?.Start;
            await device.SetDeviceClockAndScheduleRecording(timeZone == null ? DateTime.Now : TimeZoneInfo.ConvertTime(DateTime.Now, timeZone),
                start > DateTime.MinValue ? start : null);
            System.IO.Directory.Delete(folder, true);
        }

        /// <summary>The id a second-generation recorder's templates are kept under: its first-generation twin's.</summary>
        public static string GetDeviceFallBackId(string deviceId)
        {
            switch (deviceId)
            {
                case "TelmeTec.T3SDevice": return "TelmeTec.T3Device";
                case "TelmeTec.A1SDevice": return "TelmeTec.A1Device";
                case "TelmeTec.A1SOnlineDevice": return "TelmeTec.A1OnlineDevice";
                default: return deviceId;
            }
        }

        /// <summary>
        /// Writes the device's recording templates (RECTEMP.GZ) and the bio-calibrations (BIOCAL.GZ), each gzipped, to the
        /// device's configuration; a failure stops the rest.
        /// </summary>
        public static void CopyConfigurationFilesToDevice(Lorvitor.ApplicationModel.IDeviceManager deviceManager, IBioCalibrationManager bioCalibrationManager, IDownloadDevice device)
        {
            var deviceId = (device as IDevice)?.TypeID;
            var files = new System.Collections.Generic.Dictionary<string, Func<string>>
            {
                { "RECTEMP.GZ", () => deviceManager.Templates.GetDeviceTemplatesAsXML(deviceManager.Types, deviceId) },
                { "BIOCAL.GZ", () => bioCalibrationManager.GetBioCalibrationsAsXml() }
            };
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName().Replace(".", ""));
            try
            {
                System.IO.Directory.CreateDirectory(folder);
                foreach (var file in files)
                {
                    var path = System.IO.Path.Combine(folder, file.Key);
                    System.IO.File.WriteAllBytes(path, BraneRix.DataEngine.DeviceSupport.ZipUtilities.CreateZipBuffer(file.Value()));
                    device.CopyFileToConfig(path, file.Key, false);
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>The device's templates and those the recording types name, as one RecordingTemplates document.</summary>
        public static string GetDeviceTemplatesAsXML(this Lorvitor.ApplicationModel.IRecordingTemplates templates, Lorvitor.ApplicationModel.IRecordingTypes types, string deviceId)
        {
            var named = new System.Collections.Generic.HashSet<string>(types.Items.Where(t => t.DeviceAndTemplateIds != null).SelectMany(t => t.DeviceAndTemplateIds.Values));
            var chosen = templates.FindForDevice(deviceId).Concat(templates.Items.Where(t => named.Contains(t.TemplateID))).Distinct();
            return WriteXml("RecordingTemplates", w => { foreach (var template in chosen) w.WriteRaw(template.ToXML()); });
        }

        /// <summary>The sensors, each as its own XML, in one Sensors document.</summary>
        public static string GetSensorsAsXml(this ISensors sensors)
        {
            return WriteXml("Sensors", w => { foreach (var sensor in sensors.Items) w.WriteRaw(sensor.ToXML()); });
        }

        /// <summary>The bio-calibration procedures with their steps (ID, action, result, channels).</summary>
        public static string GetBioCalibrationsAsXml(this IBioCalibrationManager bioCalibrationManager)
        {
            return WriteXml("Procedures", w =>
            {
                foreach (var procedure in bioCalibrationManager.LoadProcedures())
                {
                    w.WriteStartElement("Procedure");
                    w.WriteElementString("Name", procedure.Name);
                    foreach (var step in bioCalibrationManager.GetStepsForProcedure(procedure))
                    {
                        w.WriteStartElement("Step");
                        w.WriteElementString("ID", step.ID);
                        w.WriteElementString("Action", step.Step);
                        w.WriteElementString("Result", step.Result);
                        if (step.Channels != null && step.Channels.Length >= 1)
                        {
                            w.WriteStartElement("Channels");
                            foreach (var channel in step.Channels)
                                w.WriteElementString("Channel", channel);
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
            });
        }

        private static string WriteXml(string root, Action<System.Xml.XmlWriter> body)
        {
            var text = new System.IO.StringWriter();
            var xml = new System.Xml.XmlTextWriter(text);
            xml.WriteStartDocument();
            xml.WriteStartElement(root);
            body(xml);
            xml.WriteEndElement();
            xml.WriteEndDocument();
            return text.ToString();
        }
    }
}

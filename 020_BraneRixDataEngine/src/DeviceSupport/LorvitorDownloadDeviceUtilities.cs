/*
 * Recognises a removable volume as a download device by its DEVICE.INI and builds a
 * DownloadDeviceInformation from it. GetDeviceInfoIfExists rejects volumes that are not devices or
 * are command drives. GetDeviceInfoFromIni then opens the INI, and GetDeviceInfoBasedOnModel maps
 * DeviceInfo:Type to a device ID, pairs it with a command drive found by serial, and reads status
 * and recording ID from files on the volume. Most helpers swallow IO errors and answer false or an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.IniFile;
using Lorvitor.CommonStrings;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class LorvitorDownloadDeviceUtilities
    {
        /// <summary>
        /// Reads DeviceInfo:SerialNumber. A null model, or a missing section or key, yields an
        /// empty string rather than null.
        /// </summary>
        public static string GetDownloadDeviceSerial(IniModel model)
        {
            if ((model != null) && model.Contains("DeviceInfo"))
            {
                IniRoot deviceInfoSection = model["DeviceInfo"];

                if (deviceInfoSection.Contains("SerialNumber"))
                {
                    return deviceInfoSection["SerialNumber"].Value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Same lookup pattern for DigitalBoard:Firmware.
        /// </summary>
        public static string GetDownloadDeviceFirmwareVersion(IniModel model)
        {
            if ((model != null) && model.Contains("DigitalBoard"))
            {
                IniRoot deviceInfoSection = model["DigitalBoard"];

                if (deviceInfoSection.Contains("Firmware"))
                {
                    return deviceInfoSection["Firmware"].Value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// True when at least one .nif, .naf or .ndf file sits directly in path. A missing or
        /// unreadable directory counts as false.
        /// </summary>
        private static bool ContainsStudy(string path)
        {
            try
            {
                return (Directory.GetFiles(path, "*.nif").Length > 0) ||
                    (Directory.GetFiles(path, "*.naf").Length > 0) ||
                    (Directory.GetFiles(path, "*.ndf").Length > 0);
            }
            catch
            {
            }

            return false;
        }

        private static bool IsRecordingPending(string path)
        {
            try
            {
                // Pending means no nsf file is present and SETUP.INI is present.
                return (Directory.GetFiles(path, "*.nsf").Length == 0) &&
                    (Directory.GetFiles(path, "SETUP.INI").Length == 1);
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// ContainsStudy wins: a folder with a study file and also SETUP.INI without any .nsf
        /// reports ContainsStudy, not ReadyToRecord.
        /// </summary>
        public static DownloadStatus GetStatus(string path)
        {
            if (ContainsStudy(path))
            {
                return DownloadStatus.ContainsStudy;
            }
            else if (IsRecordingPending(path))
            {
                return DownloadStatus.ReadyToRecord;
            }
            else
            {
                return DownloadStatus.Idle;
            }
        }

        /// <summary>
        /// A1, T3S and A1S setups separate key and value with '=', while T3 uses ';'. The type is
        /// upper-cased first, so "a1s" matches, and any other type gets an empty ID.
        /// </summary>
        public static string GetRecordingId(string driveName, string deviceType)
        {
            switch (deviceType.ToUpper())
            {
                case "A1":
                case "T3S":
                case "A1S":
                    return GetRecordingId(driveName, '=');

                case "T3":
                    return GetRecordingId(driveName, ';');

                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns the text after the first separator on the first line that starts with
        /// "recording" in any case and contains the separator. Example: "Recording=42" gives "42",
        /// "RecordingId=7=x" gives "7", and "Recording = 42" gives " 42" because nothing is
        /// trimmed.
        /// </summary>
        private static string GetRecordingId(string driveName, char separator)
        {
            string recordingId;

            try
            {
                string filePath = Path.Combine(driveName, "SETUP.INI");

                if (File.Exists(filePath))
                {
                    List<string> stringList = new List<string>();
                    stringList.AddRange(File.ReadLines(filePath));

                    foreach (string[] parts in from line in stringList.Where(line => line.StartsWith("recording", StringComparison.CurrentCultureIgnoreCase)) select line.Split(separator) into parts where parts.Length > 1 select parts)
                    {
                        return parts[1];
                    }
                }
            }
            catch
            {
            }

            recordingId = "";
            return recordingId;
        }

        /// <summary>
        /// Name and Provider are always set, Path only when non-empty, and then every INI item is
        /// stored under a "Section:Item" key.
        /// </summary>
        public static void PopulatePropertyBag(PropertyBag properties, string name, string provider, string path, IniModel deviceModel)
        {
            properties["Name"] = name;
            properties["Provider"] = provider;

            if (!string.IsNullOrEmpty(path))
            {
                properties["Path"] = path;
            }

            if (deviceModel != null)
            {
                foreach (IniRoot section in deviceModel)
                {
                    int deviceIndex = 0; // Track number bluetooth devices for adding an index to the e.g. BTDeviceName and BTRSSI:

                    foreach (IniItem iniItem in section)
                    {
                        string key = section.Name + ":" + iniItem.Name;

                        if (iniItem.Name == "BTDevice") // This is the case for e.g. BTDevice1, BTDevice2, ... , BTDevice10
                        {
                            key += deviceIndex.ToString();
                        }

                        properties[key] = iniItem.Value;
                        // The counter advances for every item, not only BTDevice ones, so the
                        // suffix is the item's zero-based position in its section. Example: a
                        // BTDevice as the third item of section BT gets the key "BT:BTDevice2".
                        deviceIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null unless volume is a removable drive with a DEVICE.INI whose DiskType:Type is
        /// not "Command".
        /// </summary>
        public static DownloadDeviceInformation GetDeviceInfoIfExists(string volume)
        {
            var updateMode = VolumeIsDevice(volume) && !VolumeIsCommandDrive(volume);

            if (!updateMode) { return null;  }

            return GetDeviceInfoFromIni(volume);
        }

        /// <summary>
        /// Works on any folder path, not only drive roots. A null model, or one with no sections,
        /// gives null.
        /// </summary>
        public static DownloadDeviceInformation GetDeviceInfoFromIni(string path)
        {
            var deviceIniFilePath = GetDeviceIniFilePath(path);
            var model = Lorvitor.ComponentModel.IniFile.IniFile.Open(deviceIniFilePath);
            return ((model != null) && (model.Count > 0)) ? GetDeviceInfoBasedOnModel(path, model) : null;
        }

        /// <summary>
        /// Returns null when DeviceInfo or its Type key is missing, or when the type is not A1,
        /// A1S, T3 or T3S. It also returns null when DiskType exists, no command drive with the
        /// same serial is mounted, and the volume itself is a device.
        /// </summary>
        private static DownloadDeviceInformation GetDeviceInfoBasedOnModel(string volume, IniModel model)
        {
            if (!model.Contains("DeviceInfo")) { return null; }

            var deviceInfoSection = model["DeviceInfo"];
            if ((deviceInfoSection == null) || (!deviceInfoSection.Contains("Type"))) { return null; }

            var deviceIniParseResult = DeviceIniParser.Parse(model);

            var deviceType = deviceIniParseResult.DeviceType;

            DownloadDeviceInformation downloadDevice = null;

            // Matching is done on the upper-cased type, but TypeName and the recording ID lookup
            // below get the spelling from the INI.
            switch (deviceType.ToUpper())
            {
                case ("A1"):

                    downloadDevice = new DownloadDeviceInformation
                    {
                        Id = "TelmeTec.A1Device",
                        Name = Strings.LorvitorA1,
                    };
                    break;

                case ("A1S"):

                    downloadDevice = new DownloadDeviceInformation
                    {
                        Id = "TelmeTec.A1SDevice",
                        Name = Strings.LorvitorA1S,
                    };
                    break;

                case ("T3"):

                    downloadDevice = new DownloadDeviceInformation
                    {
                        Id = "TelmeTec.T3Device",
                        Name = Strings.LorvitorT3
                    };
                    break;

                case ("T3S"):

                    downloadDevice = new DownloadDeviceInformation
                    {
                        Id = "TelmeTec.T3SDevice",
                        Name = Strings.LorvitorT3S
                    };
                    break;

                default:
                    break;
            }

            if (downloadDevice == null) { return null; }

            downloadDevice.TypeName = deviceType;

            if (model.Contains("DiskType"))
            {
                var commandDriveLetter = FindCommandDrive(model);
                // When the volume is not a removable device, for example a copied folder, a
                // missing command drive is tolerated and CommandDriveName stays null.
                if ((commandDriveLetter == null) && VolumeIsDevice(volume)) { return null; }

                downloadDevice.CommandDriveName = commandDriveLetter;
            }

            Version version;
            // A missing or unparsable hardware version becomes new Version(), that is 0.0.
            var hardwareVersion = Version.TryParse(deviceIniParseResult.HardwareVersion, out version) ? version : new Version();

            downloadDevice.Serial = deviceIniParseResult.DeviceSerial;
            downloadDevice.Category = DeviceCategory.LorvitorDevice;
            downloadDevice.DownloadStatus = GetStatus(volume);
            downloadDevice.FirmwareVersion = deviceIniParseResult.FirmwareVersion;
            downloadDevice.RecordingID = GetRecordingId(volume, deviceType);
            downloadDevice.HardwareVersion = hardwareVersion;
            downloadDevice.IsLicensed = deviceIniParseResult.IsLicensed;
            downloadDevice.DriveName = volume;
            downloadDevice.Model = model;
            downloadDevice.ConnectionType = ConnectionType.Unknown;

            return downloadDevice;
        }

        /// <summary>
        /// Scans every mounted drive for a command drive whose DEVICE.INI carries the same
        /// DeviceInfo:SerialNumber, using an exact, case-sensitive comparison. It returns that
        /// drive's root name, or null when the model has no serial or nothing matches.
        /// </summary>
        private static string FindCommandDrive(IniModel model)
        {
            var serialNumber = model.Find("DeviceInfo")?.Find("SerialNumber")?.Value;
            if (serialNumber == null) { return null; }

            var volumes = DriveInfo.GetDrives();
            foreach (var drive in volumes)
            {
                var volume = drive.Name;
                if (!VolumeIsCommandDrive(volume)) { continue; }

                var deviceIniFilePath = GetDeviceIniFilePath(volume);
                var volumeModel = Lorvitor.ComponentModel.IniFile.IniFile.Open(deviceIniFilePath);
                var volumeSerial = volumeModel.Find("DeviceInfo")?.Find("SerialNumber")?.Value;

                if (volumeSerial == serialNumber)
                {
                    return volume;
                }
            }

            return null;
        }

        public static bool VolumeIsDevice(string volume)
        {
            // Only removable drives qualify; the volume must also exist and hold DEVICE.INI at its
            // root.
            var driveInfo = new DriveInfo(volume);
            if (driveInfo.DriveType == DriveType.Removable)
            {
                var iniPath = GetDeviceIniFilePath(volume);
                if (Directory.Exists(volume) && File.Exists(iniPath))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool VolumeIsCommandDrive(string volume)
        {
            // Opens DEVICE.INI again even when the caller already has it. The drive is a command
            // drive only when DiskType:Type equals "Command" exactly, case-sensitive.
            if (!VolumeIsDevice(volume)) { return false; }

            var deviceIniFilePath = GetDeviceIniFilePath(volume);
            var model = Lorvitor.ComponentModel.IniFile.IniFile.Open(deviceIniFilePath);

            var diskFinder = model.Find("DiskType");
            var diskType = diskFinder?.Find("Type").Value;
            if ((diskType == null) || (diskType != "Command")) { return false; }
            return true;
        }

        private static string GetDeviceIniFilePath(string volume)
        {
            return Path.Combine(volume, "DEVICE.INI");
        }
    }
}

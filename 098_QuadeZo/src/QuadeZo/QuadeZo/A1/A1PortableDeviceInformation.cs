/*
 * Presents a connected A1 portable device as downloadable device information. The constructor
 * lists the files of the root and /Data folders by object id, then sets identity fields from
 * DEV_INFO.INI. Template, model, recording id and subject info are each read lazily through
 * GetFileStream and cached once non-null. DownloadStatus is inferred only from file-name suffixes.
 * ClearCache drops every cache and re-reads identity, and Dispose releases the device.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.IniFile;
using Lorvitor.ComponentModel.Extensions;
using QuadeZo.QuadeZo.Common;
using Lorvitor.PortableDevices;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.DeviceSupport.Common;
using BraneRix.DataEngine.FileFormat;
using Lorvitor.CommonStrings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace QuadeZo.QuadeZo.A1
{
    public class A1PortableDeviceInformation : DownloadDeviceInformation, IDisposable
    {
        /// <summary>
        /// Keyed by device object id, with name and size as the value. Files of the same name in
        /// root and /Data are both kept.
        /// </summary>
        private readonly Dictionary<string, (string name, long fileSize)> _files = new Dictionary<string, (string name, long fileSize)>();

        private Device portableDevice;
        private RecordingTemplate _template;
        private string _recordingID;
        private ISubjectInfo _subjectInfo;

        public A1PortableDeviceInformation(Device portableDevice)
        {
            this.portableDevice = portableDevice;
            // Listing the files first lets InitializeDeviceInfo find DEV_INFO.INI in the already
            // filled dictionary.
            PopulateFileInfo();
            InitializeDeviceInfo();
        }

        ~A1PortableDeviceInformation()
        {
            // Dispose suppresses finalization only when it actually releases a device, so this
            // runs for instances never disposed.
            this.Dispose();
        }

        /// <summary>
        /// Initializes basic information such as device name, category and properties
        /// </summary>
        private void InitializeDeviceInfo()
        {
            // The template read from WOZSETUP.INI names the online device's type instead (below).
            Id = DeviceUtilities.DeviceIDs.LorvitorA1_Device_ID;
            Name = Strings.LorvitorA1;
            Category = DeviceCategory.Sensor;
            // The DeviceModel getter parses DEV_INFO.INI into Model when Model is null, so this
            // stores that parsed value. It is null when the file is absent.
            Model = DeviceModel;

            // Serial and firmware version come from that model, so they depend on DEV_INFO.INI
            // having been found.
            Serial = LorvitorDownloadDeviceUtilities.GetDownloadDeviceSerial(DeviceModel);
            FirmwareVersion = LorvitorDownloadDeviceUtilities.GetDownloadDeviceFirmwareVersion(DeviceModel);
            DriveName = string.Empty;
            LorvitorDownloadDeviceUtilities.PopulatePropertyBag(Properties, Name, LorvitorDeviceType.WOZA1, DriveName, DeviceModel);
        }

        public Stream GetDestinationStream(string path, long length, bool allowOverwrite)
        {
            // Hands back the device's own write stream; length and overwrite flag pass through
            // unchanged.
            return portableDevice.OpenWrite(path, length, allowOverwrite);
        }

        /// <summary>
        /// Populates the internal file info structure by enumerating the files of the root and Data folders.
        /// </summary>
        private void PopulateFileInfo()
        {
            // Cleared first so repeated calls do not hit duplicate keys on Add.
            _files.Clear();

            // Any exception, such as a missing folder or a duplicate id, ends the listing and
            // keeps whatever entries were already added.
            try
            {
                var root = portableDevice.GetRootStorageObjectFromPath("/");

                if (root != null)
                {
                    foreach (var file in root.GetFiles("*.*"))
                    {
                        _files.Add(file.Id, (file.Name, file.FileSize));
                    }
                }

                var dataFolder = portableDevice.GetRootStorageObjectFromPath("/Data");

                if (dataFolder != null)
                {
                    foreach (var file in dataFolder.GetFiles("*.*"))
                    {
                        _files.Add(file.Id, (file.Name, file.FileSize));
                    }
                }
            }
            catch
            {

            }
        }

        public RecordingTemplate RecordingTemplate
        {
            get
            {
                // Only a non-null template is cached. With neither file present, every access
                // reads the device again and returns null.
                if (_template != null)
                    return _template;

                var streamWozSetup = GetFileStream("WOZSETUP.INI");

                if (streamWozSetup != null)
                {
                    var setupParser = new SetupParser();
                    // The setup parser is given the online A1 device's type name for the template
                    // it builds.
                    _template = setupParser.ToTemplate(streamWozSetup.ReadAllText(Encoding.UTF8), typeof(LorvitorA1OnlineDevice).FullName);
                    streamWozSetup.Close();
                }

                var streamRecordingTemplateXml = GetFileStream("recordingtemplate.xml");
                RecordingTemplate recordingTemplate = null;

                if (streamRecordingTemplateXml != null)
                {
                    recordingTemplate = RecordingTemplate.FromXml(streamRecordingTemplateXml.ReadAllText(Encoding.UTF8));
                    streamRecordingTemplateXml.Close();
                }

                // Only XML: the XML template is used. Both files: the setup template is kept, its
                // Tags are replaced by the XML tags and the XML properties are added to it. Only
                // setup: it is used as is.
                if (_template == null && recordingTemplate != null)
                {
                    _template = recordingTemplate;
                }
                else if (_template != null && recordingTemplate != null)
                {
                    _template.Tags = recordingTemplate.Tags;
                    _template.Properties.Add(recordingTemplate.Properties);
                }

                return _template;
            }
        }

        public IniModel DeviceModel
        {
            get
            {
                // Model lives in the base class, so ClearCache resetting it to null forces a fresh
                // parse here.
                if (Model != null)
                    return Model;

                var stream = GetFileStream("DEV_INFO.INI");

                if (stream != null)
                {
                    Model = Lorvitor.ComponentModel.IniFile.IniFile.ParseTextContent(stream.ReadAllText());
                    stream.Close();
                }

                return Model;
            }
        }

        public override string RecordingID
        {
            get
            {
                if (!string.IsNullOrEmpty(_recordingID))
                    return _recordingID;

                // The RecordingTemplate getter already caches into _template; this only fetches it
                // when nothing is cached yet.
                if (_template == null)
                {
                    _template = RecordingTemplate;

                    if (_template == null)
                    {
                        // An empty string, not null, signals that no template could be read.
                        return string.Empty;
                    }
                }

                // If the template has no RecordingID, _recordingID stays empty and the template is
                // asked again on the next access.
                _recordingID = _template.RecordingID;

                return _recordingID;
            }
        }

        public ISubjectInfo SubjectInfo
        {
            get
            {
                if (_subjectInfo != null)
                    return _subjectInfo;

                var stream = GetFileStream(@"SUBJECT_INFO.INI");

                if (stream != null)
                {
                    try
                    {
                        // The file content is decrypted by FromEncryptedString. An exception
                        // reaches the caller, but the finally still closes the stream, and a null
                        // result is retried on the next access.
                        _subjectInfo = LorvitorPatientInfo.FromEncryptedString(stream.ReadAllText(Encoding.UTF8));
                    }
                    finally
                    {
                        stream.Close();
                    }
                }

                return _subjectInfo;
            }
        }

        private Dictionary<string, (string name, long fileSize)> Files
        {
            get
            {
                // An empty dictionary means "not listed yet", so a device with no files in either
                // folder is listed again on every access.
                if (_files.Any())
                {
                    return _files;
                }
                PopulateFileInfo();
                return _files;
            }
        }

        public IDeviceStream GetFileStream(string path)
        {
            foreach (var file in Files)
            {
                // Matches on file name alone, ignoring case and folder, so "woz.ini" finds
                // "WOZ.INI" in either root or /Data. The first entry the enumeration reaches wins.
                if (string.Equals(file.Value.name, path, StringComparison.OrdinalIgnoreCase))
                {
                    // The caller owns the returned stream and must close it; the known file size
                    // goes along with it.
                    return new BraneRix.DataEngine.DeviceSupport.DeviceStream(portableDevice.OpenReadObject(file.Key), file.Value.fileSize);
                }
            }

            return null;
        }

        public void Dispose()
        {
            // A second call does nothing. Afterwards PortableDeviceId, GetFileStream and
            // GetDestinationStream need the released device, so use them before Dispose.
            if (this.portableDevice != null)
            {
                this.portableDevice.Dispose();
                this.portableDevice = null;
                GC.SuppressFinalize(this);
            }
        }

        public void ClearCache()
        {
            _template = null;
            _recordingID = null;
            Model = null;
            // Emptying the file list makes the next Files access list the device again.
            _files.Clear();
            _subjectInfo = null;

            // Model is now null, so this re-reads DEV_INFO.INI, which in turn re-lists the files
            // through Files.
            InitializeDeviceInfo();
        }

        public override DownloadStatus DownloadStatus
        {
            get
            {
                // Completion is checked first, so a finished signal file wins over a leftover
                // .XXXX file. Example: only "R1WOZ.INI.SIGNAL.DAT.XXXX" gives Resume, and adding
                // "R1WOZ.INI.SIGNAL.DAT" gives Downloaded.
                if (IsDownloadCompleted())
                {
                    return DownloadStatus.Downloaded;
                }
                if (IsDownloadInProgress())
                {
                    return DownloadStatus.Resume;
                }
                else
                {
                    return DownloadStatus.NotDownloaded;
                }
            }
        }

        private bool IsDownloadCompleted()
        {
            foreach (var file in Files.Values)
            {
                // Both sides are lower-cased, so the suffix test ignores case. Either a WOZ or a
                // TEMP finished signal file counts as complete.
                if (file.name.ToLower().EndsWith("WOZ.INI.SIGNAL.DAT".ToLower()))
                {
                    return true;
                }
                else if (file.name.ToLower().EndsWith("TEMP.INI.SIGNAL.DAT".ToLower()))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsDownloadInProgress()
        {
            try
            {
                bool isFoundXXXX = false;
                bool isFoundSIGNALDAT = false;

                foreach (var file in Files.Values)
                {
                    if (file.name.ToLower().EndsWith("WOZ.INI.SIGNAL.DAT".ToLower()))
                    {
                        isFoundSIGNALDAT = true;
                        continue;
                    }
                    // A name ending in .XXXX does not end in "woz.ini.signal.dat", so the two
                    // checks never match the same file.
                    if (file.name.ToLower().EndsWith("WOZ.INI.SIGNAL.DAT.XXXX".ToLower()))
                    {
                        isFoundXXXX = true;
                        continue;
                    }
                }
                // True only when an .XXXX file exists without a finished WOZ signal file. TEMP
                // files are not considered here.
                return (!isFoundSIGNALDAT && isFoundXXXX);
            }
            catch
            {
                // Do nothing
            }
            return false;
        }

        /// <summary>
        /// Enumerates the filenames on the device.
        /// </summary>
        public string[] FilesOnDevice => Files.Values.Select(p => p.name).ToArray();

        public long GetFileStreamLength(string path)
        {
            foreach (var file in Files)
            {
                if (string.Equals(file.Value.name, path, StringComparison.OrdinalIgnoreCase))
                {
                    return file.Value.fileSize;
                }
            }
            // Returns 0 both for a missing file and for an empty one.
            return 0;
        }

        public long RecordingSize
        {
            get
            {
                long size = 0;
                // Sums every listed file in root and /Data, including setup and info files, not
                // just signal data.
                foreach (var file in Files.Values)
                {
                    try
                    {
                        size += file.fileSize;
                    }
                    catch
                    {
                       // nothing here
                    }
                }
                return size;
            }
        }

        public string PortableDeviceId => this.portableDevice.Id;

        /// <summary>True when the (removed) device is this one: same device id (vendor, product and serial).</summary>
        public bool DeviceMatches(Device device)
        {
            // After Dispose this device's reference is null, so the result is always false.
            return device != null && this.portableDevice != null && device.Id == this.portableDevice.Id;
        }
    }
}

/*
 * Treats a drive or folder holding a recorder's files as a downloadable device. On construction
 * and on ClearCachedValues it reads the setup, template, configuration and patient-info files into
 * a recording template, INI model, recording ID and subject info. DownloadToRecording, run inline
 * by Download or on a worker thread by DownloadAsync, copies service files into the recording's
 * storage folder. It then hands the info-extension files to RecordingDownloaderVersion3 through a
 * RecordingWriter and reports progress through DownloadStatusChanged. CancelDownload signals that
 * worker through _cancelDownload and the downloader, then joins the thread or aborts it. Other
 * members adapt channel templates, derive status, periods and sizes from the files on the drive,
 * write command files, and copy or delete files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.IniFile;
using Lorvitor.DeviceFrameworkCore;
using QuadeZo.QuadeZo.Common.Constants;
using QuadeZo.QuadeZo.Common.fx;
using QuadeZo.QuadeZo.Common.os;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.DeviceSupport.Common;
using DeviceCommand = Lorvitor.ComponentModel.DeviceCommand;
using BraneRix.DataEngine.FileFormat;
using ArgumentException = System.ArgumentException;
using Path = System.IO.Path;

namespace QuadeZo.QuadeZo.Common
{
    public class LorvitorDownloadDevice : DeviceBase, IDownloadDevice
    {
        /// <summary>
        /// INI model from the constructor's device info; GetDeviceInfo replaces it whenever a
        /// configuration file can be opened.
        /// </summary>
        private IniModel _model;
        protected DriveInfo _driveInfo;
        /// <summary>
        /// Volatile because a worker thread started by DownloadAsync sets it while the Status
        /// getter may read it on another thread.
        /// </summary>
        protected volatile DownloadStatus _status;
        /// <summary>
        /// Set by CancelDownload and read by the download thread after each service file is copied.
        /// </summary>
        protected bool _cancelDownload;
        protected Thread _downloadThread;
        protected bool _isDownloading;
        protected bool _isMerging;
        protected RecordingWriter _writer;
        /// <summary>
        /// Live only while DownloadToRecording runs past the service-file copy; the finally block
        /// nulls it again, so CancelDownload and the progress handler see null outside that window.
        /// </summary>
        protected RecordingDownloaderVersion3 _downloader;
        /// <summary>
        /// Source of the name, ID, serial, firmware, hardware version and the data and command
        /// drive paths used throughout.
        /// </summary>
        private DownloadDeviceInformation _originalDeviceArgumentConstructor;
        private readonly string _name;
        private readonly string _typeID;

        public LorvitorDownloadDevice(DownloadDeviceInformation deviceInfo)
        {
            _originalDeviceArgumentConstructor = deviceInfo;
            _model = deviceInfo.Model;
            _name = _originalDeviceArgumentConstructor.Name;
            _typeID = _originalDeviceArgumentConstructor.Id;
            // Must run after the fields above are set, because Initialise reads DriveName and
            // TypeID from them.
            Initialise(deviceInfo.DriveName);
        }

        public IRecording Recording { get; set; }

        private void Initialise(string driveName)
        {
            // DriveInfo reduces the name to its root, so the comparison below tells a bare drive
            // root apart from any other configured path.
            _driveInfo = new DriveInfo(driveName);
            SetIsLocal(!_driveInfo.Name.Equals(_originalDeviceArgumentConstructor.DriveName, StringComparison.OrdinalIgnoreCase));
            // Parsing comes before populating the property bag so the bag is filled from the
            // freshly parsed configuration model.
            GetDeviceInfo();

            LorvitorDownloadDeviceUtilities.PopulatePropertyBag(Properties, Name, Provider, string.Empty, _model);
        }

        private bool isLocal;

        protected bool IsLocal
        {
            get { return isLocal; }
        }

        private void SetIsLocal(bool val)
        {
            isLocal = val;
        }

        /// <summary>
        /// Either branch yields the configured drive name up to letter case, because the non-local
        /// branch is taken only when DriveInfo's root name and DriveName compare equal ignoring
        /// case.
        /// </summary>
        private string GetPath()
        {
            if (!IsLocal)
                return _driveInfo.Name;
            else
                return _originalDeviceArgumentConstructor.DriveName;
        }

        public override bool DynamicTemplate { get { return true; } }

        public override string Name
        {
            get { return _name; }
        }

        public override string TypeID
        {
            get { return _typeID; }
        }

        /// <summary>
        /// Read from the SerialNumber key of the Root1 section of the INI model; an empty string
        /// when the model, section or key is absent.
        /// </summary>
        public override string Serial
        {
            get
            {
                if (_model != null && _model.Contains(@"Root1"))
                {
                    var root = _model["Root1"];
                    if (root.Contains(@"SerialNumber"))
                        return root[@"SerialNumber"].Value;
                }

                return string.Empty;
            }
        }

        public override Version Version { get { return new Version(1, 0, 0); } }
        public override DeviceCategory Category { get { return DeviceCategory.Imported; } }

        protected override void OnSaveSettings(PropertyBag properties)
        {
            LorvitorDownloadDeviceUtilities.PopulatePropertyBag(properties, Name, Provider, string.Empty, _model);
        }

        /// <summary>
        /// Copies stored name, version, firmware, serial and licence values from the property bag
        /// into the info object.
        /// </summary>
        protected override void OnPopulateDeviceInfo(IDeviceInfo info)
        {
            Initialise(info as DeviceInfo);
        }

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        protected string _recordingId = string.Empty;

        public event EventHandler<DeviceRebootedEventArgs> DeviceRebooted;

        public event EventHandler<DownloadEventArgs> DownloadStatusChanged;

        /// <summary>
        /// Drops the lazily loaded periods, events and template, then rereads every file from the
        /// drive, so later getters rebuild from current contents.
        /// </summary>
        public void ClearCachedValues()
        {
            BaseClearCachedValues();
            _recordingPeriods = null;
            _eventsFromLog = null;
            RecordingTemplate = null;
            Initialise(_driveInfo.Name);
        }

        /// <summary>
        /// Runs the whole download on the caller's thread; CancelDownload has no effect here
        /// because it only acts on a live _downloadThread.
        /// </summary>
        public void Download()
        {
            if (Recording == null)
                return;

            _isDownloading = true;
            _cancelDownload = false;

            DownloadToRecording(Recording);
        }

        /// <summary>
        /// Returns immediately; completion and failure are reported only through
        /// DownloadStatusChanged. The started thread is kept so CancelDownload can join or abort
        /// it.
        /// </summary>
        public virtual void DownloadAsync()
        {
            if (Recording == null)
                return;

            _isDownloading = true;
            _cancelDownload = false;

            _downloadThread = new Thread(DownloadToRecording);
            _downloadThread.Start(Recording);
        }

        protected void RaiseDeviceRebooted(string message)
        {
            DeviceRebooted?.Invoke(this, new DeviceRebootedEventArgs(message));
        }

        /// <summary>
        /// Takes object so it can serve as a ParameterizedThreadStart. Only a non-IRecording
        /// argument sets the sticky Failed status; every other failure is reported through events
        /// and DownloadWasCancelled instead.
        /// </summary>
        private void DownloadToRecording(object downloadObject)
        {
            var recording = downloadObject as IRecording;
            if (recording == null)
            {
                _status = DownloadStatus.Failed;
                return;
            }

            try
            {
                RaiseDownloadStatusChanged(0.0, 0.0, DownloadMessages.InProgress, DownloadMessages.NONE);
                var sourceDirectory = Path;
                var destinationDirectory = recording.Info.Storage.Directory;

                _log.Debug(sourceDirectory + @" > " + destinationDirectory);

                // Yields six source/destination pairs built from the service file names in
                // GetDownloadFilesList.
                var sourceDestinationNames = GetDownloadFilesList(sourceDirectory, destinationDirectory);

                for (var i = 0; i < sourceDestinationNames.Count(); i++)
                {
                    // Errors are caught per file, so one missing or already existing destination
                    // (File.Copy here does not overwrite) is logged and the loop moves on to the
                    // next file.
                    try
                    {
                        // Skips the copy when source and destination are the same path, ignoring
                        // case.
                        if (sourceDestinationNames[i].Item1.Equals(sourceDestinationNames[i].Item2, StringComparison.OrdinalIgnoreCase))
                            continue;

                        if (File.Exists(sourceDestinationNames[i].Item1))
                            File.Copy(sourceDestinationNames[i].Item1, sourceDestinationNames[i].Item2);

                        // Cancellation is checked only between files; while merging, cancellation
                        // is still reported as download complete with merging.
                        if (_cancelDownload)
                        {
                            if (IsMerging)
                                RaiseDownloadStatusChanged(100, -1, DownloadMessages.DownloadComplete, DownloadMessages.Merging);
                            else
                                RaiseDownloadStatusChanged(0.0, -1, DownloadMessages.Cancelled, DownloadMessages.NONE);
                            return;
                        }
                    }
                    catch (Exception exc)
                    {
                        _log.Error(Strings.LorvitorDownloadDevice_DownloadToRecording_Error_Error, exc);
                    }
                }

                ZipUtilities.TryZipLogFilesToDestination(sourceDirectory, destinationDirectory);

                // The filter matches on the name ending with a dot plus the info extension. With
                // no such file the method returns after logging, before any writer or downloader
                // is created and without a completion event.
                var allServiceFiles = Directory.GetFiles(GetPath()).Where(d => d.EndsWith("." + Extensions.Info)).ToList();
                if (!allServiceFiles.Any())
                {
                    _log.Debug(Strings.LorvitorDownloadDevice_DownloadToRecording_NoFileDownloaded + GetPath());
                    return;
                }

                _writer = new RecordingWriter(Recording);
                var deviceInformation = new DeviceInformation
                                        {
                                            Name = _originalDeviceArgumentConstructor.Name,
                                            Id = _originalDeviceArgumentConstructor.Id,
                                            Serial = _originalDeviceArgumentConstructor.Serial,
                                            FirmwareVersion = _originalDeviceArgumentConstructor.FirmwareVersion,
                                            ConnectionType = _originalDeviceArgumentConstructor.ConnectionType
                                        };
                _writer.AddDevice(deviceInformation);
                _downloader = new RecordingDownloaderVersion3(_writer, _originalDeviceArgumentConstructor.Id, _originalDeviceArgumentConstructor.Serial, _originalDeviceArgumentConstructor.HardwareVersion);
                // Progress from the downloader is forwarded by downloader_ProgressUpdate only
                // while data is still being downloaded.
                _downloader.ProgressUpdate += downloader_ProgressUpdate;

                var files = new Dictionary<string, long>();
                // Maps each info file's full path to its byte length; GetFileStream is passed as
                // the opener, and Path.Combine inside it keeps these absolute paths unchanged.
                allServiceFiles.ForEach(d => files.Add(d, GetFileStreamLength(d)));

                _downloader.DownloadRecordingTo(files, recording, GetFileStream);
                // Success is reported as complete with merging; otherwise the message depends on
                // IsMerging, which callers may set while a download is in progress.
                if (_downloader.IsDownloadSuccessful)
                    RaiseDownloadStatusChanged(100, -1, DownloadMessages.DownloadComplete, DownloadMessages.Merging);
                else
                {
                    if (IsMerging)
                        RaiseDownloadStatusChanged(100, -1, DownloadMessages.DownloadComplete, DownloadMessages.Merging);
                    else
                        RaiseDownloadStatusChanged(0.0, -1, DownloadMessages.Cancelled, DownloadMessages.NONE);
                }
            }
            catch (LicenseException exc)
            {
                // A missing licence is reported as a cancellation flagged PatientIDEncrypted
                // rather than through the generic error path below.
                recording.DownloadWasCancelled = true;
                _log.Error(@"DownloadToRecording Error - Missing required device licence", exc);
                RaiseDownloadStatusChanged(0.0, -1, DownloadMessages.Cancelled, DownloadMessages.PatientIDEncrypted);
            }
            catch (Exception exc)
            {
                recording.DownloadWasCancelled = true;
                _log.Error(Strings.LorvitorDownloadDevice_DownloadToRecording_Error, exc);
                if (IsMerging)
                    RaiseDownloadStatusChanged(100, -1, DownloadMessages.DownloadComplete, DownloadMessages.Merging);
                else
                    RaiseDownloadStatusChanged(0.0, -1, DownloadMessages.Cancelled, DownloadMessages.NONE);
            }
            finally
            {
                // Runs on every exit, including the early returns, so IsDownloading clears and
                // every signal of the recording is marked offline.
                _isDownloading = false;
                _downloader = null;

                if (recording.Signals != null)
                    foreach (var signal in recording.Signals)
                        signal.IsOnline = false;
            }
        }

        #region Methods for known file types

        public virtual bool CheckDriveFormatValid()
        {
            return true;
        }

        public virtual void FormatDrives()
        {
        }

        public virtual IEnumerable<ChannelTemplate> GetCoreChannels()
        {
            return new List<ChannelTemplate>
                   {
                           SignalUtilities.GetAbdomenRawChannel(),
                           SignalUtilities.GetThoraxRawChannel(),
                           SignalUtilities.GetAccelerationXChannel(),
                           SignalUtilities.GetAccelerationYChannel(),
                           SignalUtilities.GetAccelerationZChannel(),
                           SignalUtilities.GetRecorderLightChannel(),
                           SignalUtilities.GetCoreVoltageChannel(),
                           SignalUtilities.GetBatteryVoltageChannel(),
                           SignalUtilities.GetDeviceCurrentChannel(),
                           SignalUtilities.GetAudioVolumeChannel()
                   };
        }

        public virtual ChannelTemplate GetNasalPressureChannel()
        {
            return SignalUtilities.GetRawNasalPressureChannel();
        }

        public virtual ChannelTemplate GetMaskPressureChannel()
        {
            return SignalUtilities.GetRawMaskPressureChannel();
        }

        public virtual ChannelTemplate GetAudioChannel()
        {
            return SignalUtilities.GetAudioChannel();
        }

        public virtual IEnumerable<ChannelTemplate> GetMaskAndNasalPressureChannels()
        {
            return new List<ChannelTemplate>
                   {
                           SignalUtilities.GetRawPressureChannel()
                   };
        }

        /// <summary>
        /// Replaces device channels in the template with this device's set. Mic, flow and
        /// mask-pressure presence is captured first because those names are in the removal list
        /// below. For example, a template with Flow but no MaskPressure or Mic ends with the core
        /// channels plus the nasal pressure channel.
        /// </summary>
        public virtual void ConvertTemplateToDeviceCompatibility(RecordingTemplate template)
        {
            if (template == null)
                return;

            var hasMicChannel = template.Channels.FindByName(GenericConstants.ChannelName.Mic) != null;
            var hasNasalPressureChannel = template.Channels.FindByName(BaseConstants.ChannelName.Flow) != null || template.Channels.FindByName(BaseConstants.ChannelName.FlowTemp) != null;
            var hasMaskPressureChannel = template.Channels.FindByName(BaseConstants.ChannelName.MaskPressure) != null || template.Channels.FindByName(BaseConstants.ChannelName.MaskPressureTemp) != null;

            var coreChannelNames = new List<string>
                                    {
                                            GenericConstants.ChannelName.BatteryVoltage,
                                            GenericConstants.ChannelName.CoreVoltage,
                                            GenericConstants.ChannelName.AccelerationX,
                                            GenericConstants.ChannelName.AccelerationXOrig,
                                            GenericConstants.ChannelName.AccelerationY,
                                            GenericConstants.ChannelName.AccelerationYOrig,
                                            GenericConstants.ChannelName.AccelerationZ,
                                            GenericConstants.ChannelName.AccelerationZOrig,
                                            GenericConstants.ChannelName.ChestResp,
                                            GenericConstants.ChannelName.ABDResp,
                                            BaseConstants.ChannelName.Flow,
                                            BaseConstants.ChannelName.MaskPressure,
                                            GenericConstants.ChannelName.DeviceMic,
                                            GenericConstants.ChannelName.RecorderLight,
                                            GenericConstants.ChannelName.DeviceCurrent,
                                            GenericConstants.ChannelName.AudioVolume,
                                            GenericConstants.ChannelName.VrefO2All,
                                            GenericConstants.ChannelName.Mic,
                                            GenericConstants.ChannelName.VrefO2,
                                            BaseConstants.ChannelName.FlowTemp,
                                            BaseConstants.ChannelName.MaskPressureTemp,
                                            GenericConstants.ChannelName.AmbientLight,
                                            GenericConstants.ChannelName.AmbientLightChange,
                                            GenericConstants.ChannelName.DeviceL1Alt,
                                            GenericConstants.ChannelName.DeviceL2Alt,
                                            GenericConstants.ChannelName.DeviceR1Alt,
                                            GenericConstants.ChannelName.DeviceR2Alt,
                                            GenericConstants.ChannelName.DevicePVT,
                                            GenericConstants.ChannelName.PitchRate,
                                            GenericConstants.ChannelName.RollRate,
                                            GenericConstants.ChannelName.YawRate,
                                            GenericConstants.ChannelName.DevicePressure
                                    };

            // Looks up each known name once; names not present give null and are filtered out.
            var channelsToRemove = coreChannelNames.Select(s => template.Channels.FindByName(s)).Where(c => c != null);
            // ToList materialises the matches before removing, since the lazy query reads the
            // collection being changed.
            channelsToRemove.ToList().ForEach(c => template.Channels.Remove(c));

            template.Channels.AddRange(GetCoreChannels());

            // Only for the sleep-study profile type, every ExG-sourced channel is swapped for its
            // bipolar mapping; the ToList snapshot allows removing and adding while iterating.
            if (TypeID.Equals(DeviceConstants.DeviceProfileType.SleepStudy))
            {
                foreach (var ecgChannel in template.Channels.Where(d => d.Source.IsExgSignalSource()).ToList())
                {
                    template.Channels.Remove(ecgChannel);
                    template.Channels.Add(SignalUtilities.MapExgChannelToBipolarChannel(ecgChannel));
                }
            }

            if (hasMicChannel)
                template.Channels.Add(SignalUtilities.GetAudioChannel());

            // Exactly one of these three branches applies when at least one pressure channel was
            // present; with neither, no pressure channel is added.
            if (hasNasalPressureChannel && hasMaskPressureChannel)
                template.Channels.AddRange(GetMaskAndNasalPressureChannels());

            if (hasNasalPressureChannel && !hasMaskPressureChannel)
                template.Channels.Add(GetNasalPressureChannel());

            if (!hasNasalPressureChannel && hasMaskPressureChannel)
                template.Channels.Add(GetMaskPressureChannel());
        }

        /// <summary>
        /// Searches only the top level of the device folder; throws if the folder is missing, which
        /// HasFiles and HasData catch.
        /// </summary>
        protected string[] GetFiles(string searchCriteria)
        {
            return Directory.GetFiles(GetPath(), searchCriteria);
        }

        private static List<Tuple<string, string>> GetDownloadFilesList(string sourceDirectory, string destinationDirectory)
        {
            var fileServiceNames = new List<string>
                                   {
                                           Extensions.Info,
                                           BaseConstants.Files.PatientInfo,
                                           FileNames.Setup,
                                           FileNames.Configuration,
                                           FileNames.DeviceEventsLog,
                                           Extensions.Log
                                   };

            // Joins with a backslash by string concatenation, so paths follow Windows separators;
            // each tuple is (source, destination).
            return fileServiceNames.Select(s => Tuple.Create(sourceDirectory + "\\" + s, destinationDirectory + "\\" + s)).ToList();
        }

        /// <summary>
        /// Does nothing unless an async download thread is alive. The flag is set before asking the
        /// downloader to cancel, so the copy loop and the downloader both stop. The thread gets
        /// three seconds, then is aborted and given five more.
        /// </summary>
        public void CancelDownload()
        {
            if (_downloadThread == null || !_downloadThread.IsAlive)
                return;

            _cancelDownload = true;

            _downloader?.CancelDownload();

            if (_downloadThread != null && _downloadThread.IsAlive)
                if (!_downloadThread.Join(3000))
                {
                    _downloadThread.Abort();
                    _downloadThread.Join(5000);
                }
        }

        /// <summary>
        /// Failed is sticky once set. Otherwise files matching the has-files pattern win as
        /// HasData, a lone setup file with no log-pattern files counts as Configured, and anything
        /// else, including an unreadable folder, is NoData.
        /// </summary>
        public DownloadStatus Status
        {
            get
            {
                if (_status == DownloadStatus.Failed)
                    return _status;

                if (HasFiles())
                    return DownloadStatus.HasData;

                if (HasData())
                    return DownloadStatus.Configured;

                return DownloadStatus.NoData;
            }
        }

        public string RecordingID
        {
            get { return _recordingId; }
        }

        private bool driveHasCorruptFile;

        public bool DriveHasCorruptFile
        {
            get { return driveHasCorruptFile; }
        }

        #endregion

        #region IDevice Implementation

        /// <summary>
        /// Null until first read; ClearCachedValues resets it.
        /// </summary>
        private Periods _recordingPeriods;

        /// <summary>
        /// Loaded on first access. It stays null if both sources fail, so the next read tries
        /// again.
        /// </summary>
        public Periods RecordingPeriods
        {
            get
            {
                if (_recordingPeriods == null)
                    LoadDevicePeriods();
                return _recordingPeriods;
            }
        }

        private DeviceEvent[] _eventsFromLog;

        public DeviceEvent[] EventsFromLog
        {
            // Parsed from the device events log on first access and cached; an exception is not
            // cached and reaches the caller.
            get { return _eventsFromLog ?? (_eventsFromLog = GetEventsFromLog()); }
        }

        /// <summary>
        /// Prefers periods derived from the device events log. A null or empty result, or any
        /// exception, falls back to RecordingDownloaderVersion2, and errors there are swallowed.
        /// </summary>
        private void LoadDevicePeriods()
        {
            try
            {
                try
                {
                    var devicePeriods = new InMemoryDeviceEvents(EventsFromLog).GetPeriods();
                    if (devicePeriods != null && !devicePeriods.IsEmpty)
                    {
                        _recordingPeriods = devicePeriods;
                        return;
                    }
                }
                catch
                {
                }

                _recordingPeriods = RecordingDownloaderVersion2.GetDownloadPeriods(this);
            }
            catch
            {
            }
        }

        public string Path
        {
            get { return _originalDeviceArgumentConstructor.DriveName; }
        }

        protected string CommandPath { get { return _originalDeviceArgumentConstructor.CommandDriveName; } }

        public bool IsDownloading
        {
            get { return _isDownloading; }
        }

        public bool IsMerging
        {
            get { return _isMerging; }
            set { _isMerging = value; }
        }

        private DeviceEvent[] GetEventsFromLog()
        {
            return DeviceEvents.LoadDeviceEventsFromFile(System.IO.Path.Combine(Path, FileNames.DeviceEventsLog)).ToArray();
        }

        protected virtual bool ValidateProfile(string profile)
        {
            return true;
        }

        protected IniModel DeviceModel
        {
            get { return _model; }
        }

        protected DriveInfo DriveInfo
        {
            get { return _driveInfo; }
        }

        protected void RaiseDownloadStatusChanged(double progress, double totalProgress, DownloadMessages message, DownloadMessages complete)
        {
            DownloadStatusChanged?.Invoke(this, new DownloadEventArgs(progress, totalProgress, message, complete));
        }

        /// <summary>
        /// Only values stored as strings are copied; IsLicensed becomes true only for the exact
        /// text "True".
        /// </summary>
        private void Initialise(DeviceInfo downloadInfo)
        {
            var properties = Properties;

            if (Properties.ValueExists("Name", typeof(string)))
                downloadInfo.Name = (string)properties["Name"];
            if (Properties.ValueExists("Version", typeof(string)))
                downloadInfo.Version = (string)properties["Version"];
            if (Properties.ValueExists("FirmwareVersion", typeof(string)))
                downloadInfo.FirmwareVersion = (string)properties["FirmwareVersion"];
            if (Properties.ValueExists("Serial", typeof(string)))
                downloadInfo.Serial = (string)properties["Serial"];
            if (Properties.ValueExists("IsLicensed", typeof(string)))
                downloadInfo.IsLicensed = (string)properties["IsLicensed"] == "True";
        }

        private bool HasFiles()
        {
            try
            {
                return GetFiles(LorvitorFiles.HasFilesSearchPattern).Length > 0;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// True only when no file matches the log-data pattern and exactly one setup file exists,
        /// meaning the device is set up but has not recorded.
        /// </summary>
        private bool HasData()
        {
            try
            {
                return GetFiles(BaseConstants.Files.HasDataLogSearchPattern).Length == 0 && GetFiles(FileNames.Setup).Length == 1;
            }
            catch
            {
            }

            return false;
        }

        #region Private Methods

        /// <summary>
        /// Builds the template from the setup file, then overlays tags and the Resolution property
        /// from the XML template in the log-extension file. The XML template is used whole only
        /// when no setup template exists. Missing files are skipped because GetFileStream returns
        /// null.
        /// </summary>
        private void GetDeviceInfo()
        {
            // get template from recording
            var setup = GetFileStream(FileNames.Setup);
            if (setup != null)
            {
                var st = new SetupParser();
                RecordingTemplate = st.ToTemplate(setup.ReadAllText(Encoding.UTF8), TypeID);
                setup.Close();
            }
            // replace with recorded template from config
            var templateFromXml = GetFileStream(Extensions.Log);
            RecordingTemplate templateFromXml1 = null;
            if (templateFromXml != null)
            {
                templateFromXml1 = RecordingTemplate.FromXml(templateFromXml.ReadAllText(Encoding.UTF8));
                templateFromXml.Close();
            }

            if (RecordingTemplate == null && templateFromXml1 != null)
            {
                RecordingTemplate = templateFromXml1;
            }
            else if (RecordingTemplate != null && templateFromXml1 != null)
            {
                RecordingTemplate.Tags = templateFromXml1.Tags;
                if (templateFromXml1.Properties.ValueExists("Resolution"))
                    RecordingTemplate.Properties["Resolution"] = templateFromXml1.Properties["Resolution"];
            }

            var devicdeStream = GetFileStream(FileNames.Configuration);
            if (devicdeStream != null)
            {
                _model = IniFile.ParseTextContent(devicdeStream.ReadAllText());
                devicdeStream.Close();
            }

            // Leaves the previous recording ID in place when no template could be built.
            if (RecordingTemplate != null)
                _recordingId = RecordingTemplate.RecordingID;

            //get subject details
            var patientinfoStream = GetFileStream(BaseConstants.Files.PatientInfo);
            if (patientinfoStream != null)
            {
                try
                {
                    var subjectInfo = LorvitorPatientInfo.FromEncryptedString(patientinfoStream.ReadAllText(Encoding.UTF8));
                    // The first successful load is always accepted. On later reloads a different
                    // subject GUID throws, the catch below logs it, and the previously loaded
                    // subject is kept.
                    if (!string.IsNullOrEmpty(_subjectInfo?.SubjectGuid) && !_subjectInfo.SubjectGuid.Equals(subjectInfo.SubjectGuid, StringComparison.InvariantCultureIgnoreCase))
                    {
                        _log.Error(@"Subject ID mismatch: Expected '" + subjectInfo.SubjectGuid + @"' got '" + _subjectInfo.SubjectGuid);
                        throw new Exception(Strings.LorvitorDownloadDeviceGetDeviceInfo_SubjectIdMismatch_Error);
                    }
                    _subjectInfo = subjectInfo;
                }
                catch (Exception exc)
                {
                    _log.Error(Strings.LorvitorDownloadDeviceGetDeviceInfo_SubjectIdNoParse_Error, exc);
                }
                finally
                {
                    // Closed in finally so a decryption or mismatch error still releases the file.
                    patientinfoStream.Close();
                }
            }
        }

        /// <summary>
        /// Without a command drive path, reports success without ejecting; otherwise the \\?\
        /// prefix is stripped before the path is passed to the ejector.
        /// </summary>
        public virtual Task<bool> Eject(bool checkPressureCalibration)
        {
            var devicePath = _originalDeviceArgumentConstructor.CommandDriveName;

            if (string.IsNullOrEmpty(devicePath))
                return Task.FromResult(true);

            return Task.FromResult(USBDeviceEjector.EjectUSBDevice(devicePath.Replace(@"\\?\", string.Empty)));
        }

        public virtual void ConnectToAuxiliaryDevice(string bluetoothAddress)
        {
        }

        /// <summary>
        /// Auxiliary-device members here are fixed answers: connection always reports true, and the
        /// activation mode is always EitherWrist.
        /// </summary>
        public virtual Task<bool> CheckAuxiliaryDeviceConnectionStatus(string bluetoothAddress, CancellationToken ct)
        {
            return Task.FromResult(true);
        }

        public virtual void SetOximeterActivationMode(ActivationMode activationMode, string bluetoothAddress)
        {
        }

        public virtual Task<ActivationMode> GetOximeterActivationMode(string bluetoothAddress)
        {
            return Task.FromResult(ActivationMode.EitherWrist);
        }

        public virtual Task DisconnectFromAuxiliaryDevice(string bluetoothAddress)
        {
            return Task.CompletedTask;
        }

        public virtual Task SetDeviceClockAndScheduleRecording(DateTime? deviceClock, DateTime? scheduledRecordingStart)
        {
            throw new NotSupportedException();
        }

        public void SetDevices(IDevices devices)
        {
        }

        /// <summary>
        /// Returns null when the file is missing or cannot be opened; the caller owns and must
        /// close the returned stream. An open failure sets DriveHasCorruptFile, which nothing here
        /// clears.
        /// </summary>
        public IDeviceStream GetFileStream(string path)
        {
            var fullPath = System.IO.Path.Combine(GetPath(), path);
            if (File.Exists(fullPath))
            {
                try
                {
                    var stream = File.Open(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    return new DeviceStream(stream, stream.Length);
                }
                catch (IOException exc)
                {
                    _log.Error(string.Format(@"Unable to open downloaded file '{0}'. THE FILE WILL BE LOCKED - REINITIALISATION NEEDED. {1}", fullPath, exc));
                    driveHasCorruptFile = true;
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Lists top-level file paths of the configured drive name; throws if the folder does not
        /// exist.
        /// </summary>
        public string[] FilesOnDevice
        {
            get
            {
                return Directory.GetFiles(Path);
            }
        }

        private ISubjectInfo _subjectInfo;

        public ISubjectInfo SubjectInfo
        {
            get { return _subjectInfo; }
        }

        /// <summary>
        /// Expects a full path or one relative to the process working directory, not to the device
        /// folder.
        /// </summary>
        public long GetFileStreamLength(string path)
        {
            var info = new FileInfo(path);
            return info.Length;
        }

        /// <summary>
        /// Copies every non-.dat file in 4 KB blocks and reports progress as a fraction from 0 to
        /// 1. For example, with files of 6144 and 2048 bytes (total 8192), the first block reports
        /// 0.5. It returns false on a missing source, an IO error or cancellation during a copy.
        /// </summary>
        public bool StreamFilesFromDevice(string destinationFolder, IProgress<double> progress, CancellationToken token)
        {
            var fileList = FilesOnDevice.Where(f => !f.EndsWith(@".dat")).Select(System.IO.Path.GetFullPath).ToArray();

            var totalSizeInBytes = fileList.Sum(GetFileStreamLength);

            double totalBytesRead = 0;
            foreach (var file in fileList)
            {
                // This check sits outside the try below, so cancellation between files raises
                // OperationCanceledException to the caller instead of returning false.
                token.ThrowIfCancellationRequested();
                var destinationFileName = System.IO.Path.Combine(destinationFolder, System.IO.Path.GetFileName(file));
                // GetFullPath made the names absolute, so Path.Combine inside GetFileStream leaves
                // them unchanged.
                using (var readstream = GetFileStream(file))
                {
                    using (var writestream = File.Create(destinationFileName))
                    {
                        if (readstream == null)
                        {
                            writestream.Close();
                            return false;
                        }
                        var buffer = new byte[4 * 1024];
                        int read;
                        try
                        {
                            while ((read = readstream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                token.ThrowIfCancellationRequested();
                                writestream.Write(buffer, 0, read);
                                totalBytesRead += read;
                                var progressPercentage = totalBytesRead / totalSizeInBytes;
                                progress?.Report(progressPercentage);
                            }
                        }
                        catch (IOException exc)
                        {
                            _log.Error(@"StreamFilesFromDevice: " + exc.Message);
                            return false;
                        }
                        catch (OperationCanceledException)
                        {
                            _log.Debug(@"StreamFilesFromDevice: User cancelled download");
                            writestream.Close();
                            readstream.Close();
                            return false;
                        }
                        catch (Exception exc)
                        {
                            _log.Error(@"StreamFilesFromDevice: Other Exception: " + exc.Message);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the command text to a temporary file first, then replaces the command file on the
        /// command drive. It returns silently when no command drive is configured or it does not
        /// exist.
        /// </summary>
        public void SendCommand(DeviceCommand command)
        {
            var tempFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());

            File.WriteAllText(tempFileName, command.GetCommandString());

            if (_originalDeviceArgumentConstructor?.CommandDriveName == null ||
                !Directory.Exists(_originalDeviceArgumentConstructor.CommandDriveName))
                return;

            var commandFileName = System.IO.Path.Combine(_originalDeviceArgumentConstructor.CommandDriveName, FileNames.Command);
            // The existing command file is removed because the copy below does not overwrite.
            if (File.Exists(commandFileName))
                File.Delete(commandFileName);

            CopyFileWithRetry(tempFileName, commandFileName);
            File.Delete(tempFileName);
        }

        /// <summary>
        /// Tries up to four times, waiting 10 ms after each UnauthorizedAccessException; any other
        /// exception from File.Copy propagates immediately.
        /// </summary>
        private static void CopyFileWithRetry(string sourceFileName, string destinationFileName)
        {
            var attempts = 0;
            while (attempts++ <= 3)
            {
                try
                {
                    File.Copy(sourceFileName, destinationFileName);
                    return;
                }
                catch (UnauthorizedAccessException)
                {
                    Thread.Sleep(10);
                }
            }

            throw new Exception(string.Format(@"Unable to copy file after {0} attempts from '{1}' to '{2}'.", attempts, sourceFileName, destinationFileName));
        }

        public void DeleteFileFromConfig(string name)
        {
            var file = System.IO.Path.Combine(GetPath(), name);
            if (File.Exists(file))
                File.Delete(file);
        }

        /// <summary>
        /// Deletes top-level files whose lower-cased extension appears within the comma-separated
        /// list, for example Study.NIF via .nif, except audio-settings.ini. Each failure is logged
        /// and the loop continues.
        /// </summary>
        public virtual void DeleteStudyFilesOnDevice()
        {
            try
            {
                var extensionsToBeDeleted = ".nif,.log,.txt,.dat";
                var allowedStudyFilesToBeDeleted = new List<string>
                                               {
                                                       "audio-settings.ini"
                                               };

                foreach (var file in Directory.GetFiles(GetPath()))
                {
                    var fileName = System.IO.Path.GetFileName(file);
                    var extension = System.IO.Path.GetExtension(file);

                    if (!string.IsNullOrEmpty(extension) &&
                        extensionsToBeDeleted.Contains(extension.ToLower()) &&
                        !allowedStudyFilesToBeDeleted.Contains(fileName.ToLower()))
                    {
                        try
                        {
                            // Resets attributes first so read-only files can be deleted.
                            File.SetAttributes(file, FileAttributes.Normal);
                            File.Delete(file);
                        }
                        catch (Exception exc)
                        {
                            _log.Error(@"Failed to delete " + file + " on the device.", exc);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _log.Error(@"Failed to delete files on the device.", exc);
            }
        }

        /// <summary>
        /// Estimates minutes per .nif file in name order, treating each row as four bytes for each
        /// channel plus two extra values. For example, 10 channels whose rates sum to 100 with a
        /// 28,800,000-byte file give 28,800,000 / 48 = 600,000 rows, and 600,000 / 6,000 = 100
        /// minutes. RecordingTemplate must be loaded.
        /// </summary>
        public List<(string, TimeSpan)> GetListOfNifFilesWithApproximateDurations()
        {
            var numberOfChannels = RecordingTemplate.Channels.Count;
            var linesOfCsvData = RecordingTemplate.Channels.Sum(c => c.SamplingRate);

            return
                Directory.GetFiles(Path,
                                   "*.nif").OrderBy(f => f).Select(
                                                                   f =>
                                                                           {
                                                                               var fileInfo = new FileInfo(f);
                                                                               var durationInMinutes = (fileInfo.Length / (4 * (numberOfChannels + 2))) / (linesOfCsvData * 60);
                                                                               return (fileInfo.Name, new TimeSpan(0, (int)durationInMinutes, 0));
                                                                           }).ToList();
        }

        public virtual bool Reset()
        {
            throw new NotSupportedException();
        }
        public virtual void CopyFileToConfig(string sourcePath, string name, bool isCommand)
        {
            // Command files go to the command drive, all others to the data drive; an existing
            // target is overwritten.
            var fileName = isCommand ? System.IO.Path.Combine(CommandPath, name) : System.IO.Path.Combine(Path, name);

            var directory = System.IO.Path.GetDirectoryName(fileName);
            if (directory != null && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            File.Copy(sourcePath, fileName, true);

            // A command file is removed right after being copied onto the command drive.
            if (isCommand)
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Copies without overwriting and clears the read-only attribute on the copy. Any failure
        /// is only logged at debug level, so callers get no error.
        /// </summary>
        public void CopyFileFromDevice(string fileName, string destinationFileName)
        {
            try
            {
                File.Copy(System.IO.Path.Combine(GetPath(), fileName), destinationFileName);
                var attr = File.GetAttributes(destinationFileName);
                attr &= ~FileAttributes.ReadOnly;
                File.SetAttributes(destinationFileName, attr);
            }
            catch (Exception e)
            {
                _log.Debug(Strings.LorvitorDownloadDevice_CopyFileFromDevices_Copy_file_error, e);
            }
        }

        /// <summary>
        /// Sums top-level file sizes in the device folder; unreadable files count as zero, but a
        /// missing folder throws.
        /// </summary>
        public long RecordingSize
        {
            get
            {
                long size = 0;
                foreach (var s in Directory.GetFiles(GetPath()))
                {
                    try
                    {
                        var fi = new FileInfo(s);
                        size += fi.Length;
                    }
                    catch
                    {
                    }
                }

                return size;
            }
        }

        #endregion

        #endregion

        #region Download Event handlers

        /// <summary>
        /// Forwards downloader progress only until data download completes; after that,
        /// DownloadToRecording raises the final status.
        /// </summary>
        private void downloader_ProgressUpdate(object sender, RecordingDownloadEventArgs e)
        {
            var complete = DownloadMessages.NONE;
            if (_downloader.IsDataDownloadComplete)
                complete |= DownloadMessages.DataDownloaded;

            if (!_downloader.IsDataDownloadComplete)
                RaiseDownloadStatusChanged(e.DataProgress, e.TotalProgress, DownloadMessages.InProgress | DownloadMessages.DataInProgress, complete);
        }

        #endregion
    }
}

/*
 * Scans a folder of recording files for one device family and turns it into recording info, a
 * recording template and loaded signals. Init sorts and registers the file names, then
 * CheckDeviceType opens candidate signal files until one yields both a header hash and a start
 * time. Along the way it fills the shared _recordingInfo with device details, falls back to an INI
 * file in the folder when name or serial is still missing, and flags whether audio and video files
 * are present. Signal loading first converts a leftover temporary download into a new recording
 * and lets the base class load. Only when no signal has been loaded does it read the files itself,
 * choosing the legacy or newer header path by probing the first file. GetRecordingTemplate makes
 * the same format split to collect channel templates, then renames custom channel types to the
 * nearest unused default type name.
 */
using System.Linq;
using BraneRix.DataEngine.FileFormat;
using System.Threading.Tasks;
using BraneRix.DataEngine.DeviceSupport;
using Lorvitor.VideoUtilitiesFW;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using log4net;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.ComponentModel.IniFile;
using Lorvitor.PriraRa.Audio;
using Lorvitor.PriraRa.Legacy;
using static BraneRix.DataEngine.DeviceInfo;
using Utilities = Lorvitor.ComponentModel.Utilities;

namespace Lorvitor.PriraRa
{
    /// <summary>
    /// Folder-based scan result whose device details, template and signals are all derived from the
    /// files registered in Files and written into the inherited _recordingInfo and Info.
    /// </summary>
    public class LorvitorScanResult : ScanResult
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LorvitorScanResult));
        /// <summary>
        /// Passed to FileReader.GetFileReader only while signals are loaded in OnLoadSignals; every
        /// header probe elsewhere in this class passes false instead.
        /// </summary>
        private bool _loadIntoMemory;

        //keep track of which audio fils have been processed so two audio files referring to the same session do raction only to the session
        protected readonly SortedList<string, DateTime> _audioTimeMap = new SortedList<string, DateTime>();

        /// <summary>
        /// BaseInit runs before AddFiles and CheckDeviceType, because both of those work on Files
        /// and _recordingInfo, which the scan then fills.
        /// </summary>
        public void Init(string[] fileNames, RecordingStorage info, bool loadIntoMemory = false)
        {
            BaseInit(info);
            _loadIntoMemory = loadIntoMemory;

            // The caller's array is sorted in place, so the first file that CheckDeviceType
            // accepts depends on sorted name order rather than on the order the caller supplied.
            Array.Sort(fileNames);
            AddFiles(fileNames);
            CheckDeviceType();
        }

        /// <summary>
        /// Is the ScanResult a folder that holds signal files or a single signal file?
        /// </summary>
        public override bool IsFolderBased => true;
        /// <summary>
        /// Walks Files in order and stops at the first file whose header gives both a non-empty
        /// hash and a real start time, copying its device properties on the way. Then it applies
        /// the INI fallback and sets the audio and video flags.
        /// </summary>
        private void CheckDeviceType()
        {
            foreach (var file in Files)
            {
                var path = Utilities.ConvertToLongPath(file);
                // The extension is lower-cased before it is compared with the two extension
                // constants; files with any other extension are never opened here.
                var extension = System.IO.Path.GetExtension(path)?.ToLower();
                if (extension != Lorvitor.PriraRa.Legacy.File.Extension 
                    && extension != Lorvitor.PriraRa.Legacy.File.Extension_AS1) continue;

                BinaryReader reader = null;
                try
                {
                    reader = FileReader.GetFileReader(path, false);
                    // A null reader ends the whole scan at once, so the INI fallback and the audio
                    // and video checks below are skipped as well.
                    if (reader == null)
                    {
                        _isInfoLoaded = false; //This is so we can try again later
                        IsLocked = true; //we are probably disconnected
                        return;
                    }

                    // MinValue and the empty hash mark "not found"; a file wins only when both
                    // have been replaced by values read from its header.
                    DateTime dt = DateTime.MinValue;
                    string hash = string.Empty;
                    // Legacy headers carry the hash and start time directly. Newer files take the
                    // hash from the channel template and the start from the first session, so a
                    // file with no sessions leaves dt at MinValue and the loop moves on.
                    var isLegacyFormat = LorvitorLoader.IsLegacyFormat(reader);
                    if (isLegacyFormat)
                    {
                        var header = LorvitorLoader.LoadHeader(reader);
                        hash = header.HASH;
                        dt = header.StartTime;
                        GetDeviceInfo(header.Properties);
                    }
                    else
                    {
                        var lorvitorHeader = LorvitorLoader2.LoadHeader(reader);
                        // A null header or a null template leaves hash empty, so no device info is
                        // read from this file and it cannot be chosen.
                        var template = lorvitorHeader?.GetChannelTemplate(reader);
                        if (template != null)
                        {
                            hash = template.HASH;
                            var sessions = lorvitorHeader.GetSessions(reader, template);
                            if (sessions.Length > 0)
                            {
                                dt = sessions[0].StartTime;
                            }
                            GetDeviceInfo(template.CustomProperties);
                        }
                    }

                    // GetDeviceInfo has already run for every file that reached it, so properties
                    // from files that were not chosen can still be present in _recordingInfo.
                    if (!string.IsNullOrEmpty(hash) && dt != DateTime.MinValue)
                    {
                        _recordingInfo.RecID = hash;
                        _recordingInfo.RecordingStart = dt;
                        _recordingInfo.Type = LorvitorDefs.LorvitorFileType;
                        break;
                    }
                    else
                    {
                        // This ends the iteration early; the finally block below still closes the
                        // reader before the next file is tried.
                        continue;
                    }
                }
                catch (Exception e)
                {
                    // The error is logged and the loop goes on to the next file.
                    log.Error("Error opening first edfx signal", e);
                }
                finally
                {
                    reader?.Close();
                    // This runs on every path out of the try that opened a file, including continue,
                    // break and a logged exception, so the info counts as loaded even when no file matched.
                    if (reader != null) _isInfoLoaded = true;
                }
            }

            // Also reached when no file matched at all. When the INI file exists, its values
            // replace both serial and name, even one already read from a header, and a missing
            // section or key writes null.
            if (_recordingInfo.DeviceInfo.Serial == null || _recordingInfo.DeviceInfo.Name == null)
            {
                var iniFile = System.IO.Path.Combine(Path, Lorvitor.PriraRa.Legacy.File.Filename);
                if (System.IO.File.Exists(iniFile))
                {
                    var model = IniFile.Open(iniFile);
                    var deviceType = model.Find(DeviceType.SECTION);
                    var deviceSerial = deviceType?.Find(DeviceType.SERIAL);
                    var deviceName = deviceType?.Find(DeviceType.PRODUCT);
                    _recordingInfo.DeviceInfo.Serial = deviceSerial?.Value;
                    _recordingInfo.DeviceInfo.Name = deviceName?.Value;
                    var verItem = model.Find(DeviceVersion.VERSION_SECTION)?.Find(DeviceVersion.MAINBOARD);
                    _recordingInfo.DeviceInfo.FirmwareVersion = verItem?.Value;
                }

                // Runs whether or not the INI file exists, so a device entry is attempted from
                // whatever name and serial are now known.
                CreateAndAddDevice();
            }

            try
            {
                // Each flag is true when the storage directory holds at least one file matching
                // its filter; if listing throws, both flags keep their previous values.
                Info.HasAudio = Directory.GetFiles(Info.Storage.Directory,
                                  LORVITORFormatConstants.AUDIO_FILE_FILTER).Length != 0;
                Info.HasVideo = Directory.GetFiles(Info.Storage.Directory,
                                              LORVITORFormatConstants.VIDEO_FILE_FILTER).Length != 0;
            }
            catch
            {
            }
        }

        
        
        /// <summary>
        /// Copies each known device tag that is present as a string, so absent tags keep earlier
        /// values. It appends an extra device entry for each of the two other-device serial tags
        /// and finally registers the devices. CheckDeviceType can call this once for every file it
        /// opens before a match.
        /// </summary>
        private void GetDeviceInfo(PropertyBag properties)
        {
            // A null bag returns before CreateAndAddDevice, so nothing is registered for this
            // file.
            if (properties == null) return;

            if (properties.ValueExists(DeviceTags.DeviceSerial,typeof(string)))
            {
                _recordingInfo.DeviceInfo.Serial = (string)properties[DeviceTags.DeviceSerial];
            }
            if (properties.ValueExists(DeviceTags.DeviceType,typeof(string)))
            {
                _recordingInfo.DeviceInfo.Name = (string)properties[DeviceTags.DeviceType];
            }
            if (properties.ValueExists(DeviceTags.DeviceTypeId,typeof(string)))
            {
                _recordingInfo.DeviceInfo.Version = (string) properties[DeviceTags.DeviceTypeId];
            }
            if (properties.ValueExists(DeviceTags.DeviceFirmwareVersion,typeof(string)))
            {
                _recordingInfo.DeviceInfo.FirmwareVersion = (string)properties[DeviceTags.DeviceFirmwareVersion];
            }

            if (properties.ValueExists(DeviceTags.SonoDevicetSerial,typeof(string)))
            {
                // Appended to the list of other devices rather than replacing an earlier entry
                // with the same DeviceID.
                var sonoInfo = new OtherDeviceInfo
                {
                    DeviceID = "Sono",
                    DeviceSerial = (string)properties[DeviceTags.SonoDevicetSerial]
                };
                _recordingInfo.DeviceInfo.AddOtherDevice(sonoInfo);
            }

            if (properties.ValueExists(DeviceTags.NarDeviceSerial,typeof(string)))
            {
                var narInfo = new OtherDeviceInfo
                {
                    DeviceID ="NAR",
                    DeviceSerial = (string)properties[DeviceTags.NarDeviceSerial]
                };
                _recordingInfo.DeviceInfo.AddOtherDevice(narInfo);
            }
           
            if (properties.ValueExists(DeviceTags.DeviceEncryption, typeof(string)))
            {
                _recordingInfo.DeviceInfo.Encryption = (string) properties[DeviceTags.DeviceEncryption];
            }
            if (properties.ValueExists(DeviceTags.DeviceLicensee, typeof(string)))
            {
                _recordingInfo.DeviceInfo.Licensee = (string)properties[DeviceTags.DeviceLicensee];
            }
            CreateAndAddDevice();
        }
       

        /// <summary>
        /// Builds the main device entry from the current name, serial and firmware and looks up its
        /// Id from the name. It adds that entry and then one entry for each other device, holding
        /// only Id and serial.
        /// </summary>
        private void CreateAndAddDevice()
        {
            var lorvitorDevice = new DeviceInformation
            {
                Name = _recordingInfo.DeviceInfo.Name,
                Serial = _recordingInfo.DeviceInfo.Serial,
                FirmwareVersion = _recordingInfo.DeviceInfo.FirmwareVersion,
                Id = LorvitorDeviceConstants.GetDeviceIdFromDeviceType(_recordingInfo.DeviceInfo.Name)
            };
            // Returning here also skips the other-device entries, so they are registered only
            // together with a recognised main device.
            if (lorvitorDevice.Id == null) return;
            _recordingInfo.AddDevice(lorvitorDevice);

            foreach (var deviceInfo in _recordingInfo.DeviceInfo.OtherDevices)
            {
                var device = new DeviceInformation
                {
                    Id = deviceInfo.DeviceID,
                    Serial = deviceInfo.DeviceSerial
                };
                _recordingInfo.AddDevice(device);
            }
        }

        #region Signals
        /// <summary>
        /// FixOldDownload runs first so that a converted temporary download has already placed its
        /// signals and files before the base class loads. The own file reading below is only a
        /// fallback for when nothing was loaded.
        /// </summary>
        protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
        {
            FixOldDownload(ref signals);

            base.OnLoadSignals(ref scorings, ref signals);


            // The count includes signals that FixOldDownload added, so a successful conversion
            // also skips the reading below.
            if (Files.Length == 0 || signals.Count != 0) return;

            // Only Files[0] decides the format for every file in the folder.
            var reader = FileReader.GetFileReader(Files[0], _loadIntoMemory);
            var isLegacyFormat = LorvitorLoader.IsLegacyFormat(reader);
            reader.Close();

            if (isLegacyFormat)
            {
                LoadLegacySignals(ref signals);
            }
            else
            {
                // Newer format: each file becomes one LorvitorSignal3. A file is used only if its
                // header has a version above 2 and has segments; any other file is closed and
                // skipped.
                foreach (var file in Files)
                {
                    BinaryReader sigreader = null;
                    try
                    {
                        sigreader = FileReader.GetFileReader(file, _loadIntoMemory);
                        var header = LorvitorLoader2.LoadHeader(sigreader);

                        if (header == null || header.Version <= 2 || !header.HasSegments)
                        {
                            sigreader.Close();
                            continue;
                        }

                        var template = header.GetChannelTemplate(sigreader);                        
                        // The reader is not closed here; it is passed to the signal together with
                        // the file name, the sessions and the sampling-rate position.
                        var signal = new LorvitorSignal3(file, template, header.GetSessions(sigreader, template), header.GetSamplingRatePosition(), sigreader);
                        // Sessions are refreshed only when the header says its segment data needs
                        // updating.
                        if (header.UpdateSegments)
                            signal.UpdateSessions();

                        signals.Add(signal);
                    }
                    catch (Exception)
                    {
                        // A failing file is closed and skipped without logging, and the remaining
                        // files are still tried.
                        sigreader?.Close();
                    }
                }
            }
        }

        

        /// <summary>
        /// Runs only when Files contains a name ending in the temporary download extension. It
        /// creates a new recording in the storage directory, converts or downloads into it, and
        /// deletes every non-temporary file. Then it hands the new signals and files to the caller.
        /// </summary>
        private void FixOldDownload(ref ISignals mainSignals)
        {
            if (!CheckForOldDownload()) return;
            LogAction(Strings.ProcessingDataFiles);
            var tmpFile = GetTmpFileName();
            if (string.IsNullOrEmpty(tmpFile)) return;

            // GetRecordingTemplate runs while Files still lists the old files, so the template
            // describes the data that is about to be converted.
            var rt = RecordingCreator.Create(Info.Storage.Directory, new LorvitorFileFormat(), GetRecordingTemplate(), Info.SubjectInfo);

            var deviceType = LorvitorDeviceConstants.GetDeviceIdFromDeviceType(Info.DeviceInfo.Name);
            // The device id comes from the name that CheckDeviceType stored; the intermediate id
            // selects file conversion, and any other id selects a device plugin download.
            if (deviceType == LorvitorDeviceConstants.INTERMEDIATE_DEVICE_ID) // Intermediate download
            {
                DownloadRecordingTo(rt);
            }
            else
            {
                try
                {
                    DownloadingMessage(deviceType, rt); //determine device type and start download
                }
                catch(Exception e)
                {
                    log.Error("Error downloading files.", e);
                    // A failed plugin download returns before any file is deleted, so the old
                    // files stay in place.
                    return;
                }
            }

            // The temporary file itself is kept. The loop walks a list copied by ToList, so
            // removing names from Files inside it does not disturb the enumeration.
            foreach (var file in Files.Where(x => !x.ToLower().EndsWith(LorvitorIntermediateWriter.TEMP_DOWNLOAD_FILE_EXT.ToLower())).ToList())
            {
                try
                {
                    // The file is deleted from disk before its name is removed, so a failed delete
                    // is only logged and the name stays in Files.
                    System.IO.File.Delete(file);
                    RemoveFile(file);
                }
                catch (Exception e) 
                {
                    log.Debug("Error deleting file.", e);
                }
            }

            //copy over results
            if (rt != null)
            {
                // Signals go straight into the caller's collection, which is why OnLoadSignals
                // later sees a non-zero count.
                foreach (var signal in rt.Signals)
                {
                    mainSignals.Add(signal);
                }
                AddFiles(rt.Files);
            }

        }
        /// <summary>
        /// Resolves the device behind the download and runs it into rt. Recording ID and device
        /// info are copied onto both Info and rt first, so the new recording carries the downloaded
        /// identity.
        /// </summary>
        private void DownloadingMessage(string deviceType, IRecording rt)
        {
            var plugin = PluginUtilities.GetDeviceListenerPlugin(deviceType);
            var listener = plugin?.CreateListener(null);
            DownloadDeviceInformation downloadDevice;
            // On a device volume, the connected device with the same serial as the scanned device
            // is chosen. The cast throws if that device is not a DownloadDeviceInformation, and a
            // null listener leaves downloadDevice null.
            if (LorvitorDownloadDeviceUtilities.VolumeIsDevice(Info.Storage.Directory)) // Download from device
            {
                // Connected device info
                downloadDevice = (DownloadDeviceInformation) listener?.GetConnectedRecordingDevices()
                                     .FirstOrDefault(d => IsOutputPortDevice(d));
            }
            else
            {
                // Intermediate download
                downloadDevice = LorvitorDownloadDeviceUtilities.GetDeviceInfoFromIni(Info.Storage.Directory);
            }

            var downloadDev = PluginUtilities.GetDevicePlugin(deviceType)?.CreateDevice(downloadDevice) as IDownloadDevice;
            if (downloadDevice == null || downloadDev == null)
                throw new Exception("DeviceInfo not found.");

            //Set discharged download info
            Info.RecID = downloadDevice.RecordingID;
            Info.DeviceInfo = downloadDev.DeviceInfo;

            if (rt != null)
            {
                rt.Info.RecID = downloadDevice.RecordingID;
                rt.Info.DeviceInfo = downloadDev.DeviceInfo;
            }

            // The recording is assigned before Download so that the download writes into the
            // recording created by FixOldDownload.
            downloadDev.Recording = rt;
            downloadDev.Download();
        }
        /// <summary>
        /// Devices are matched on serial equality alone.
        /// </summary>
        private bool IsOutputPortDevice(DeviceInformation d)
        {
            return d.Serial == Info.DeviceInfo.Serial;
        }

        /// <summary>
        /// Copies the scanned device info onto rt, then converts the current file list into it.
        /// </summary>
        private void DownloadRecordingTo(IRecording rt)
        {
            var rd = new RecordingDownloaderVersion2();
            if (rt != null)
            {
                rt.Info.DeviceInfo = Info.DeviceInfo;
            }
            rd.DownloadRecordingTo(Files, rt);
        }

        /// <summary>
        /// Returns the first name ending in the temporary extension, compared case-insensitively,
        /// or an empty string, never null.
        /// </summary>
        private string GetTmpFileName()
        {
            return Files.FirstOrDefault(f => f.ToLower().EndsWith(LorvitorIntermediateWriter.TEMP_DOWNLOAD_FILE_EXT.ToLower())) ?? string.Empty;
        }

        private bool CheckForOldDownload()
        {
            return GetTmpFileName().HasContent();    
        }

        /// <summary>
        /// Two passes over Files. Primary-extension files are first loaded and merged through
        /// AddSignals, and only then are audio files loaded, so the reference audio signal looked
        /// up between the passes comes from the combined files.
        /// </summary>
        protected void LoadLegacySignals(ref ISignals signals)
        {
            //3: Load combined signals
            foreach (var file in Files)
            {
                if (String.Compare(System.IO.Path.GetExtension(file), Lorvitor.PriraRa.Legacy.File.Extension, StringComparison.CurrentCultureIgnoreCase) != 0)
                    continue;

                try
                {
                    var newSignals = new Signals {AllowDuplicateSignalTypes = false};//throw exception if we already have signal
                    LoadEdfxQueueToSignals(file, newSignals); //handles the loading of a file to list of split data
                    AddSignals(signals, newSignals);
                }
                catch (Exception e)
                {                    
                    log.Error("Error opening edfz files", e);
                }
            }

            //4: load Audio
            ISignal savedSignal = signals[SignalType.Parse(SignalTypes.Audio, Version)]; //use this signal for start time sync
            foreach (var file in Files)
            {
                var info = new FileInfo(file);
                // Only existing audio-extension files larger than 1000 bytes are loaded; for
                // example, a 1000-byte file is skipped and a 1001-byte file is read.
                if (!info.Exists || info.Length <= 1000 || string.Compare(System.IO.Path.GetExtension(file), Lorvitor.PriraRa.Legacy.File.Extension_AF1, StringComparison.CurrentCultureIgnoreCase) != 0)
                    continue;

                try
                {
                    var newSignals = new Signals {AllowDuplicateSignalTypes = false};//throw exception if we already have signal

                    LoadAudioSignals(file, newSignals, savedSignal);
                    AddSignals(signals, newSignals);
                }
                catch (Exception e)
                {
                    log.Error("Error opening edfx audio file " + file, e);
                }
            }
        }

        /// <summary>
        /// Uses whichever patient file Directory.GetFiles returns first and decrypts its whole
        /// text. The awaits wrap Task.FromResult, so all the work runs synchronously.
        /// </summary>
        protected override async Task<SubjectInfo> OnLoadSubjectInfo()
        {
            var files = Directory.GetFiles(Info.Storage.Directory, LORVITORFormatConstants.PATIENT_FILE_FILTER);
            if (files.Length == 0 || !System.IO.File.Exists(files[0]))
                return await Task.FromResult<SubjectInfo>(null);

            return await Task.FromResult((SubjectInfo)LorvitorPatientInfo.FromEncryptedString(System.IO.File.ReadAllText(files[0])));
        }

        protected override void OnLoadDeviceEvents(ref IDeviceEvents deviceEvents)
        {
            deviceEvents.Initialize(Info.Storage);
        }

        /// <summary>
        /// The base media is loaded first, then the video index file from the storage directory is
        /// added to the same channels.
        /// </summary>
        protected override void OnLoadMedia(ref IMediaChannels mediaChannels)
        {
            base.OnLoadMedia(ref mediaChannels);
            VideoUtilities.LoadVideoIndexFile(Info.Storage.Directory, mediaChannels);
        }

        protected override string Type => LorvitorDefs.LorvitorFileType;

        /// <summary>
        /// Keeps only signals longer than 10 seconds, so a span of exactly 10.0 s is dropped and
        /// 10.5 s is kept. A new signal is added whole; for a signal already present, its sessions
        /// longer than 10 seconds are merged into the existing one.
        /// </summary>
        static void AddSignals(ISignals signals, ISignals newSignals)
        {
            foreach (var signal in newSignals)
            {
                // we only want signals that are at least 10 seconds max
                var span = signal.StopTime - signal.StartTime;
                if (!(span.TotalSeconds > 10)) continue;
                //if we have the signal, merge them otherwise, add it.
                if (!signals.Contains(signal))
                {
                    signals.Add(signal);
                }
                else
                {
                    var found = signals.HasSignal(signal);
                    foreach (var session in signal.Sessions.Items)
                    {
                        // we only want signals that are at least 10 seconds max
                        if (!((session.StopTime - session.StartTime).TotalSeconds > 10)) continue;
                        try
                        {
                            ((Sessions)found.Sessions).Add(session);
                        }
                        catch (Exception e)
                        {
                            log.Error("unable to merge session",e);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// The header version picks the reader. Below 2, channels get consecutive numbers in header
        /// order; version 2 uses each signal's own channel number and skips channels with an empty
        /// data map. Version 3 and above adds no signals. The reader is handed to the session
        /// reader objects and is not closed here.
        /// </summary>
        private void LoadEdfxQueueToSignals(string fileName, ISignals newSignals)
        {
            var reader = FileReader.GetFileReader(fileName, false);
            LorvitorHeader lorvitorHeader = null;
            try
            {
                lorvitorHeader = LorvitorLoader.LoadHeader(reader);
                if (lorvitorHeader.Version < 2)
                {
                    var managerReader = new LorvitorSessionReader(reader, lorvitorHeader);
                    // For three header signals this gives channel numbers 0, 1 and 2, whatever
                    // their info.ChannelNumber holds.
                    int nextChannelNumber = 0;
                    foreach (var info in lorvitorHeader.Signals)
                    {
                        var signal = new LorvitorSignal(info);
                        signal.AddFileEntry(managerReader, lorvitorHeader, info, nextChannelNumber);
                        newSignals.Add(signal);
                        nextChannelNumber++;
                    }
                }
                else if (lorvitorHeader.Version < 3)
                {
                    var reader2 = new LorvitorSessionReader2(reader, lorvitorHeader);
                    foreach (var info in lorvitorHeader.Signals)
                    {
                        LorvitorDataMap[] map = reader2.GetMapFor(info.ChannelNumber);
                        if (map.Length == 0) continue;
                        ISignal signal = new LorvitorSignal2(lorvitorHeader, info, reader2, map);
                        newSignals.Add(signal);
                    }
                }
            }
            catch (Exception e)
            {                
                // Signals added before the exception stay in newSignals, and the caller still
                // merges them.
                log.Error("Error reading lorvitor file.", e);
            }
        }


        //Loads the audio files into signals
        protected void LoadAudioSignals(string fileName, Signals newSignals, ISignal signal)
        {
            // Every audio file is described as a mu-law byte audio channel with the audio signal
            // type parsed for this class's Version.
            var template = new ChannelTemplate
                {
                    Format = DataFormat.ByteMuLaw,
                    Type = SignalType.Parse(SignalTypes.Audio, Version),
                    Label = Strings.Label_Audio,
                };
            var audioSignal = new LorvitorAudioSignal(fileName, template);
            newSignals.Add(audioSignal);
            // The key is the lower-cased file name without extension, so names that differ only in
            // case or extension share one entry in _audioTimeMap.
            var key = System.IO.Path.GetFileNameWithoutExtension(fileName)?.ToLower();

            ISession session = GetSessionContaining(audioSignal.StartTime, signal);
            // Only the first file for a key whose start lies inside a reference session is moved.
            // For example, audio starting at 22:15 inside a session running 22:00–06:00 is moved
            // to 22:00, and a later file with the same key keeps its own start.
            if (session == null || key == null || _audioTimeMap.ContainsKey(key)) return;

            _audioTimeMap.Add(key, session.StartTime);
            audioSignal.UpdateStartTime(session.StartTime);
        }

        /// <summary>
        /// Returns the first session in Items order that covers t in a half-open interval, so a
        /// time equal to StopTime is not inside it; a null signal gives null.
        /// </summary>
        private static ISession GetSessionContaining(DateTime t, ISignal signal)
        {
            return signal?.Sessions.Items.FirstOrDefault(session => session.StartTime <= t && session.StopTime > t);
        }
        #endregion

        public override bool IsNativeFormat => false;

        /// <summary>
        /// This version is also used when signal types are parsed in LoadLegacySignals and
        /// LoadAudioSignals.
        /// </summary>
        public override Version Version => new Version(2, 0, 0);

        /// <summary>
        /// Returns null without files and delegates intermediate-device recordings. Otherwise it
        /// probes one file for the format and collects channel templates, then renames custom
        /// channel types to the nearest default types.
        /// </summary>
        public override RecordingTemplate GetRecordingTemplate()
        {
            if (Files.Length == 0) return null;
            if (LorvitorDeviceConstants.GetDeviceIdFromDeviceType(Info.DeviceInfo.Name) == LorvitorDeviceConstants.INTERMEDIATE_DEVICE_ID)
            {
                return LorvitorIntermediateLoader.GetRecordingTemplate(Files);
            }


            // An empty path means the folder has neither a primary nor an audio file, so no
            // template is built.
            string path = GetLowestSampling(Files);
            if (string.IsNullOrEmpty(path)) return null;

            BinaryReader reader = FileReader.GetFileReader(path, false);//determine if this is a legacy format or not.

            var isLegacyFormat = LorvitorLoader.IsLegacyFormat(reader);
            reader.Close();
            // Name and RecordingID are set to the DeviceType key constants used for the INI
            // lookup, not to values read from the device.
            var template = new RecordingTemplate {Name = DeviceType.SERIAL, RecordingID = DeviceType.PRODUCT};

            if (isLegacyFormat)
            {
                GetLegacyTemplate(template);
            }
            else
            {
                foreach (var file in Files)
                {

                    BinaryReader sigreader = null;
                    try
                    {
                        sigreader = FileReader.GetFileReader(file, false);
                        var header = LorvitorLoader2.LoadHeader(sigreader);

                        // As in OnLoadSignals, only headers with a version above 2 and with
                        // segments contribute a channel; unreadable files add nothing.
                        if (header != null && header.Version > 2 && header.HasSegments)
                        {
                            var channel = header.GetChannelTemplate(sigreader);
                            if (channel != null) template.Channels.Add(channel);
                        }
                    }
                    catch
                    {

                    }
                    finally
                    {
                        sigreader?.Close();
                    }
                }
            }

            //Modify any custom signal types
            try
            {
                // An exception stops the renaming, and channels already renamed keep their new
                // types.
                ModifyDefaultTemplate(template, GetDefaultSignalList());
            }
            catch { }

            return template;
        }


        /// <summary>
        /// Chooses by extension only: the first primary-extension file, else the first audio file,
        /// else an empty string, never null.
        /// </summary>
        string GetLowestSampling(string[] files)
        {
            string nrmPath = files.FirstOrDefault(x => string.Compare(System.IO.Path.GetExtension(x), Lorvitor.PriraRa.Legacy.File.Extension, StringComparison.CurrentCultureIgnoreCase) == 0);

            string audio = files.FirstOrDefault(x => string.Compare(System.IO.Path.GetExtension(x), Lorvitor.PriraRa.Legacy.File.Extension_AF1, StringComparison.CurrentCultureIgnoreCase) == 0);
            if (nrmPath == null) nrmPath = audio ?? string.Empty;
            return nrmPath;
        }

        //These are default signal type names that are included in the existing file format
        string[] GetDefaultSignalList()
        {
            return new List<string>
            {
                SignalTypes.AbdomenBeltAC.ToString(),
                SignalTypes.Audio.ToString(),
                SignalTypes.CannulaPressure.ToString(),
                SignalTypes.EtCO2.ToString(),
                SignalTypes.EtCO2_RR.ToString(),
                SignalTypes.EtCO2_Waveform.ToString(),
                SignalTypes.FlowGeneratorPressure.ToString(),
                SignalTypes.Gravity_X.ToString(),
                SignalTypes.Gravity_Y.ToString(),
                SignalTypes.Gravity_Z.ToString(),
                SignalTypes.MaskPressure.ToString(),
                SignalTypes.Pleth.ToString(),
                SignalTypes.Pulse.ToString(),
                SignalTypes.Saturation.ToString(),
                SignalTypes.SaturationBB.ToString(),
                SignalTypes.SnoreEnvelope.ToString(),
                SignalTypes.Thermocouple.ToString(),
                SignalTypes.ThoraxBeltAC.ToString(),
            }.ToArray();
        }

        /// <summary>
        /// Splits channels by exact, case-sensitive type-name match. Each default name is consumed
        /// by the first channel that uses it, so a second channel of the same type counts as
        /// custom. Each custom channel is then given the closest default name still unused.
        /// </summary>
        void ModifyDefaultTemplate(RecordingTemplate template, string[] defaultSignals)
        {
            List<string> defaultList = new List<string>(defaultSignals);
            var custom = new List<ChannelTemplate>();
            foreach (var xml in template.Channels)
            {
                var name = xml.Type.ToString();
                if (defaultList.Contains(name))
                {
                    defaultList.Remove(name);
                }
                else
                {
                    custom.Add(xml);
                }
            }

            foreach (var xml in custom)
            {
                // The Type is changed on the channel objects already in template.Channels, so the
                // caller's template is updated in place.
                xml.Type = GetClosestSignalType(xml.Type.ToString(), defaultList);
            }
        }

        /// <summary>
        /// Only unused default names of the same length are candidates, and they are ranked by
        /// total character difference so the smallest total wins. Two candidates with the same
        /// total make SortedList.Add throw, which ends the renaming at the catch in
        /// GetRecordingTemplate.
        /// </summary>
        SignalType GetClosestSignalType(string name, List<string> options)
        {
            SortedList<int, string> sameLength = new SortedList<int, string>();
            foreach (var test in options)
            {
                if (test.Length != name.Length) continue;
                var diff = GetDifference(test, name, out var squareDiff);
                // A total of 0 means the names differ only in case and is skipped; three or more
                // differing positions also rule a candidate out.
                if (diff <= 0 || squareDiff >= 3) continue;
                sameLength.Add(diff, test);
            }

            if (sameLength.Count > 0)//return tbe first of the closest matches. We do not account for distance from the end of the strings
            {
                return SignalType.Parse(sameLength.Values[0]);
            }

            // With no close candidate, the channel keeps a type parsed from its own name.
            return SignalType.Parse(name);
        }

        /// <summary>
        /// Lower-cases both names, then sums the absolute ASCII differences per position and counts
        /// the positions that differ. For "abc" against "abz": 'c' is 99 and 'z' is 122, giving a
        /// total of 23 with one differing position. Unequal lengths return -1.
        /// </summary>
        int GetDifference(string test, string name, out int squaredDiffs)
        {//test and name data are not necessarily in the same order of importance. For example ab18g is closer to ab18f than ab3bg. We could weight this if needed.
            if (test.Length != name.Length)
            {
                squaredDiffs = 0;
                return -1;
            }

            int i;
            int tot = 0;
            squaredDiffs = 0;
            var testb = Encoding.ASCII.GetBytes(test.ToLower());
            var nameb = Encoding.ASCII.GetBytes(name.ToLower());
            for (i = 0; i< testb.Length; i++)
            {
                var diff = Math.Abs(testb[i] - nameb[i]);
                if (diff > 0)
                    squaredDiffs++;
                tot += diff;
            }
            return tot;
        }

        /// <summary>
        /// Takes the channel templates from the first primary or AS1 file whose header loads and
        /// one audio channel from the first audio file with a readable header. Each channel carries
        /// its header's properties plus HASH and VERSION.
        /// </summary>
        private void GetLegacyTemplate(RecordingTemplate template)
        {
            bool edfxFound = false;
            bool audioFound = false;
            ChannelTemplate xmlChannel;

            foreach (var file in Files) // get an edfx to decode properties correctly
            {
                string ext = System.IO.Path.GetExtension(file);
                if (!edfxFound && (string.Compare(ext, Lorvitor.PriraRa.Legacy.File.Extension, StringComparison.CurrentCultureIgnoreCase) == 0 ||
                    string.Compare(ext, Lorvitor.PriraRa.Legacy.File.Extension_AS1, StringComparison.CurrentCultureIgnoreCase) == 0))
                {
                    BinaryReader reader = null;
                    try
                    {
                        reader = FileReader.GetFileReader(file, false);
                        var lorvitorHeader = LorvitorLoader.LoadHeader(reader);
                        foreach (var noxsig in lorvitorHeader.Signals)
                        {
                            xmlChannel = noxsig.GetChannelTemplate();
                            if (xmlChannel != null)
                            {
                                xmlChannel.CustomProperties.Add(lorvitorHeader.Properties);
                                xmlChannel.CustomProperties[TemplateTags.HASH] = lorvitorHeader.HASH;
                                xmlChannel.CustomProperties[TemplateTags.VERSION] = lorvitorHeader.Version;
                                xmlChannel.HASH = lorvitorHeader.HASH;
                                template.Channels.Add(xmlChannel);
                            }
                        }
                        // The flag is set only after every channel has been added, so a file whose
                        // header fails to load leaves it false and the next matching file is
                        // tried.
                        edfxFound = true;
                    }
                    catch (Exception e)
                    {
                        log.Error(Strings.Msg_ErrorInvalidFile, e);
                    }
                    finally
                    {
                        reader?.Close();
                    }
                }

                if (!audioFound && string.Compare(ext, Lorvitor.PriraRa.Legacy.File.Extension_AF1, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    BinaryReader reader = null;
                    try
                    {
                        reader = FileReader.GetFileReader(file, false);
                        var audioHeader = LorvitorAudioLoader.LoadHeader(reader);

                        if (audioHeader != null)
                        {
                            // The audio channel has no real channel number (-1) and uses scale 1
                            // and offset 0, so stored mu-law values pass through unscaled, and
                            // IS_AUDIO marks it for later use.
                            xmlChannel = new ChannelTemplate()
                            {
                                ChannelNumber = -1,
                                Format = DataFormat.ByteMuLaw,
                                HASH = audioHeader.Hash,
                                Label = Strings.Label_Audio,
                                Offset = 0,
                                Scale = 1,
                                SamplingRate = audioHeader.SamplingRate,
                                Type = SignalTypes.Audio,
                                Unit = ""
                            };
                            xmlChannel.CustomProperties.Add(audioHeader.Properties);
                            xmlChannel.CustomProperties[TemplateTags.HASH] = audioHeader.Hash;
                            xmlChannel.CustomProperties[TemplateTags.VERSION] = audioHeader.Version;
                            xmlChannel.CustomProperties[TemplateTags.IS_AUDIO] = true;
                            template.Channels.Add(xmlChannel);
                            // A null audio header leaves audioFound false, so a later audio file
                            // can still supply the channel.
                            audioFound = true;
                        }
                    }
                    catch (Exception e)
                    {
                        log.Error(Strings.Msg_ErrorInvalidFile, e);
                    }
                    finally
                    {
                        reader?.Close();
                    }
                }

            }
        }
    }
}

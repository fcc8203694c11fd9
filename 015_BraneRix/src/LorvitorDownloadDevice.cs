/*
 * Treats a removable drive as a download recorder. Construction reads a recording ID from the
 * setup file, builds RecordingTemplate (the intermediate loader first, then the setup-file parser,
 * then StudyType and Tags from the settings file) and reads patient details, swallowing errors at
 * each step. A download copies patient files into the recording's directory, turns the
 * device-events file into markers, and then passes binary and wave files to
 * RecordingDownloaderVersion2. It relays the downloader's progress through DownloadStatusChanged.
 * Status and RecordingPeriods come from the files found on the drive. DownloadAsync and
 * CancelDownload share the worker thread and the volatile stop and downloading flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.FileFormat;
using BraneRix.Devices.QuadeZo;
using BraneRix.Devices.QuadeZo.A1;

internal sealed class LorvitorDownloadDevice : DeviceBase, IDownloadDevice, IEjectableDevice
{
    /// <summary>
    /// INI contents passed to the constructor; when null, Serial is empty and OnSaveSettings writes
    /// only its three basic entries.
    /// </summary>
    private IniModel _config;
    private DriveInfo _drive;
    /// <summary>
    /// Failure paths set this to Unknown. Status returns it directly only when it holds Error, and
    /// otherwise works out the state from the drive's files.
    /// </summary>
    private volatile DownloadStatus _status;
    /// <summary>
    /// Cleared at the start of each download and set by CancelDownload; the worker checks it only
    /// inside the patient-file copy loop.
    /// </summary>
    private volatile bool _bolStopDownloading;
    /// <summary>
    /// Only DownloadAsync assigns this, so CancelDownload has no effect on a run started with
    /// Download.
    /// </summary>
    private Thread _thread;
    /// <summary>
    /// Cache behind RecordingPeriods; stays null until the first read.
    /// </summary>
    private Periods _RecordingPeriods;
    private volatile bool _isDownloading;
    private IDevices _devices;
    private ISubjectInfo _info;
    /// <summary>
    /// Stays empty unless the setup file has a patient-record line with at least two semicolon
    /// fields.
    /// </summary>
    private string _recordingId = string.Empty;

    public LorvitorDownloadDevice(string driveName, IniModel config)
    {
        _config = config;
        
        SetupDrive(driveName);
    }

    #region Implementation of IDevice

    public event EventHandler<DownloadEventArgs> DownloadStatusChanged;

    private void SetupDrive(string driveName)
    {
        // Set before OnPopulateDeviceInfo, which reads the drive root through _drive and Path; the
        // two parsers use driveName directly.
        _drive = new DriveInfo(driveName);

        ParseRecordingIdInfo(driveName);

        OnPopulateDeviceInfo();

        ParsePatientDetails(driveName);
    }

    /// <summary>
    /// Fills RecordingTemplate in up to three steps. Any exception stops the remaining steps
    /// silently and leaves the template as far as it got.
    /// </summary>
    private void OnPopulateDeviceInfo()
    {
        try
        {
            // An existing template is kept; otherwise the loader is given every file in the drive
            // root.
            if (this.RecordingTemplate == null)
            {
                var templateFiles = Directory.GetFiles(_drive.Name);
                this.RecordingTemplate = LorvitorIntermediateLoader.GetRecordingTemplate(templateFiles);
            }

            // Fallback when the loader returned null: parse the setup file text into a template
            // under this device's ID.
            if (this.RecordingTemplate == null)
            {
                var setupPath = System.IO.Path.Combine(this.Path, Constants.SetupFile);
                if (File.Exists(setupPath))
                { 
                    var parser = new SetupParser();
                    var setupString = File.ReadAllText(setupPath);
                    this.RecordingTemplate = parser.ToTemplate(setupString, this.ID, Constants.OriginalTemplateName);
                }
            }

            // The settings file overrides only StudyType and Tags; the rest of the template comes
            // from the earlier step.
            if (this.RecordingTemplate != null)
            {
                var settingsPath = System.IO.Path.Combine(this.Path, Constants.SettingsFile);
                if (File.Exists(settingsPath))
                {
                    var template = RecordingTemplate.FromXml(File.ReadAllText(settingsPath));
                    this.RecordingTemplate.StudyType = template.StudyType;
                    this.RecordingTemplate.Tags = template.Tags;
                }
            }
        }
        catch { }
    }

    public override string Name => Strings.LorvitorT3; 

    public override string ID => "DAA4534D-B39B-44A2-AE04-3FBD5DE88070";

    public override string Serial
    {
        get
        {
            // Reads the CHAMID value from the NOXDEF section; a missing config, section or key
            // gives an empty string, not null.
            if (_config != null && _config.Contains("NOXDEF"))
            {
                var section = _config["NOXDEF"];
                if (section.Contains("CHAMID"))
                    return section["CHAMID"].Value;
            }
            return string.Empty;
        }
    }
    
    public override Version Version
    {
        get
        {
            return new Version(1, 0, 0);
        }
    }

    public override DeviceCategory Category => DeviceCategory.Recorder;

    /// <summary>
    /// Narrows info to DeviceInfo with as and hands it to the private overload that copies saved
    /// properties.
    /// </summary>
    protected override void OnPopulateDeviceInfo(IDeviceInfo info)
    {
        OnPopulateDeviceInfo(info as DeviceInfo);
    }

    protected override void OnSaveSettings(PropertyBag bag)
    {
        // Name, provider and drive go in first; DeleteStudyFilesOnDevice later reads the drive
        // back through the CurrentDriveName key.
        bag[Constants.OptionsString.Name] = this.Name;
        bag[Constants.OptionsString.Provider] = this.Provider;
        bag[Constants.OptionsString.CurrentDriveName] = _drive.Name;

        if (_config != null)
        {
            //write the drives config files so its available when the device is loaded on the device
            foreach (IniRoot iniRoot in _config)
            {
                string sectionName;
                var root = iniRoot as IniRoot;
                // Counts every item in the root, not only IDLIST items, so an IDLIST key takes its
                // position as a suffix. For example, an IDLIST that is third in a root named R is
                // saved as R:IDLIST2, so repeated IDLIST entries get distinct keys.
                var index = 0;
                foreach (var item in root)
                {
                    sectionName = root.Name + ":" + item.Name;

                    if (item.Name == "IDLIST")
                    {
                        sectionName = sectionName + index.ToString();
                    }

                    bag[sectionName] = item.Value;
                    index = index + 1;
                }
            }
        }
    }

    public void Eject(IDeviceManager manager)
    {
        // Backslashes are stripped from the drive name, so a root such as E:\ becomes E: before
        // ejecting.
        var ejector = new EjectUSBMedia(_drive.Name.Replace(@"\", string.Empty));
        ejector.Eject();

        // Reached only if Eject returns without throwing.
        manager.Devices.Remove(this);
    }

    public void SetDevices(IDevices devices)
    {
        _devices = devices;
    }

    /// <summary>
    /// Runs on the caller's thread; with no recording it returns without raising any event.
    /// </summary>
    public void Download()
    {
        if (this.Recording == null)
            return;

        _bolStopDownloading = false;
        this.InternalDownload(this.Recording);
    }

    public void DownloadAsync()
    {
        if (this.Recording == null)
            return;

        _bolStopDownloading = false;
        _thread = new Thread(InternalDownload);
        // The recording is read once here, so assigning Recording later does not redirect this
        // run.
        _thread.Start(this.Recording);
    }

    /// <summary>
    /// Works in a fixed order: patient files, device-event markers, then signal data. It reports
    /// each stage through DownloadStatusChanged.
    /// </summary>
    private void InternalDownload(object parameter)
    {
        var recording = parameter as IRecording;
        if (recording == null)
        {
            // A parameter that is not an IRecording sets Unknown and raises no event.
            _status = DownloadStatus.Unknown;
            return;
        }
        
        try
        {
            _isDownloading = true;
            OnProgressUpdate(0.0, 0.0, DownloadMessages.DownloadStarting, DownloadMessages.Unknown);

            var target_Path = recording.Info.Location.Directory;

            int index;
            
            //download patient file
            var path = this.Path;

            // Both lists are built in the same order, so index i pairs each drive file with the
            // file of the same name in the recording directory.
            var sourceFiles = GetPatientFiles(path);  
            var destFiles = GetMatchingPatientFiles(target_Path);

            for (index = 0; index < sourceFiles.Length; index++)
            {
                try
                {
                    // Missing sources are skipped and existing targets are overwritten. Copy
                    // errors are swallowed per file, so one failure does not stop the rest.
                    if (File.Exists(sourceFiles[index]))
                        File.Copy(sourceFiles[index], destFiles[index], true);

                    // A cancel returns here without a completion or abort event; the finally block
                    // still clears the flag and takes the signals offline.
                    if (_bolStopDownloading)
                        return;
                }
                catch { }
            }

            // Markers are added only when DeviceEvents supports IAddMarkers; otherwise the
            // device-events file is not read during download.
            if (recording.Scorings.DeviceEvents is IAddMarkers)
            {
                OnProgressUpdate(0.0, 0.0, DownloadMessages.MarkersDownload, DownloadMessages.Unknown);
                var events = loadDeviceEvents();
                var key = BraneRix.DataEngine.DeviceEvents.CreateDefaultScoringKey();
                var markers = DeviceEventsExtensions.ToMarkers(events, key);
                var addMarkers = recording.Scorings.DeviceEvents as IAddMarkers;
                foreach (var marker in markers)
                    addMarkers.Add(marker);
            }

            var recordingFiles = new List<string>();
            // Binary files are listed before wave files, and the downloader receives them in that
            // order.
            recordingFiles.AddRange(Directory.GetFiles(path, Constants.BinarySearchPattern));
            recordingFiles.AddRange(Directory.GetFiles(path, Constants.WaveSearchPatten));

            var downloader = new RecordingDownloaderVersion2();
            downloader.ProgressUpdate += OnLorvitorIntermediateProgessUpdate;
            downloader.DownloadRecordingTo(recordingFiles.ToArray(), recording);

            // Success reports 100 and completion, failure reports an abort; both send -1 as the
            // total progress.
            if (downloader.IsDownloadSuccsesfull == true)
            {
                OnProgressUpdate(100D, -1d, DownloadMessages.DownloadCompleting, DownloadMessages.DownloadComplete);
            }
            else
            {
                OnProgressUpdate(0.0, -1d, DownloadMessages.DownloadAborted, DownloadMessages.Unknown, string.Empty);
            }
        }
        catch(Exception ex)
        {
            // Any exception after the start event, including one from marker loading or the
            // downloader, ends the run with an abort event that carries its message.
            _status = DownloadStatus.Unknown;
            OnProgressUpdate(0.0, -1d, DownloadMessages.DownloadAborted, DownloadMessages.Unknown, string.Empty, ex.Message);
        }
        finally
        {
            // Runs on every exit, including the cancel return, and marks every signal of the
            // recording offline.
            _isDownloading = false;

            if (recording != null && recording.Signals != null)
            {
                foreach(var signal in recording.Signals)
                {
                    signal.IsOnline = false;
                }
            }
        }
    }

    /// <summary>
    /// Builds the second message by ORing in each finished phase, and reports the data phase before
    /// the audio phase. For example, with data done and audio pending, it sends AudioProgress with
    /// AudioFilesDownload plus DataFilesComplete. Once both phases are done, no event is raised.
    /// </summary>
    private void OnLorvitorIntermediateProgessUpdate(object sender, RecordingDownloadEventArgs e)
    {
        var downloader = (RecordingDownloaderVersion2)sender;

        var statusMessage = DownloadMessages.Unknown;
        if (downloader.IsDataDownloadComplete)
        {
            statusMessage = statusMessage | DownloadMessages.DataFilesComplete;
        }

        if (downloader.IsAudioDownloadComplete)
        {
            statusMessage = statusMessage | DownloadMessages.AudioFilesComplete;
        }

        if (!downloader.IsDataDownloadComplete)
        {
            OnProgressUpdate(e.DataProgress, e.TotalProgress, DownloadMessages.DownloadProgress | DownloadMessages.DataFilesDownload, statusMessage, e.FileName);
        }
        else if (!downloader.IsAudioDownloadComplete)
        {
            OnProgressUpdate(e.AudioProgress, e.TotalProgress, DownloadMessages.DownloadProgress | DownloadMessages.AudioFilesDownload, statusMessage, e.FileName);
        }
    }

    /// <summary>
    /// Must list the same names in the same order as GetPatientFiles, because InternalDownload
    /// indexes both arrays together.
    /// </summary>
    private string[] GetMatchingPatientFiles(string targetPath)
    {
        var files = new List<string>();

        files.Add(System.IO.Path.Combine(targetPath, Constants.PatientInfoFile));
        files.Add(System.IO.Path.Combine(targetPath, Constants.PatientInfoEncryptedFile));

        return files.ToArray();
    }

    private string[] GetPatientFiles(string sourcePath)
    {
        var files = new List<string>();
        
        files.Add(System.IO.Path.Combine(sourcePath, Constants.PatientInfoFile));
        files.Add(System.IO.Path.Combine(sourcePath, Constants.PatientInfoEncryptedFile));

        return files.ToArray();
    }

    /// <summary>
    /// Sets the stop flag and waits up to 3 seconds. If the thread is still alive, it aborts it and
    /// waits up to 5 more.
    /// </summary>
    public void CancelDownload()
    {
        if (_thread != null && _thread.IsAlive)
        {
            _bolStopDownloading = true;

            _thread.Join(3000);
            if (_thread.IsAlive)
            {
                _thread.Abort();
                _thread.Join(5000);
            }
        }
    }

    public DownloadStatus Status
    {
        get
        {
            // Error takes precedence; the remaining states are read from the drive, not from the
            // worker.
            if (_status == DownloadStatus.Error)
                return _status;

            // Any binary, wave or original-wave file on the drive counts as downloading, whether
            // or not a download is running.
            if (CheckIsDownloading())
                return DownloadStatus.IsDownloading;

            if (CheckIsInitializing())
                return DownloadStatus.IsInitializing;

            return DownloadStatus.Unknown;
        }
    }

    public string RecordingID
    {
        get { return _recordingId; }
    }

    #endregion
    #region Private Methods

    /// <summary>
    /// Computed on first read and cached. A null result is not cached, so the calculation runs
    /// again on the next read.
    /// </summary>
    public Periods RecordingPeriods => _RecordingPeriods ?? (_RecordingPeriods = CalculateServicePeriods());

    /// <summary>
    /// Prefers periods from the device-events file. If loading fails or yields no periods, it falls
    /// back to the downloader's file-based periods, and a failure there returns null.
    /// </summary>
    private Periods CalculateServicePeriods()
    {
        Periods periods = null;

        try
        {
            //first check events
            try
            {
                // ToArray reads the events inside this try, so a read error falls through to the
                // file-based path.
                var events = new InMemoryDeviceEvents(loadDeviceEvents().ToArray());
                var res = DeviceEventsExtensions.GetPeriods(events); ;
                if (res != null && !res.IsEmpty)
                {
                    periods = res;
                    return periods;
                }
            }
            catch
            {
            }

            //No events so calculate from files
            var files = Directory.GetFiles(this.Path);
            periods = RecordingDownloaderVersion2.GetDownloadPeriods(this);
            return periods;
        }
        catch { }

        return periods;
    }

    public string Path
    {
        get { return _drive.Name; }
    }

    public ISubjectInfo SubjectInfo => _info;

    private void SetSubjectInfo(ISubjectInfo info)
    {
        _info = info;
    }

    /// <summary>
    /// Shared by marker loading during download and by period calculation; the file sits at the
    /// drive root.
    /// </summary>
    private IEnumerable<DeviceEvent> loadDeviceEvents()
    {
        var path = System.IO.Path.Combine(this.Path, Constants.DeviceEventsBinaryFile);
        return BraneRix.DataEngine.DeviceEvents.LoadDeviceEventsFromFile(path);
    }

    protected bool IsFileSupported(string path)
    {
        return true;
    }

    protected IniModel GetIniModel()
    {
        return _config;
    }

    protected DriveInfo GetDriveInfo()
    {
        return _drive;
    }

    /// <summary>
    /// Raises the event on the calling thread, which for DownloadAsync is the worker. Without
    /// subscribers, no event args are built.
    /// </summary>
    void OnProgressUpdate(double progress, double totalProgress, DownloadMessages msg1, DownloadMessages msg2, string fileName, string error)
    {
        if (this.DownloadStatusChanged != null)
        {
            var model = new DownloadEventArgs(progress, totalProgress, msg1, msg2, fileName, error);
            DownloadStatusChanged(this, model);
        }
    }

    /// <summary>
    /// Fills the missing error text with an empty string.
    /// </summary>
    void OnProgressUpdate(double progress, double totalProgress, DownloadMessages msg1, DownloadMessages msg2, string fileName)
    {
        this.OnProgressUpdate(progress, totalProgress, msg1, msg2, fileName, string.Empty);
    }
    /// <summary>
    /// Fills both the file name and the error text with empty strings.
    /// </summary>
    void OnProgressUpdate(double progress, double totalProgress, DownloadMessages msg1, DownloadMessages msg2)
    {
        this.OnProgressUpdate(progress, totalProgress, msg1, msg2, string.Empty, string.Empty);
    }

    /// <summary>
    /// Copies each saved property only when it exists as a string. IsLicensed becomes true only for
    /// the exact, case-sensitive text TRUE.
    /// </summary>
    private void OnPopulateDeviceInfo(DeviceInfo info)
    {
        if (this.Properties.ValueExists(Constants.OptionsString.Name, typeof(string)))
        {
            info.Name = (string)this.Properties[Constants.OptionsString.Name];
        }

        if (this.Properties.ValueExists(Constants.OptionsString.Version, typeof(string)))
        {
            info.Version = (string)this.Properties[Constants.OptionsString.Version];
        }

        if (this.Properties.ValueExists(Constants.OptionsString.FirmwareVersion, typeof(string)))
        {
            info.FirwareVersion = (string)this.Properties[Constants.OptionsString.FirmwareVersion];
        }

        if (this.Properties.ValueExists(Constants.OptionsString.Serial, typeof(string)))
        {
            info.Serial = (string)this.Properties[Constants.OptionsString.Serial];
        }

        if (this.Properties.ValueExists(Constants.OptionsString.IsLicensed, typeof(string)))
        {
            info.IsLicensed = (string)this.Properties[Constants.OptionsString.IsLicensed] == "TRUE";
        }
    }

    /// <summary>
    /// True as soon as any of three file patterns matches at the drive root. An error reading the
    /// drive, such as a removed drive, yields false.
    /// </summary>
    bool CheckIsDownloading()
    {
        try
        {
            var path = GetDriveInfo().Name;

            var dataCheck = Directory.GetFiles(path, Constants.BinarySearchPattern);
            if (dataCheck.Length > 0)
                return true;

            var waveCheck = Directory.GetFiles(path, Constants.WaveSearchPatten);
            if (waveCheck.Length > 0)
                return true;

            var audioCheck = Directory.GetFiles(path, Constants.OriginalWaveSearchPatternSlash);
            if (audioCheck.Length > 0)
                return true;
        }
        catch { }

        return false;
    }

    /// <summary>
    /// True only when exactly one setup file and no original binary files are present; read errors
    /// give false.
    /// </summary>
    bool CheckIsInitializing()
    {
        try
        {
            var path = GetDriveInfo().Name;

            var startCheck = Directory.GetFiles(path, Constants.SetupFile);
            var datacheck = Directory.GetFiles(path, Constants.OriginalBinarySearchPattern);

            if (startCheck.Length == 1 && datacheck.Length == 0)
                return true;
        }
        catch { }

        return false;
    }

    /// <summary>
    /// Takes the second semicolon field of the first line that starts with the patient-record
    /// section text, ignoring case. For example, that text followed by ;R42;X yields R42.
    /// </summary>
    private void ParseRecordingIdInfo(string path)
    {
        try
        {
            var fileLocation = System.IO.Path.Combine(path, Constants.SetupFile);
            if (!System.IO.File.Exists(fileLocation))
                return;
            var lines = new List<string>();
            lines.AddRange(System.IO.File.ReadLines(fileLocation));
            var split = from line in lines
                        where line.StartsWith(Constants.PatientRecordSection, StringComparison.CurrentCultureIgnoreCase)
                        let values = line.Split(';')
                        where values.Length > 1
                        select values;
            foreach (var values in split)
            {
                _recordingId = values[1];
                // Stops after the first match, so later matching lines are ignored.
                break;
            }
        }
        catch 
        { }
    }

    /// <summary>
    /// Prefers the encrypted patient file and falls back to the plain one. Both are decoded with
    /// FromEncryptedString, and any failure leaves SubjectInfo null.
    /// </summary>
    void ParsePatientDetails(string path)
    {
        try
        {
            var fileLocation = System.IO.Path.Combine(path, Constants.PatientInfoEncryptedFile);

            if (!System.IO.File.Exists(fileLocation))
            {
                fileLocation = System.IO.Path.Combine(path, Constants.PatientInfoFile);
            }

            if (System.IO.File.Exists(fileLocation))
            {
                var contents = System.IO.File.ReadAllText(fileLocation);
                var patientInfo = LorvitorPatientInfo.FromEncryptedString(contents);
                SetSubjectInfo(patientInfo);                 
            }
        }
        catch 
        { }
    }

    public bool IsDownloading
    {
        get
        {
            return _isDownloading;
        }
    }

    public ConfigCommand CreateCommand()
    {
        return new ConfigCommand(true);
    }

    /// <summary>
    /// Resolves filename against the drive root and returns null when the file is absent; the file
    /// length is narrowed to int for DeviceStream.
    /// </summary>
    public IDeviceStream GetFileStream(string filename)
    {
        var patientSnapShotPath = System.IO.Path.Combine(this.Path, filename);
        if (!File.Exists(patientSnapShotPath))
            return null;

        var fs = File.Open(patientSnapShotPath, FileMode.Open, FileAccess.Read);
        return new DeviceStream(fs, (int)fs.Length);
    }

    /// <summary>
    /// Unlike GetFileStream, this uses filename as given rather than combining it with the drive
    /// root; a missing file gives 0.
    /// </summary>
    public long GetFileStreamLength(string filename)
    {
        if (File.Exists(filename))
        {
            var fi = new FileInfo(filename);
            return fi.Length;
        }
        return 0;
    }

    /// <summary>
    /// Bare file names from the drive root only, without subdirectories.
    /// </summary>
    public String[] FilesOnDevice => Directory.GetFiles(Path).Select(System.IO.Path.GetFileName).ToArray();

    /// <summary>
    /// Does nothing when the file is absent.
    /// </summary>
    public void DeleteFileFromConfig(string filename)
    {
        var patientSnapShotPath = System.IO.Path.Combine(_drive.Name, filename);
        if (File.Exists(patientSnapShotPath))
        {
            File.Delete(patientSnapShotPath);
        }
    }

    public void DeleteStudyFilesOnDevice()
    {
        // Locates the drive through the saved CurrentDriveName property, not through _drive.
        var drive = this.Properties[Constants.OptionsString.CurrentDriveName].ToString();

        var files = Directory.GetFiles(drive);
        foreach(var file in files)
        {
            var extension = System.IO.Path.GetExtension(file).TrimStart('.');
            var workingExtensions = "bwf; wav; bni";
            // The check is a substring test on the list text, so an extension such as ".wav",
            // without its dot, matches "; wav".
            if (!String.IsNullOrEmpty(extension) 
                && (workingExtensions.Contains(extension.ToLower())))
            {
                try
                {
                    // Clears read-only and other attributes first so the delete can succeed.
                    // Failures are swallowed per file.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                catch { }
            }
        }
    }

    public void CopyFileToConfig(string localFileName, string diskFileName, bool deleteLocalFile)
    {
        //write it to disk
        var destFile = System.IO.Path.Combine(this.Path, diskFileName);
        // Overwrites any drive file of that name. A failing copy throws before the local file is
        // deleted.
        File.Copy(localFileName, destFile, true);

        if(deleteLocalFile)
            File.Delete(localFileName);
    }

    /// <summary>
    /// Sums the sizes of top-level files on the drive; files that cannot be read are skipped.
    /// </summary>
    public long RecordingSize
    {
        get
        {
            long total = 0;
            var files = Directory.GetFiles(_drive.Name);
            foreach(var file in files)
            {
                try
                {
                    var fileInfo = new FileInfo(file);
                    total += fileInfo.Length;
                }
                catch { }
            }
            return total;
        }
    }

    #endregion
}

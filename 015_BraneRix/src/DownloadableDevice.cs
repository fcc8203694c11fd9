/*
 * Treats a removable drive holding Lorvitor recorder files as a downloadable, ejectable receiver
 * device. Construction reads the drive root: logger.log and data.lorvitor build the recording
 * template, lorvitor.cfg can replace the INI model, and patient.bin supplies subject info. A
 * download copies four configuration files into the recording's directory, then hands every .nxm
 * and .nxa file to RecordingDownloaderVersion3 with a LorvitorDevicePackageDecoder, turning its
 * progress into DownloadStatusChanged events. Serial channels are resolved on demand through
 * virtual device plugins, so SetDevices must be called before downloading. Apart from a stored
 * Failed state, status is derived from the files currently on the drive.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.FileFormat;
using BraneRix.CommonStrings;


internal sealed class DownloadableDevice : DeviceBase, IDownloadDevice, IEjectableDevice
{
    // LorvitorDevice specific
    IniModel m_LorvitorModel = null;
    /// <summary>
    /// Root of the removable drive; every file path in this class is combined with its Name, for
    /// example "E:\".
    /// </summary>
    DriveInfo m_drive = null;

    // Downloader.
    public event EventHandler<DownloadEventArgs> DownloadStatusChanged;
    /// <summary>
    /// Only ever assigned Failed, when DownloadProcedure receives something that is not an
    /// IRecording; Status then returns it and otherwise ignores this field. Volatile because a
    /// worker thread may write it.
    /// </summary>
    volatile DownloadStatus m_status;
    String m_recordingId = String.Empty;
    /// <summary>
    /// Written by CancelDownload and reset by each Download call, and read by the worker thread;
    /// volatile so the worker sees the change without a lock.
    /// </summary>
    volatile bool b_isCancelled = false;
    /// <summary>
    /// Only DownloadAsync assigns this, so CancelDownload has nothing to stop during a synchronous
    /// Download.
    /// </summary>
    Thread downloadThread = null;
    /// <summary>
    /// Cache behind RecordingPeriods; it stays null after a failed fetch, so the next read tries
    /// again.
    /// </summary>
    Periods m_periods = null;
    /// <summary>
    /// True from the start of Download or DownloadAsync until the finally block of
    /// DownloadProcedure.
    /// </summary>
    volatile bool b_isDownloading = false;

    // Optional data
    IDevices m_devices = null;
    /// <summary>
    /// Decoded from patient.bin while the device is constructed; null when that file is absent.
    /// </summary>
    ISubjectInfo m_subjectInfo = null;
    /// <summary>
    /// Rebuilt for each download and closed in its finally block; the RequiresSerialDecoder handler
    /// returns early while it is null.
    /// </summary>
    LorvitorDevicePackageDecoder m_decoder = null;
    /// <summary>
    /// Non-null only while DownloadProcedure runs; the progress lambda reads its completion flags.
    /// </summary>
    RecordingDownloaderVersion3 m_downloadHelper = null;

    /// <summary>
    /// The model passed in is used only until RefreshStatus finds lorvitor.cfg on the drive.
    /// </summary>
    public DownloadableDevice(String driverLetter, IniModel lorvitorModel)
    {
        this.m_LorvitorModel = lorvitorModel;

        InitializeComponent(driverLetter);
    }

    /// <summary>
    /// m_drive must be set before RefreshStatus, because GetFileStream combines every file name
    /// with m_drive.Name.
    /// </summary>
    private void InitializeComponent(String driverLetter)
    {
        m_drive = new DriveInfo(driverLetter);
        RefreshStatus(driverLetter);
    }

    //IDeviceVersionInfo Implemntation
    public override bool DynamicTemplate
    {
        get { return true; }
    }

    public override String Name
    {
        get
        {
            return Strings.LorvitorA1;
        }
    }

    public override String ID
    {
        get
        {
            return "0069E4D4-2965-45a7-9BAA-78ED05349982";
        }
    }

    public override String Serial
    {
        get
        {
            // Returns the Serial key of the Device section, or an empty string when the model, the
            // section or the key is missing.
            if ((this.m_LorvitorModel != null) && (this.m_LorvitorModel.Contains("Device")))
            {
                IniRoot devRoot = this.m_LorvitorModel["Device"];

                if (devRoot.Contains("Serial"))
                {
                    return devRoot["Serial"].Value;    
                }

            }

            return String.Empty;
        }
    }

    
    public override Version Version
    {
        get
        {
            return new Version(1, 0, 0);
        }
    }
    
    public override DeviceCategory Category
    {
        get { return DeviceCategory.Receiver; }
    }

    protected override void OnSaveSettings(PropertyBag values)
    {
        //Save plugin specific properities into the bag.
        values["_$LORVITORName"] = this.Name;
        values["_$LORVITORProvider"] = this.Provider;

        // Each INI entry is stored under "section:key". SignalName keys also get the entry's
        // position in the section, so a section "Ch" with Type, SignalName, SignalName yields
        // Ch:Type, Ch:SignalName1 and Ch:SignalName2.
        if (m_LorvitorModel != null)
        {
            foreach (IniRoot root in m_LorvitorModel)
            {
                int counter = 0;
                foreach (IniItem item in root)
                {
                    String	name = root.Name + ':' + item.Name;
                    
                    if (item.Name == "SignalName")
                    {
                        name += counter.ToString();
                    }

                    values[name] = item.Value;
                    // The counter advances for every entry, not only SignalName ones, so the
                    // suffixes follow position in the section.
                    counter++;
                }
            }
        }
    }

    protected override void OnPopulateDeviceInfo(IDeviceInfo deviceInfo)
    {
        // The "as" cast gives null when the caller passes an IDeviceInfo that is not a DeviceInfo.
        this.RefreshStatus(deviceInfo as DeviceInfo);
    }

    public void Eject(IDeviceManager deviceManager)
    {
        // Removes the backslash from the drive root, so "E:\" becomes "E:".
        var rmov = new EjectUSBMedia(m_drive.Name.Replace("\\", ""));
        rmov.Eject();
        // The device leaves the manager's list only after Eject returns; if Eject throws, the
        // device stays listed.
        deviceManager.Devices.Remove(this);
    }
    
    
    
    /* IDownloadDevice implementation [start] */
    public void Download()
    {
        // With no Recording set, nothing happens and no event is raised.
        if (this.Recording == null)
        {
            return;
        }

        this.b_isDownloading = true;
        this.b_isCancelled = false;
        // Runs on the caller's thread and blocks until the whole download ends; events are raised
        // on that thread.
        this.DownloadProcedure(this.Recording);
    }

    public void DownloadAsync()
    {
        if (this.Recording == null)
        {
            return;
        }

        this.b_isDownloading = true;
        this.b_isCancelled = false;
        // The Recording is passed as the thread argument. Events are then raised on this worker
        // thread, so UI subscribers must marshal them themselves.
        this.downloadThread = new Thread(new ParameterizedThreadStart(DownloadProcedure));
        this.downloadThread.Start(this.Recording);
    }

    private void DownloadProcedure(Object oRecording)
    {
        IRecording recording = oRecording as IRecording;
        
        if (null == recording)
        {
            // No event is raised in this case; only Status reports the failure.
            m_status = DownloadStatus.Failed;
            return;
        }

        try
        {
            // First event of every download, sent with zero progress before any file is touched.
            RaiseDownloadEvent(0, 0, DownloadMessages.Cleanup, DownloadMessages.Undefined);

            //Copy configuration files first
            string[] sourceConfigFiles = GetConfigFilenamesFrom(Path);
            // Source and target arrays list the same four names in the same order, so index i
            // pairs each file with its copy.
            string[] TargetConfigFiles = GetConfigFilenamesTo(recording.Info.Location.Directory);

            for (int i = 0; i < sourceConfigFiles.Length; i++)
            {
                try
                {
                    // Copy does not overwrite, so a file already in the recording directory, or a
                    // source missing from the drive, throws and the empty catch skips it.
                    File.Copy(sourceConfigFiles[i], TargetConfigFiles[i]);

                    // Check for user cancellation.
                    if (b_isCancelled)
                    {
                        return;
                    }
                }
                catch
                { 
                }
            }

            List<String> types = new List<String>();
            // Only .nxm and .nxa files from the drive root are downloaded; .nxd files affect only
            // HasPartialData.
            types.AddRange(GetFilesToDownload("*.nxm"));
            types.AddRange(GetFilesToDownload("*.nxa"));

            //Prepare the decoder properties.
            m_decoder = new LorvitorDevicePackageDecoder(true)
            {
                Recording = this.Recording,
                FileFormat = this.Recording.FileFormat,
                DeviceType = this.Name,
                DeviceSerial = this.Serial
            };

            //RegisterScript State
            m_decoder.RequiresSerialDecoder += new EventHandler<LorvitorDevicePackageDecoder.SerialDecoderArgs>(m_decoder_RequiresSerialDecoder);

            // Invoke dedicated downloader
            m_downloadHelper = new RecordingDownloaderVersion3(m_decoder, this);
            
            // Each progress report becomes at most one event: data progress until the data part
            // completes, then audio progress. Once both parts are complete the handler raises
            // nothing, and the completion flags it collects travel in the messages argument.
            m_downloadHelper.ProgressUpdate += (o, e) =>
                {
                    DownloadMessages messages = DownloadMessages.Undefined;
                    if (m_downloadHelper.IsDataDownloadComplete)
                    {
                        // Signal that data download was completed
                        messages |= DownloadMessages.DataDownloadComplete;
                    }

                    if (m_downloadHelper.IsAudioDownloadComplete)
                    {
                        // Signal that audio download was completed
                        messages |= DownloadMessages.AudioDownloadComplete;
                    }

                    if (!m_downloadHelper.IsDataDownloadComplete)
                    {
                        RaiseDownloadEvent(e.DataProgress, e.TotalProgress, DownloadMessages.DownloadingData, messages, e.FileName);
                    }
                    else if (!m_downloadHelper.IsAudioDownloadComplete)
                    {
                        RaiseDownloadEvent(e.AudioProgress, e.TotalProgress, DownloadMessages.DownloadingAudio, messages, e.FileName);
                    }
                };

            // Perform the actual downloading.
            m_downloadHelper.DownloadRecordingTo(types.ToArray(), recording);

            // On success one event with progress 100 and totalProgress -1 announces ProcessingData
            // with both completion flags set.
            if (m_downloadHelper.IsDownloadSuccsesfull)
            {
                RaiseDownloadEvent(100, -1, DownloadMessages.ProcessingData, DownloadMessages.Begin | DownloadMessages.DataDownloadComplete 
                    | DownloadMessages.AudioDownloadComplete);

            }
            else
            {
                RaiseDownloadEvent(0, -1, DownloadMessages.Failed, DownloadMessages.Undefined, String.Empty);
            }
        }
        catch(Exception error)
        {
            // Any exception outside the per-file copy loop ends here, and its message is forwarded
            // in the event.
            RaiseDownloadEvent(0, -1, DownloadMessages.Failed, DownloadMessages.Undefined, String.Empty, error.Message);
        }
        finally
        {
            // Runs on success, failure, cancellation and abort alike, so IsDownloading always
            // drops back to false.
            this.b_isDownloading = false;
            this.m_downloadHelper = null;

            // The new delegate equals the one added earlier because it wraps the same method and
            // target, so the removal detaches that handler.
            if (m_decoder != null)
            {
                m_decoder.Close();
                m_decoder.RequiresSerialDecoder -= new EventHandler<LorvitorDevicePackageDecoder.SerialDecoderArgs>(m_decoder_RequiresSerialDecoder);
            }
            // Turn off recording signal State
            if (recording.Signals != null)
            {
                // Every signal of the downloaded recording is marked offline once the download
                // ends.
                foreach (var s in recording.Signals)
                {
                    s.IsOnline = false;
                }
            }
        }
        
    }

    /// <summary>
    /// Searches only the top level of the drive root; an unavailable drive makes Directory.GetFiles
    /// throw.
    /// </summary>
    private String[] GetFilesToDownload(String pattern)
    {
        return Directory.GetFiles(m_drive.Name, pattern);
    }

    /// <summary>
    /// Called by the decoder when a channel needs a serial decoder. It does nothing unless
    /// SetDevices was called and a decoder exists, in which case the channel gets no serial
    /// decoder.
    /// </summary>
    void m_decoder_RequiresSerialDecoder(object sender, LorvitorDevicePackageDecoder.SerialDecoderArgs e)
    {
        if (m_devices == null || m_decoder == null)
        {
            return;
        }

        IDevicePlugin plugin = m_devices.Plugins.FirstOrDefault(p => p.ID == e.ID);

        //Query Virtual device only. BT devices are not virtual
        if ((plugin == null) || !plugin.IsVirtual)
        {
            return;
        }

        //Get virtual interface and setup a serial virtual decoder.
        IDevice device = plugin.CreateDevice();
        // The temporary device shares this device's Recording before its serial decoder is
        // requested.
        device.Recording = this.Recording;
        QuadeZoerialDeviceDecoder serialDataDecoder = ((IVirtualDevice)device).GetSerialDecoder() as QuadeZoerialDeviceDecoder;
        serialDataDecoder.Initialize();
        // The initialized decoder is registered under the channel ID from the request.
        m_decoder.AddSerialDecoder(e.ChannelID, serialDataDecoder);
    }
    
    /// <summary>
    /// Destination paths in the recording directory, in the same order as GetConfigFilenamesFrom.
    /// </summary>
    private String[] GetConfigFilenamesTo(String basePath)
    {
        List<String> files = new List<String>();
        files.Add(System.IO.Path.Combine(basePath, "device.def"));
        files.Add(System.IO.Path.Combine(basePath, "devices.txt"));
        files.Add(System.IO.Path.Combine(basePath, "keywords.cfg"));
        files.Add(System.IO.Path.Combine(basePath, "logger.log"));

        return files.ToArray();
    }

    /// <summary>
    /// Source paths on the drive root; the order must match GetConfigFilenamesTo.
    /// </summary>
    private String[] GetConfigFilenamesFrom(String basePath)
    {
        List<String> files = new List<String>();
        files.Add(System.IO.Path.Combine(basePath, "device.def"));
        files.Add(System.IO.Path.Combine(basePath, "devices.txt"));
        files.Add(System.IO.Path.Combine(basePath, "keywords.cfg"));
        files.Add(System.IO.Path.Combine(basePath, "logger.log"));

        return files.ToArray();
    }


    public void CancelDownload()
    {
        // Acts only on a thread started by DownloadAsync that is still running.
        if ((this.downloadThread != null) && (this.downloadThread.IsAlive))
        {
            this.b_isCancelled = true;

            // Join with a small time-out.
            this.downloadThread.Join(3000);

            if (this.downloadThread.IsAlive)
            {
                // After 3 seconds without an exit the thread is aborted, and the caller waits up
                // to 5 more seconds, at most about 8 seconds in all.
                this.downloadThread.Abort();
                this.downloadThread.Join(5000);
            }
        }
    }

    public DownloadStatus Status
    {
        get
        {
            // A stored Failed state takes precedence over anything found on the drive.
            if (m_status == DownloadStatus.Failed)
            {
                return m_status;
            }

            // Any .nxm or .nxa file counts as complete data; otherwise .nxd files plus logger.log
            // count as Partial, and anything else as None.
            if (HasIziScanData())
            {
                return DownloadStatus.Compete;
            }

            if (HasPartialData())
            {
                return DownloadStatus.Partial;
            }

            return DownloadStatus.None;
        }
    }

    public String RecordingID
    {
        get { return m_recordingId; }
    }

    public Periods RecordingPeriods
    {
        get
        {
            // Cache recording periods (by prasing it once):
            if (this.m_periods == null)
            {
                // The periods are parsed once and cached; a null result is fetched again on the
                // next read.
                FetchRecordingPeriods();
            }

            return this.m_periods;
        }
    }

    private void FetchRecordingPeriods()
    {
        try
        {
            // Periods come from events in logger.log first; if none are parsed or the result is
            // empty, RecordingDownloaderVersion2 supplies them.
            try
            {
                InMemoryDeviceEvents inMemoryPool = new InMemoryDeviceEvents(this.ReadEvtText());
                Periods recordingPeriods = inMemoryPool.GetPeriods();

                if (recordingPeriods != null && !recordingPeriods.IsEmpty)
                {
                    this.m_periods = recordingPeriods;
                    return;
                }
            }
            catch 
            {
            }

            // If this fallback also throws, m_periods stays null.
            this.m_periods = RecordingDownloaderVersion2.GetDownloadPeriods(this);
        }
        catch
        {
        }

    }

    public String Path
    {
        get
        {
            return this.m_drive.Name;
        }
    }

    public bool IsDownloading
    {
        get
        {
            return b_isDownloading;
        }
    }

    /// <summary>
    /// Parses logger.log on the drive line by line, skipping lines for which DeviceEvent.FromString
    /// returns null.
    /// </summary>
    private DeviceEvent[] ReadEvtText()
    {
        List<DeviceEvent> events = new List<DeviceEvent>();

        try
        {
            String[] evtTextLines = File.ReadAllLines(System.IO.Path.Combine(this.Path, "logger.log"));

            DeviceEvent newDevEvent;

            foreach (var currentLine in evtTextLines)
            {
                newDevEvent = DeviceEvent.FromString(currentLine);
                if (newDevEvent != null)
                {
                    events.Add(newDevEvent);
                }
            }
        }
        catch
        {
        }

        // A missing file gives an empty array; a failure partway through returns the events parsed
        // until then.
        return events.ToArray();
    }

    protected bool CanSave(string hardwareKey)
    {
        // Accepts every hardware key.
        return true; 
    }

    protected IniModel GetIniConfig()
    {
        // Returns the model from lorvitor.cfg when that file was on the drive, otherwise the one
        // given to the constructor.
        return this.m_LorvitorModel;
    }

    protected DriveInfo GetDriveInfo()
    {
        return this.m_drive;
    }

    private void RaiseDownloadEvent(double progress, double totalProgress, DownloadMessages command, DownloadMessages messages, String fileName, String message)
    {
        // Without subscribers nothing is built or raised; the shorter overloads fill file name and
        // message with empty strings.
        if (DownloadStatusChanged != null)
        {
            DownloadEventArgs eArgs = new DownloadEventArgs(progress, totalProgress, command, messages, fileName, message);
            DownloadStatusChanged(this, eArgs);
        }
    }

    private void RaiseDownloadEvent(double progress, double totalProgress, DownloadMessages command, DownloadMessages messages, String fileName)
    {
        RaiseDownloadEvent(progress, totalProgress, command, messages, fileName, String.Empty);
    }

    private void RaiseDownloadEvent(double progress, double totalProgress, DownloadMessages command, DownloadMessages messages)
    {
        RaiseDownloadEvent(progress, totalProgress, command, messages, String.Empty, String.Empty);
    }
    /// <summary>
    /// Copies each value from the device Properties only when it exists as a string; fields without
    /// a value keep whatever the caller set.
    /// </summary>
    private void RefreshStatus(DeviceInfo info)
    {
        var props = Properties;

        if (Properties.ValueExists("BraneRix.Device.Model", typeof(String)))
        {
            info.Name = (String)props["BraneRix.Device.Model"];
        }

        if (Properties.ValueExists("BraneRix.Device.Version", typeof(String)))
        {
            info.Version = (String)props["BraneRix.Device.Version"];
        }

        if (Properties.ValueExists("BraneRix.Device.FirmwareVersion", typeof(String)))
        {
            info.FirwareVersion = (String)props["BraneRix.Device.FirmwareVersion"];
        }

        if (Properties.ValueExists("BraneRix.Device.Serial", typeof(String)))
        {
            info.Serial = (String)props["BraneRix.Device.Serial"];
        }

        if (Properties.ValueExists("BraneRix.Device.IsLicensed", typeof(String)))
        {
            // Only the exact text "True" counts, so "true" or "1" leave IsLicensed false.
            info.IsLicensed = ((String)props["BraneRix.Device.IsLicensed"]) == "True";
        }            
    }
    #region Status Facilities
    /// <summary>
    /// if itziScan exists
    /// </summary>
    private bool HasIziScanData() 
    {
        try
        {
            // Counts the .nxm and .nxa files on the drive root; if the drive cannot be read the
            // result is false.
            int numOfNxmFiles = GetFilesToDownload("*.nxm").Length;
            int numOfNxdFiles = GetFilesToDownload("*.nxa").Length;

            return (numOfNxmFiles + numOfNxdFiles) > 0;
        }
        catch
        { 
        }

        return false;
    }

    /// <summary>
    /// if data.nxd exists but itziScan is absent
    /// </summary>
    private bool HasPartialData()
    {
        try
        {
            // Both the .nxd files and logger.log must be present; any drive error yields false.
            return (GetFilesToDownload("*.nxd").Length > 0) && (GetFilesToDownload("logger.log").Length == 1);
        }
        catch
        {
        }

        return false;
    }
    #endregion

    private void RefreshStatus(String driverLetter)
    {
        // The base template is parsed from logger.log. data.lorvitor then either supplies the whole
        // template, when logger.log is absent, or overrides only its tags.
        IDeviceStream defStream = this.GetFileStream("logger.log");
        
        if (defStream != null)
        {
            //Parse the language RecordingTemplate
            SetupParser parser = new SetupParser();
            // The template is tagged with this device's ID and the version "1.0".
            this.RecordingTemplate = parser.ToTemplate(defStream.ReadAllText(Encoding.UTF8), this.ID, "1.0");
            defStream.Close();
        }

        IDeviceStream xmlStream = this.GetFileStream("data.lorvitor");
        RecordingTemplate xmlTemplate = null;

        if (xmlStream != null)
        {
            //Parse the language RecordingTemplate
            String xmlContent = xmlStream.ReadAllText(Encoding.UTF8);
            xmlTemplate = RecordingTemplate.FromXml(xmlContent);
            xmlStream.Close();
        }

        if (this.RecordingTemplate == null && xmlTemplate != null)
        {
            this.RecordingTemplate = xmlTemplate;
        }
        else if (this.RecordingTemplate != null && xmlTemplate != null)
        {
            // Copy tags only from V1 (all other data will be from the V0 language file).
            this.RecordingTemplate.Tags = xmlTemplate.Tags;
        }

        // When present, lorvitor.cfg replaces the model passed to the constructor, so Serial and saved
        // settings reflect the drive contents.
        IDeviceStream modelStream = this.GetFileStream("lorvitor.cfg");
        if (modelStream != null)
        {
            // The file is read without an explicit encoding, unlike the UTF-8 reads above.
            m_LorvitorModel = IniFile.ParseTextContent(modelStream.ReadAllText());
            modelStream.Close();
        }

        if (null != RecordingTemplate)
        {
            // RecordingID stays empty when neither logger.log nor data.lorvitor produced a
            // template.
            m_recordingId = RecordingTemplate.RecordingID;
        }

        // Trying to fetch suject info if it is avalable. This might fail due to "Encrypted string cannot
        // be empty".
        IDeviceStream patientStream = this.GetFileStream("patient.bin");
        // Only the stream is guarded here; a decoding exception leaves RefreshStatus and therefore
        // the constructor.
        if (patientStream != null)
        {
            try
            {
                this.m_subjectInfo = LorvitorPatientInfo.FromEncryptedString(patientStream.ReadAllText(Encoding.UTF8));
            }
            finally
            {
                patientStream.Close();
            }
        }
    }

    public ConfigCommand CreateCommand()
    {
        return new ConfigCommand(false);
    }

    public void SetDevices(IDevices devices)
    {
        m_devices = devices;
    }

    public IDeviceStream GetFileStream(String fileName)
    {
        // File names are taken relative to the drive root.
        var filePath = System.IO.Path.Combine(this.m_drive.Name, fileName);
        if (File.Exists(filePath))
        {
            var fileStream = File.Open(filePath,FileMode.Open, FileAccess.Read);
            // Opened read-only, with the length cast to Int32; the caller must close the stream. A
            // missing file returns null.
            return new DeviceStream(fileStream, (Int32) fileStream.Length);
        }

        return null;
    }

    /// <summary>
    /// Lists only the top level of the drive root, in the order Directory.GetFiles returns.
    /// </summary>
    public String[] FilesOnDevice { get { return Directory.GetFiles(this.Path); } }

    public ISubjectInfo SubjectInfo
    {
        get
        {
            return this.m_subjectInfo;
        }
    }

    public long GetFileStreamLength(String file)
    {
        // Unlike GetFileStream, the name is not combined with the drive root, so a full path is
        // expected.
        FileInfo info = new FileInfo(file);
        return info.Length;
    }

    public void DeleteFileFromConfig(String file)
    {
        // A missing file is ignored; any other deletion error reaches the caller.
        var fullName = System.IO.Path.Combine(this.m_drive.Name, file);
        if (File.Exists(fullName))
        {
            File.Delete(fullName);
        }
    }

    public void DeleteStudyFilesOnDevice()
    {
        try
        {
            string ext;
            // The match is a substring test on this joined list, so any extension whose lowercase
            // form appears in it is deleted, for example ".NXM" becomes ".nxm" and matches.
            string del = ".nxd.nxm.nxa.evt.lorvitor.cfg";
            foreach (string file in Directory.GetFiles(this.m_drive.Name))
            {
                ext = System.IO.Path.GetExtension(file);
                if (!String.IsNullOrEmpty(ext) && del.Contains(ext.ToLower()))
                {
                    try
                    {
                        // Clearing attributes first lets read-only files be deleted; a file that
                        // still fails is skipped.
                        File.SetAttributes(file, FileAttributes.Normal);
                        File.Delete(file);
                    }
                    catch
                    {
                    }
                }
            }
        }
        catch
        {
        }
    }

    public void CopyFileToConfig(String sourcePath, String fileOnConfig, Boolean isMove)
    {
        var fullOutputName = System.IO.Path.Combine(Path,fileOnConfig);
        // An existing file of that name on the drive is overwritten.
        File.Copy(sourcePath, fullOutputName, true);

        if (isMove)
        {
            // A move is a copy followed by deleting the source, which happens only if the copy did
            // not throw.
            File.Delete(sourcePath);
        }
    }

    public long RecordingSize
    {
        get
        {
            long size = 0;
            // Sums the sizes of top-level files on the drive root, skipping files that cannot be
            // read; a failure to list the drive reaches the caller.
            foreach (string file in Directory.GetFiles(this.m_drive.Name))
            {
                try
                {
                    FileInfo info = new FileInfo(file);
                    size += info.Length;
                }
                catch
                {
                }
            }

            return size;
        }
    }
}

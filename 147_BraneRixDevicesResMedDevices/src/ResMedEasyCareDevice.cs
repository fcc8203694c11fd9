/*
 * Follows a ResMed EasyCare session live by reading its preferences XML on a background thread
 * about every five seconds. When that file names a session that ended under two minutes ago, the
 * thread opens the session's EDF file and creates recording signals from its header. For each
 * newer end time it reads the last data record and writes each signal's slice to a writable signal
 * session. Start needs a context and an existing preferences file; Stop clears the run flag and
 * wakes the thread through the shared AutoResetEvent. Header, readers, file name and last end time
 * persist between passes.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.ApplicationModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.ResMedDevices.EDF;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.ResMedDevices
{
    internal class ResMedEasyCareDevice : DeviceBase, IOnlineDevice
    {
        private OnlineStatus _status = OnlineStatus.Stopped;
        private string _serialnumber;
        private string _preferencesPath = string.Empty;
        private Thread _monitorThread;
        /// <summary>
        /// Volatile so the monitor thread sees Stop's write at once; the loop checks it between
        /// steps and returns mid-pass when it turns false.
        /// </summary>
        private volatile bool _run;
        /// <summary>
        /// MinValue makes the first loop pass process right away; it is updated only at the end of
        /// a finished pass.
        /// </summary>
        private DateTime _lastProcessTime = DateTime.MinValue;
        private string _previousDataFile = string.Empty;
        private DateTime _previousEndTime = DateTime.MinValue;
        private EDFHeader _header;
        private BinaryReader _reader;
        private EDFSessionReader _sessionreader;
        private IOnlineDeviceContext _context;
        private bool _useCustomPreferencesLocation = false;
        private string _customPreferencesLocation = string.Empty;

        public ResMedEasyCareDevice() : base()
        {
            // A fresh GUID serves as serial for a new device; OnLoadSettings replaces it with the
            // stored one so a saved device keeps its serial.
            _serialnumber = Guid.NewGuid().ToString();
            _customPreferencesLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ResMed");
        }

        /// <summary>
        /// The monitor loop sleeps up to five seconds on this; Stop sets it so the loop wakes at
        /// once instead of waiting out the timeout.
        /// </summary>
        private AutoResetEvent _event = new AutoResetEvent(false);

        public override DeviceCategory Category
        {
            get { return DeviceCategory.OnlineDevice; }
        }

        public override string Name
        {
            get { return Strings.ResMedEasyCareInterfaceName; }
        }

        public override string ID
        {
            get { return "TelmeTec.ResMedEasyCare"; }
        }

        public override string Serial
        {
            get { return _serialnumber; }
        }

        public string DataPath { get; set; }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        protected override void OnLoadSettings(PropertyBag properties)
        {
            base.OnLoadSettings(properties);
            if (properties.ValueExists("Serial", typeof(string)))
                _serialnumber = (string)properties["Serial"];
            if (properties.ValueExists("UseCustomPreferencesLocation", typeof(Boolean)))
                _useCustomPreferencesLocation = (bool)properties["UseCustomPreferencesLocation"];
            if (properties.ValueExists("CustomPreferencesLocation", typeof(string)))
                _customPreferencesLocation = (string)properties["CustomPreferencesLocation"];
        }

        protected override void OnSaveSettings(PropertyBag properties)
        {
            base.OnSaveSettings(properties);
            properties["Serial"] = _serialnumber;
            properties["UseCustomPreferencesLocation"] = _useCustomPreferencesLocation;
            properties["CustomPreferencesLocation"] = _customPreferencesLocation;
        }


        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

        public event EventHandler<OnlineConnectionLostEventArgs> ConnectionLost;

        public event EventHandler<WaitingForDeviceEventArgs> WaitingForDevice;

        public event EventHandler<OnlineRecordingStoppedEventArgs> RecordingStopped;

        public void Initialize()
        {
            // No Initialization required by this device
        }

        /// <summary>
        /// Reports an error and returns when no context has been set; a second call while started
        /// does nothing, so no second thread is made.
        /// </summary>
        public void Start()
        {
            if (_context == null)
            {
                SetStatus(OnlineStatus.Error, Strings.ResMedEasyCareOnlineContextMissing);
                return;
            }

            if (Status == OnlineStatus.Started)
                return; // Allready started

            // Locate the XML file
            string path = _useCustomPreferencesLocation ? _customPreferencesLocation : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ResMed");
            // The custom folder is used only when the flag is on; otherwise the user's Personal
            // folder plus ResMed, the same as the constructor's default.
            _preferencesPath = Path.Combine(path, "UserPreferences.xml");
            if (string.IsNullOrEmpty(_preferencesPath) || !File.Exists(_preferencesPath))
            {
                SetStatus(OnlineStatus.Error, Strings.ResMedEasyCarePreferencesMissing);
                return;
            }

            _monitorThread = new Thread(MonitorThread);
            _run = true;
            _monitorThread.Start();

            SetStatus(OnlineStatus.Started, Strings.ResMedEasyCareStarting);
        }

        private void MonitorThread()
        {
            while (_run)
            {
                // Throttles work to once per five seconds since the last finished pass; failed
                // loads skip the timestamp update and are retried.
                if ((DeviceClock.Now - _lastProcessTime).TotalSeconds > 5)
                {
                    // Load XML File
                    XmlDocument xml = new XmlDocument();
                    try
                    {
                        xml.Load(_preferencesPath);
                    }
                    catch (IOException)
                    {
                        // An IO or XML error while loading leaves all state as it was; the loop
                        // waits up to five seconds and tries again.
                        _event.WaitOne(5000);
                        continue;
                    }
                    catch (XmlException)
                    {
                        _event.WaitOne(5000);
                        continue;
                    }

                    // Read Information out of XML File.
                    string prevFile = string.Empty;
                    // Stays MinValue when the element is missing or does not parse, since TryParse
                    // then yields MinValue; the two-minute test below then fails and nothing is
                    // read.
                    DateTime prevEndTime = DateTime.MinValue;

                    // Stop if thread is requested to stop.
                    if (_run == false)
                        return;

                    if (xml.DocumentElement["UserPreferences_General"] != null)
                    {
                        XmlElement xmlGeneral = xml.DocumentElement["UserPreferences_General"];
                        if (xmlGeneral["PrevSessionFile"] != null)
                            prevFile = xmlGeneral["PrevSessionFile"].InnerText;
                        if (xmlGeneral["PrevSessionEndTime"] != null)
                            DateTime.TryParse(xmlGeneral["PrevSessionEndTime"].InnerText, out prevEndTime);
                    }

                    // Did the previous session end less than 2 minutes ago.
                    if ((DeviceClock.Now - prevEndTime).TotalMinutes < 2)
                    {
                        // Was it a new file written then "stop" the old session
                        if (string.Compare(_previousDataFile, prevFile, true) != 0)
                        {
                            // The XML now names a different file than the one loaded, compared
                            // ignoring case, so the header is dropped and the session reader
                            // closed; the block below then opens the new file.
                            _header = null; //Reload
                            if (_sessionreader != null)
                            {
                                _sessionreader.Close();
                                _sessionreader = null;
                                _reader = null;
                            }
                        }

                        if (_run == false)
                            return;

                        // Create a new signal and session for the latest data.
                        if (string.IsNullOrEmpty(prevFile) == false && _header == null)
                        {
                            FileStream fs;
                            try
                            {
                                // FileShare.ReadWrite lets the file be opened while another
                                // process still has it open for writing.
                                fs = new FileStream(prevFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                            }
                            catch (IOException)
                            {
                                // _header stays null, so the next pass tries to open the file
                                // again.
                                _event.WaitOne(5000);
                                continue;
                            }
                            _reader = new BinaryReader(fs);

                            // Load the EDF header
                            _header = EDFLoader.LoadHeader(_reader);
                            if (_header != null)
                            {
                                CreateSignals(_reader, _header, _context);
                                _sessionreader = new EDFSessionReader(_reader, _header);
                                _previousDataFile = prevFile;
                            }
                        }

                        if (_run == false)
                            return;

                        // Read further data from the same session
                        if (_sessionreader != null && prevEndTime > _previousEndTime)
                        {
                            // Read the last record from the EDF
                            byte[] record = _sessionreader.ReadLastDataRecord();
                            // Stored at once, so each end time from the XML causes at most one
                            // record read.
                            _previousEndTime = prevEndTime;

                            // Serialize to each session
                            int p = 0;
                            // The record is taken to end at the session end time; for example an
                            // end of 10:00:30 and a 30-second record duration give a start of
                            // 10:00:00.
                            DateTime dataStart = prevEndTime.AddSeconds(-_header.Duration);
                            foreach (EDFSignalInfo info in _header.Signals)
                            {
                                ISignal signal = base.Recording.Signals[info.Label];
                                // Two bytes per sample, matching the Int16 channel format; 25
                                // samples give 50 bytes. p advances even for labels with no
                                // writable signal, so each slice is taken from its own place in
                                // the record.
                                int plength = (info.NumberOfSamplesInDataRecord * 2);
                                if (signal != null && signal is IWritableSignal)
                                {
                                    IWritableSignal ws = signal as IWritableSignal;
                                    // A new session starts when none is active or when
                                    // NeedsNewSession returns true for this start and sample
                                    // count.
                                    if (ws.ActiveSession == null || ws.NeedsNewSession(dataStart, info.NumberOfSamplesInDataRecord))
                                        ws.CreateSession(dataStart);

                                    byte[] channel = new byte[plength];
                                    Buffer.BlockCopy(record, p, channel, 0, channel.Length);
                                    ws.ActiveSession.Write(channel);
                                }
                                p += plength;
                            }
                        }

                        if (_run == false)
                            return;
                    }

                    // Reached also when the session ended two or more minutes ago, so idle passes
                    // are throttled the same way.
                    _lastProcessTime = DeviceClock.Now;
                }

                _event.WaitOne(5000);
            }
        }

        /// <summary>
        /// Builds one Int16 channel for each header signal that is not the EDF annotations channel
        /// and has no signal in the recording yet, then asks the context's file format to create
        /// them in the recording's directory and adds them to the recording.
        /// </summary>
        private void CreateSignals(BinaryReader reader, EDFHeader header, IOnlineDeviceContext context)
        {
            RecordingTemplate template = new RecordingTemplate();
            foreach (EDFSignalInfo info in header.Signals)
            {
                if (string.Compare(info.Label, "EDF Annotations", true) != 0 && base.Recording.Signals[info.Label] == null)
                {
                    ChannelTemplate channel = new ChannelTemplate();
                    channel.Format = DataFormat.Int16;
                    channel.Scale = info.UnitScaling * info.Gain;
                    channel.Offset = info.UnitScaling * info.Offset;
                    channel.Type = SignalType.Parse(info.Label);
                    channel.Label = info.Label;
                    channel.Unit = info.Unit;
                    channel.HASH = base.Recording.Info.RecID;
                    channel.Source = "TelmeTec.ResMedEasyCare";
                    // Samples per record over record seconds; 250 samples in a 10-second record
                    // give 25 Hz.
                    channel.SamplingRate = (double)info.NumberOfSamplesInDataRecord / header.Duration;
                    template.Channels.Add(channel);
                }
            }
            {
                ISignals signals = context.FileFormat.CreateSignals(base.Recording.Location.Directory, template, true, base.Recording.IsOnlineRecording);
                base.Recording.Signals.AddRange(signals);
            }
        }


        /// <summary>
        /// Among .edf files whose name, without extension, ends in "dat" in any case, picks the one
        /// written last and returns its name minus the last four characters; for SESSION_DAT.edf
        /// that gives SESSION. Returns an empty string when there is no such file or the newest is
        /// four or more hours old.
        /// </summary>
        private string GetLatestFileName(string path)
        {
            string[] files = Directory.GetFiles(path, "*.edf");
            DateTime latestDate = DateTime.MinValue;
            string latestFile = string.Empty;
            foreach (string filepath in files)
            {
                string filename = Path.GetFileNameWithoutExtension(filepath);
                if (filename.ToLower().EndsWith("dat"))
                {
                    FileInfo info = new FileInfo(filepath);
                    if (info.LastWriteTime > latestDate)
                    {
                        latestDate = info.LastWriteTime;
                        latestFile = filename.Substring(0, filename.Length - 4);
                    }
                }
            }

            if ((DeviceClock.Now - latestDate).TotalHours < 4)
                return latestFile;
            return string.Empty;
        }


        /// <summary>
        /// Clearing _run and setting the event ends the loop at its next check or wait; Join gives
        /// it up to one second before the reader is closed.
        /// </summary>
        public void Stop()
        {
            // Signal exit
            _run = false;

            // Kick the thread awake
            _event.Set();

            // Wait for the thread to stop
            if (_monitorThread != null)
                _monitorThread.Join(1000);

            if (_reader != null)
                _reader.Close();
            _reader = null;
            _header = null;
            SetStatus(OnlineStatus.Stopped, Strings.ResMedEasyCareStoppingDevice);

        }


        public OnlineStatus Status
        {
            get { return _status; }
        }

        /// <summary>
        /// Handlers run synchronously on the thread that calls Start or Stop; the status is stored
        /// before they run, so they see the new value.
        /// </summary>
        private void SetStatus(OnlineStatus status, string message)
        {
            _status = status;
            if (StatusChanged != null)
                StatusChanged(this, new OnlineStatusChangeEventArgs(this, message, -1));
        }


        public bool IsSupportDevice
        {
            get { return false; }
        }

        public bool IsStandaloneDevice
        {
            get { return false; }
        }

        public bool DynamicTemplate
        {
            get { return true; }
        }

        public IOnlineDeviceContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public bool RequiresInitilization
        {
            get { return false; }
        }

        public bool IsInitialized
        {
            get { return true; }
        }
    }
}

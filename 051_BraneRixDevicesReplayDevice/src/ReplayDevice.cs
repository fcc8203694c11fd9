using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement;
using Lorvitor.ApplicationModel;
using BraneRix.DataEngine;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.ReplayDevice
{
    /// <summary>
    /// Class used for replaying BraneRix recordings
    /// </summary>
    class ReplayDevice : BraneRix.DataEngine.DeviceSupport.DeviceBase, IOnlineDevice
    {
        // What this device took of CompositeDevice, on the newer device model: the writer the start hands in,
        // the status, and Initialize/Start/Stop around the On...Device steps below.
        IRecordingWriter _writer;
        OnlineStatus _status;
        readonly Dictionary<string, int> _channels = new Dictionary<string, int>();
        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;
        public OnlineStatus Status { get { return _status; } set { SetStatus(value, string.Empty); } }
        public string StatusMessage { get; set; }
        public bool IsInitialized { get { return !RequiresInitialization; } }
        TimeSpan? IOnlineDevice.DataTimeout { get { return null; } }
        public void SetWriter(IRecordingWriter writer) { _writer = writer; }
        public void Initialize() { OnInitializeDevice(); }
        public void Start() { if (OnStartDevice()) SetStatus(OnlineStatus.Recording, Strings.StartingDevice); }
        public void Stop() { OnStopDevice(); }
        public void ReStart() { Stop(); Start(); }
        public void Parse(SerializedPackage package) { }
        public void Parse(JsonSerializedPackage package) { }
        public void SetStatus(OnlineStatus status, string message = "")
        {
            OnlineStatus old = _status;
            _status = status;
            StatusMessage = message;
            StatusChanged?.Invoke(this, new OnlineStatusChangeEventArgs(this, message, old, status));
        }

        /// <summary>
        /// Loaded recording that is played back; disposed when playback ends or the device is
        /// initialized again.
        /// </summary>
        IRecording _sourceRecording;
        Thread _recordingThread;
        /// <summary>
        /// Volatile because OnStopDevice clears it from another thread while the playback thread
        /// polls it in its loop.
        /// </summary>
        volatile bool _isRecording = false;
        /// <summary>
        /// A fresh serial for each new instance; OnLoadSettings replaces it with the saved value,
        /// so a device keeps its serial across sessions.
        /// </summary>
        string _serialNumber = Guid.NewGuid().ToString();

        /// <summary>
        /// Standard constructor
        /// </summary>
        public ReplayDevice()
        {
            SetStatus(OnlineStatus.Offline);
        }

        /// <summary>
        /// Gets the device name
        /// </summary>
        public override string Name
        {
            get
            {
                return Strings.Playback;
            }
        }

        /// <summary>
        /// Gets the device ID
        /// </summary>
        public override string TypeID
        {
            get
            {
                // Must stay equal to the ID returned by ReplayDevicePlugin, which creates this
                // device.
                return "TelmeTec.PlaybackDevice";
            }
        }

        /// <summary>
        /// Gets the device serial
        /// </summary>
        public override string Serial
        {
            get
            {
                return _serialNumber;
            }
        }

        /// <summary>
        /// Gets the device version number
        /// </summary>
        public override Version Version
        {
            get
            {
                return new Version(1,0,0);
            }
        }

        /// <summary>
        /// Gets the device category
        /// </summary>
        public override DeviceCategory Category
        {
            get { return DeviceCategory.OnlineRecorder; }
        }

        /// <summary>
        /// Populates device information
        /// </summary>
        /// <param name="info"></param>
        protected override void OnPopulateDeviceInfo(IDeviceInfo info)
        {
            info.IsLicensed = true;
            info.FirmwareVersion = "1.0.0";
        }

        /// <summary>
        /// Loads custom settings
        /// </summary>
        /// <param name="properties"></param>
        protected override void OnLoadSettings(PropertyBag properties)
        {
            base.OnLoadSettings(properties);

            // Settings without a saved serial keep the random one generated at construction.
            if (properties.ValueExists("SerialNumber", typeof(string)))
                _serialNumber = (string)properties["SerialNumber"];
        }

        /// <summary>
        /// Saves custom settings
        /// </summary>
        /// <param name="properties"></param>
        protected override void OnSaveSettings(PropertyBag properties)
        {
            base.OnSaveSettings(properties);

            properties["SerialNumber"] = _serialNumber;
        }

        /// <summary>
        /// Gets whether a firmware update is available
        /// </summary>
        /// <remarks>A firmware update is never available for playback devices</remarks>
        public bool IsFirmwareUpdateAvailable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Upgrades the device firmware
        /// </summary>
        /// <param name="workspace">The current device workspace</param>
        /// <remarks>There is no firmware upgrades available for playback devices</remarks>
        public void UpgradeFirmware(IWorkspace workspace)
        {
            // Nothing to upgrade
        }

        /// <summary>
        /// Recording thread function
        /// </summary>
        void RecordingThreadFunction()
        {
            // Runs on the playback thread; without a target recording or any source signals it
            // exits without closing signals or changing status.
            if (_writer == null)
                return;

            if (_sourceRecording == null || _sourceRecording.Signals.Count == 0)
                return;

            // Initialize target signals
            foreach (ChannelTemplate channel in RecordingTemplate.Channels)
                _channels[channel.Type.FullType] = _writer.WriteChannelInfo(channel, true);

            // Get session start and stop time, and convert times to device time
            DateTime targetTime = DeviceClock.Now;
            DateTime sourceTime = _sourceRecording.StartTime;

            // Wall-clock mark of the last processed slice; each loop pass plays the time that has
            // elapsed since it.
            DateTime localPlaybackTime = targetTime;          

            // Write samples
            try
            {
                Dictionary<ISignal, int> targetSignals = new Dictionary<ISignal, int>();
                while (_isRecording)
                {
                    // Find slice in source recording
                    TimeSpan timeSlice = DeviceClock.Now - localPlaybackTime;
                    foreach (ISignal signal in _sourceRecording.Signals)
                    {
                        // Find target signal
                        int targetSignal = -1;
                        if (!targetSignals.TryGetValue(signal, out targetSignal))
                        {
                            targetSignal = FindSignal(signal);
                            // Caching -1 as well means a source signal with no writable target
                            // is looked up only once.
                            targetSignals[signal] = targetSignal;
                        }
                        if (targetSignal == -1)
                            continue;

                        // Get source session data
                        ISession[] sessions = signal.Sessions.InPeriod(new Period(sourceTime, sourceTime + timeSlice));
                        if (sessions.Length == 0)
                            continue;

                        // Only the first session overlapping the slice is read; data from a later
                        // session in the same slice is not written.
                        ISession session = sessions[0];
                        long start = session.DateToIndex(sourceTime);
                        long stop = session.DateToIndex(sourceTime + timeSlice);
                        // Sample count comes from index distance; for example a 40 ms slice at
                        // 1000 Hz gives about 40 samples.
                        int sampleCount = (int)(stop - start);

                        // Skip
                        if (sampleCount == 0) 
                            continue;

                        // New session needed
                        if (_writer.NeedsNewSession(targetSignal))
                            _writer.CreateNewSession(targetSignal, targetTime);

                        // Write samples
                        _writer.WriteChannelData(targetSignal, session.ReadSamples(start, sampleCount, ReadOptions.None));
                    }

                    // All three clocks advance by the same slice so that source and target stay
                    // aligned with a fixed offset.
                    sourceTime += timeSlice;
                    targetTime += timeSlice;
                    localPlaybackTime += timeSlice;

                    // Check if the full recording has been played
                    if (sourceTime > _sourceRecording.StopTime)
                    {
                        _isRecording = false;
                        break;
                    }

                    // Pacing only; the slice size is taken from the clock rather than from this
                    // delay, so irregular sleeps do not skew timing.
                    Thread.Sleep(40); // Run more or less in "real time"
                }
            }
            catch (Exception ex)
            {
                // Any failure while writing ends playback and leaves the device in the error
                // state, which the final status check keeps.
                SetStatus(OnlineStatus.Error, Strings.UnknownError + ex.Message);
            }

            // Unload recording
            if (_sourceRecording is IDisposable)
                (_sourceRecording as IDisposable).Dispose();

            // Close all writable signals
            CloaseAllWritableSignals();

            // Signal that playback stopped because data ran out, not because the user requested it
            if (Status != OnlineStatus.Error)
                SetStatus(OnlineStatus.Offline, Strings.StoppingPlaybackDevice);
        }

        /// <summary>
        /// Closes all writable signals
        /// </summary>
        void CloaseAllWritableSignals()
        {
            // Marks every target signal offline, not only the writable ones.
            foreach (ISignal signal in _channels.Values.Select(_writer.GetSignal))
            {
                if (signal is IWritableSignal)
                {
                    IWritableSignal writable =  signal as IWritableSignal;
                    if (writable.ActiveSession != null)
                        writable.ActiveSession.Close();                  
                }

                signal.IsOnline = false;
            }
        }

        /// <summary>
        /// Finds the channel that takes a source signal
        /// </summary>
        /// <param name="signal">The source signal</param>
        /// <returns>The channel's number, or -1 if no channel found</returns>
        int FindSignal(ISignal signal)
        {
            // Signals are matched by type, so only one target per signal type can receive data.
            int channel;
            return _channels.TryGetValue(signal.Info.Type.FullType, out channel) ? channel : -1;
        }

        /// <summary>
        /// Gets whether the device is standalone or connectable to one or more workspaces
        /// </summary>
        public bool IsStandaloneDevice
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the device description
        /// </summary>
        public override string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Called when device is initializing
        /// </summary>
        /// <param name="context">The context</param>
        bool OnInitializeDevice()
        {
            // Unload current recording
            if (_sourceRecording is IDisposable)
                (_sourceRecording as IDisposable).Dispose();
            // Cleared before validation, so a failed initialization leaves no recording and
            // RequiresInitilization stays true.
            _sourceRecording = null;

            // Check for recording
            IScanResult scanResult = Properties["SourceRecording"] as IScanResult;
            if (scanResult == null)
            {
                SetStatus(OnlineStatus.Error, Strings.FailedToLoadRecording);
                return false;
            }

            // Load recording
            // Status is raised before the load because loading the recording can take a while.
            SetStatus(OnlineStatus.Initializing, Strings.LoadRecording + scanResult.Info.Storage.Directory);
            LoadManager loader = new LoadManager(scanResult, null, null, null, false);
            loader.Load(CancellationToken.None).Wait();
            _sourceRecording = loader.Recording;
            SetStatus(OnlineStatus.Initializing, Strings.InitializingRecordingTemplate);

            // Set recording template
            RecordingTemplate = RecordingTemplate.FromRecording(_sourceRecording);

            return true;
        }

        /// <summary>
        /// Called when the device is starting
        /// </summary>
        /// <param name="context">The online context</param>
        bool OnStartDevice()
        {
            if (_writer != null)
            {
                // Refuses a second start while a playback thread is still running.
                if (_isRecording)
                    return false;
    
                // Start thread
                _isRecording = true;
                SetStatus(OnlineStatus.Starting, Strings.ReplayDevice_OnStartDevice_Starting_playback_device);

                _recordingThread = new Thread(RecordingThreadFunction);
                _recordingThread.Start();
                return true;
            }


            return false;
        }

        /// <summary>
        /// Called when the device is stopping
        /// </summary>
        void OnStopDevice()
        {
            _isRecording = false;

            // Wait for thread to finish
            _recordingThread.Join(3000);
            if (_recordingThread.IsAlive)
            {
                _recordingThread.Interrupt();
                _recordingThread.Join(10000);
            }
        }

        /// <summary>
        /// Gets a value that indicates if device requires initialization before starting
        /// </summary>
        public bool RequiresInitialization
        {
            get
            {
                // Initialization is needed again whenever either the recording or the template
                // derived from it is missing.
                return _sourceRecording == null || RecordingTemplate == null;
            }
        }
    }
}

/*
 * Connects to a recording device reached through a connector at the stored IP address on port
 * 10101, streams its data into a recording, and controls it with queued commands. The connector
 * opens two RFCOMM links. TCP sockets then go to the ports the connector reports for those links:
 * channel 2 carries commands and their responses, and channel 1 carries the data stream during
 * recording. OnInitializeDevice runs an ordered setup: Bluetooth address, links, decoder, command
 * manager, handlers, sockets, login, stop of any running recording, configuration and subject
 * upload, then time sync. OnStartDevice then starts a thread that sends the start command and
 * pumps both sockets until OnStopDevice clears m_connected. Every parsed package goes through one
 * decoder. Its events feed the command manager, the login flow and the calibration and impedance
 * flags, and the manager writes outgoing commands through OnDeviceContrlCommand.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.Diagnostics;

using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.ChannelTypes;
using BraneRix.CommonStrings;

using BraneRix.DataEngine.EpochWorkflow;

namespace BraneRix.Devices.QuadeZo.A1
{
    /// <summary>
    /// Has no child devices and implements calibration and impedance checks by queuing commands.
    /// OnStartDevice and the recording thread use the connector, command manager, decoder, parsers
    /// and sockets that OnInitializeDevice builds, and dereference most of them directly.
    /// </summary>
    public class LorvitorA1OnlineDevice : CompositeDevice, ICalibrationDevice, IImpedanceCheckDevice
    {
        /// <summary>
        /// Pin starts at "0000" until settings override it. The third SetStatus argument is -1 here
        /// and in most calls; only the link-attempt loop passes a count.
        /// </summary>
        public LorvitorA1OnlineDevice()
        {
            Pin = "0000";

            SetStatus(OnlineStatus.SearchingForDevice, string.Empty, -1);
        }

        /// <summary>
        /// bda may be null; OnInitializeDevice then looks it up by asking a locator at address for
        /// a device whose name equals serialNumber.
        /// </summary>
        public LorvitorA1OnlineDevice(System.Net.IPAddress address, BluetoothAddress bda, String serialNumber)
            : this()
        {
            m_address = address;
            m_serial = serialNumber;
            m_bda = bda;
        }

        /// <summary>
        /// Fallback values for the BackOnWiFi settings. AcquireBluetoothAddress always passes these
        /// constants, not the loaded m_backOnWiFi values.
        /// </summary>
        private const string DefaultBackOnWiFi_SSID = "<access-point-ssid>";
        private const string DefaultBackOnWiFi_PASS = "<access-point-password>";

        /// <summary>
        /// Replaced by settings or the constructor. OnHandleDeviceFileHeader fills it only when it
        /// is null or empty, so "Unknown" survives a file header.
        /// </summary>
        private String m_serial = "Unknown";
        /// <summary>
        /// Null means the firmware version is unknown; it is then reported as an empty string and
        /// left out of saved settings.
        /// </summary>
        private System.Version m_version = null;

        private System.Net.IPAddress m_address = null;
        private BluetoothAddress m_bda = null;

        /// <summary>
        /// Cancellation flag shared across threads. Init steps, wait loops and the recording loop
        /// give up once it is false; OnStopDevice and OnHandleDocoderError clear it.
        /// </summary>
        private volatile bool m_connected = false;
        /// <summary>
        /// Set only at the very end of a successful OnInitializeDevice; OnRecordingStopped ignores
        /// stop reasons until then.
        /// </summary>
        private volatile bool m_initialized = false;
        /// <summary>
        /// Set when a login response or begin-stream response carries result 0;
        /// InitailizeDeviceLogin waits on it and onHanldeLoginPrompt stops queuing logins once it
        /// is set.
        /// </summary>
        private volatile bool m_recievedConnectionEstablished = false;
        /// <summary>
        /// Copied from each device status package; read by IsCalibrating.
        /// </summary>
        private volatile bool m_calibrating = false;
        /// <summary>
        /// Copied from each device status package; read by IsInImpedanceCheck.
        /// </summary>
        private volatile bool m_impedanceCheck = false;

        /// <summary>
        /// Set once the watchdog has raised a connection loss that was acted on, so
        /// OnApplicationTimer does no further checks until OnStartDevice clears it.
        /// </summary>
        private bool m_recordingStopped = false;
        /// <summary>
        /// When true at init, the configuration and subject uploads are skipped; it comes from the
        /// init context or from the watchdog and is cleared after a successful init.
        /// </summary>
        private bool m_recoveringDevice = false;

        private Thread m_recordingThread = null;

        /// <summary>
        /// Guards the settings fields and m_bda; the locator callback writes m_bda under it and
        /// GetSafeBDA reads it under it.
        /// </summary>
        private Object m_lock = new Object();

        private LorvitorDeviceCommandManager m_deviceCommandManager = null;

        #region Recording Thread Variables

        /// <summary>
        /// Data socket, read only by the recording thread. Every command sent also writes a single
        /// zero byte here.
        /// </summary>
        private System.Net.Sockets.TcpClient m_channel1 = null;
        /// <summary>
        /// Command socket; read by whichever thread calls OnUpdateDeviceCommandsAndStreams, which
        /// is the init thread, the stop path or the recording thread.
        /// </summary>
        private System.Net.Sockets.TcpClient m_channel2 = null;

        /// <summary>
        /// One parser per socket: bytes go in through ProcessStream, and GetPackage hands out
        /// packages until it returns null.
        /// </summary>
        private QuadeZotreamParser m_channel1Parser = null;
        private QuadeZotreamParser m_channel2Parser = null;

        /// <summary>
        /// One decoder shared by both channels. Its events drive login, command results, status,
        /// file header and serial decoders.
        /// </summary>
        private LorvitorDevicePackageDecoder m_packageDecoder = null;

        private DiskSpaceMonitor m_diskSpaceMonitor = null;

        private LorvitorBluetoothDeviceConnector m_deviceConnector = null;

        /// <summary>
        /// Start time plus the stopwatch's elapsed time serves as the current time for the
        /// watchdog, unaffected by wall-clock changes. For example, a start of 10:00:00 with 75 s
        /// elapsed gives 10:01:15.
        /// </summary>
        private DateTime m_packageRecievedStart = DateTime.MinValue;
        private Stopwatch m_packageRecievedTimer = new Stopwatch();

        private DateTime m_recordingStarted = DateTime.MinValue;
        /// <summary>
        /// DateTime.MinValue means no data has arrived yet, and the watchdog stays idle until the
        /// first channel-1 read.
        /// </summary>
        private DateTime m_lastRecieved = DateTime.MinValue;

        /// <summary>
        /// True while a nonzero wait has been reported, so a single zero wait is raised when data
        /// resumes.
        /// </summary>
        private bool m_waitingForDevice = false;

        #endregion //Recording Thread Variables
        private string m_pin;

        private string m_lastSetFileNotes = string.Empty;
        /// <summary>
        /// SSID and password passed to the connector's Connect on every link attempt.
        /// </summary>
        private string m_backOnWiFi = string.Empty;
        private string m_backOnWiFi_Pass = string.Empty;

        /// <summary>
        /// [RW] (getter, setter) Property Pin
        /// </summary>
        public string Pin
        {
            get { return m_pin; }
            set { m_pin = value; }
        }


        /// <summary>
        /// Each key overrides the current field only when present with the expected type, so absent
        /// keys keep constructor values. A firmware string that fails to parse leaves m_version
        /// null. The BackOnWiFi values fall back to the constants and Pin falls back to "0000".
        /// </summary>
        protected override void OnLoadSettings(BraneRix.ComponentModel.PropertyBag properties)
        {
            base.OnLoadSettings(properties);

            lock (m_lock)
            {
                if (properties.ValueExists("Serial Number", typeof(String)))
                {
                    m_serial = properties["Serial Number"] as String;
                }

                if (properties.ValueExists("Firmware", typeof(String)))
                {
                    if (!Version.TryParse(properties["Firmware"] as String, out m_version))
                    {
                        m_version = null;
                    }
                }

                if (properties.ValueExists("I.P Address", typeof(System.Net.IPAddress)))
                {
                    m_address = properties["I.P Address"] as System.Net.IPAddress;
                }

                if (properties.ValueExists("BDA", typeof(String)))
                {
                    m_bda = BluetoothAddress.Parse(properties["BDA"] as String);
                }

                m_backOnWiFi = properties.GetString("BackOnWiFi_SSID", DefaultBackOnWiFi_SSID);
                m_backOnWiFi_Pass = properties.GetString("BackOnWiFi_PASS", DefaultBackOnWiFi_PASS);

                Pin = properties.GetString("Pin", "0000");
            }
        }

        /// <summary>
        /// Only non-empty values are written, so a missing value is left out rather than saved
        /// blank and the next load falls back to its default. Pin is always written, as an empty
        /// string when unset.
        /// </summary>
        protected override void OnSaveSettings(PropertyBag properties)
        {
            base.OnSaveSettings(properties);

            lock (m_lock)
            {
                if (!String.IsNullOrEmpty(m_serial))
                {
                    properties["Serial Number"] = m_serial;
                }

                if (m_version != null)
                {
                    properties["Firmware"] = m_version.ToString();
                }

                if (m_bda != null)
                {
                    properties["BDA"] = m_bda.ToString();
                }

                if (m_address != null)
                {
                    // Stored as an IPAddress object, which matches the type OnLoadSettings checks
                    // for.
                    properties["I.P Address"] = m_address;
                }

                if (!String.IsNullOrEmpty(m_backOnWiFi))
                {
                    properties["BackOnWiFi_SSID"] = m_backOnWiFi;
                }

                if (!String.IsNullOrEmpty(m_backOnWiFi_Pass))
                {
                    properties["BackOnWiFi_PASS"] = m_backOnWiFi_Pass;
                }

                properties["Pin"] = !string.IsNullOrEmpty(Pin) ? Pin : string.Empty;
            }
        }

        protected override void OnPopulateDeviceInfo(IDeviceInfo info)
        {
            base.OnPopulateDeviceInfo(info);

            // An unknown version is shown as an empty string.
            info.FirwareVersion = m_version == null ? String.Empty : m_version.ToString();
        }


        #region Device Methods and Properties

        /// <summary>
        /// [R] (getter) Property Devices
        /// </summary>
        public override IDevice[] Devices
        {
            // Always empty; this composite exposes no sub-devices.
            get { return new IDevice[0]; }
        }

        public override bool IsStandaloneDevice
        {
            get { return false; }
        }

        public override bool DynamicTemplate
        {
            get { return true; }
        }
        public override bool SupportsOnDeviceRecordingTemplate
        {
            get { return true; }
        }

        /// <summary>
        /// Returns false at once if already connected. Otherwise it tears down any previous session
        /// and sets m_connected so later steps can be cancelled. It then runs a retried connection
        /// phase and a one-shot setup phase, and returns true only after time sync succeeds.
        /// </summary>
        protected override bool OnInitializeDevice(IOnlineDeviceContext context)
        {
            m_recoveringDevice = context.RecoveringDevice;

            LOG.Info("Initializing lorvitor device.");

            if (Status == OnlineStatus.Connected)
            {
                LOG.Info("The device is connected.");

                return false;
            }

            // Clears flags, sockets, decoder, command manager and connector left from an earlier
            // session before building new ones.
            TerminatedRecordingThread();

            m_connected = true;

            //Acquire the BDA if none is provided.
            if (GetSafeBDA() == null)
            {
                // The lookup blocks until the locator finishes or m_connected goes false. Success
                // is judged only by whether m_bda was set, and any exception ends init with
                // DeviceError.
                SetStatus(OnlineStatus.ConnectingToDevice, string.Format(Strings.AcquireBTAddressForDevice, m_serial), -1);

                try
                {
                    AcquireBluetoothAddress(m_address, m_serial);

                    if (GetSafeBDA() == null)
                    {
                        SetStatus(OnlineStatus.DeviceError, string.Format(Strings.FailesToAcquireBTAddress, m_serial), -1);

                        return false;
                    }

                    SetStatus(OnlineStatus.ConnectingToDevice, string.Format(Strings.BTAddressAcquiredFor, m_serial), -1);
                }
                catch (Exception)
                {
                    LOG.Info("Error acquring bluetooth address of device.");

                    SetStatus(OnlineStatus.DeviceError, Strings.FAiledToConnectWithAccessPoint, -1);

                    return false;
                }
            }

            // Connection phase. An exception in any step restarts the loop from building a new
            // connector; a false from VerifyOrCreateConnections or a cleared m_connected ends init
            // with false.
            while (true)
            {
                try
                {
                    if (!m_connected) { return false; }

                    SetStatus(OnlineStatus.ConnectingToDevice, Strings.EstablishConnection, -1);

                    // A connector left from a failed attempt is unhooked before Quit and
                    // Disconnect, so its later responses no longer change the status.
                    if (m_deviceConnector != null)
                    {
                        LorvitorBluetoothDeviceConnector previousConnector = m_deviceConnector;
                        m_deviceConnector = null;

                        previousConnector.ConnectionResponse -= new EventHandler<LorvitorBluetoothDeviceConnector.ConnectionEventArgs>(OnHanldeDeviceConnectionResponse);
                        previousConnector.Quit();
                        previousConnector.Disconnect();
                    }

                    // A fresh connector on every attempt, at the stored IP address and port 10101.
                    m_deviceConnector = new LorvitorBluetoothDeviceConnector(m_address.ToString(), 10101);

                    m_deviceConnector.Connect(m_backOnWiFi, m_backOnWiFi_Pass);

                    // Uses the literal "0000"; the Pin property is used only when answering a pin
                    // challenge.
                    m_deviceConnector.SetAuthentication("0000");

                    // Link responses show up in the status only while links are being created; the
                    // handler is removed again once links verify.
                    m_deviceConnector.ConnectionResponse += new EventHandler<LorvitorBluetoothDeviceConnector.ConnectionEventArgs>(OnHanldeDeviceConnectionResponse);

                    if (!m_connected) { return false; }

                    if (!VerifyOrCreateConnections())
                    {
                        return false;
                    }

                    m_deviceConnector.ConnectionResponse -= new EventHandler<LorvitorBluetoothDeviceConnector.ConnectionEventArgs>(OnHanldeDeviceConnectionResponse);

                    if (!m_connected) { return false; }

                    // The order matters: InitializeCommandHandlers registers on the decoder
                    // created here, and InitializeStreamConnections needs the ports of links that
                    // already verified.
                    LOG.Info("Create file decoder.");

                    InitializePacketObjectGenerator();

                    if (!m_connected) { return false; }

                    LOG.Info("Establishing command connection.");

                    InitializeCommandManager();

                    if (!m_connected) { return false; }

                    LOG.Info("Register command handlers.");

                    InitializeCommandHandlers();

                    if (!m_connected) { return false; }

                    LOG.Info("Establishing stream connection.");

                    // Opens both TCP sockets. A failure throws and sends the loop back to build a
                    // new connector.
                    InitializeStreamConnections();
                }
                catch
                {
                    continue;
                }

                break;
            }

            // Setup phase, not retried. Failures return false with a status set, and exceptions
            // are logged and thrown again.
            try
            {
                if (!m_connected) { return false; }

                LOG.Info("Login into device.");

                // Pumps channel 2 for up to 20 s until a login or begin-stream success arrives.
                if (!InitailizeDeviceLogin()) { return false; }

                LOG.Info("Logged into device.");

                if (!m_connected) { return false; }

                LOG.Info("Hard device reset.");

                // The result is ignored. With a recording template set, this stops any recording
                // or stream the device is running before new settings are sent.
                OnDeviceHardReset(true);

                // During recovery the device keeps its current configuration and subject file;
                // only time is synced again.
                if (!m_recoveringDevice)
                {
                    LOG.Info("New recording file.");

                    if (!m_connected) { return false; }

                    if (!CreateDeviceObject()) { return false; }

                    LOG.Info("New subject file.");

                    if (!CreateNewSubjectFile()) { return false; }
                }

                if (!m_connected) { return false; }

                LOG.Info("Synchronizing time.");

                if (!SynchronizeTime()) { return false; }

                if (!m_connected) { return false; }

                // Marks the device ready for OnRecordingStopped. m_recievedDeviceStatus is reset
                // so the next status package's battery or storage bits are reported once.
                m_initialized = true;

                m_recoveringDevice = false;
                m_recievedDeviceStatus = false;
            }
            catch (Exception ex)
            {
                LOG.Error("Failure during creation of device.", ex);

                throw ex;
            }

            return true;
        }

        private void OnHanldeDeviceConnectionResponse(object sender, LorvitorBluetoothDeviceConnector.ConnectionEventArgs e)
        {
            // Shows the connector's error code and reason, for example "Link 3: refused".
            SetStatus(OnlineStatus.ConnectingToDevice, String.Format("Link {0}: {1}", e.ErrorCode, e.Reason), -1);
        }

        private void OnHanldeDeviceParaComplete(object sender, LorvitorBluetoothDeviceConnector.ConnectionEventArgs e)
        {
        }

        /// <summary>
        /// Ignored after stop. Under a Monitor on this instance, it closes the socket of the lost
        /// channel if it is still open and asks the connector to call that RFCOMM channel again.
        /// Only the link is requested again here.
        /// </summary>
        private void OnHanldeDeviceConnectionLost(object sender, LorvitorBluetoothDeviceConnector.ConnectionEventArgs e)
        {
            bool lockTaken = false;

            try
            {
                // Monitor.Enter with lockTaken lets the finally block call Exit only if the lock
                // was actually acquired.
                System.Threading.Monitor.Enter(this, ref lockTaken);

                if (!m_connected) { return; }

                if (e.Connection.RFCOMMChannel == 1)
                {
                    if (m_channel1 != null && m_channel1.Client != null && m_channel1.Connected)
                    {
                        m_channel1.Close();
                    }

                    m_deviceConnector.CallRFCOMM(m_bda, 1);
                }

                if (e.Connection.RFCOMMChannel == 2)
                {
                    if (m_channel2 != null && m_channel2.Client != null && m_channel2.Connected)
                    {
                        m_channel2.Close();
                    }

                    m_deviceConnector.CallRFCOMM(m_bda, 2);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Makes up to 100000 attempts, each of which may wait up to about 20 s in
        /// OnEnsureConnectAll, and stops at the first attempt where both links verify. Status shows
        /// the attempt number starting at 1, which is also passed as the third SetStatus argument.
        /// Cancellation returns false without an error status.
        /// </summary>
        private bool VerifyOrCreateConnections()
        {
            int tries = 0;
            bool result = false;

            LOG.Info("Call all rfcomm channels.");

            for (tries = 0; tries < 100000; tries++)
            {
                if (!m_connected) { return false; }

                SetStatus(OnlineStatus.ConnectingToDevice,
                    String.Format(Strings.ConnectingWithDeviceAttempts, tries + 1), tries + 1);

                OnEnsureConnectAll(m_bda, m_deviceConnector);

                if (VerifyConnections(m_deviceConnector))
                { 
                    SetStatus(OnlineStatus.ConnectingToDevice,
                        String.Format(Strings.ConnectionEstablishedWith, m_serial), -1);

                    result = true;

                    break;
                }

            }

            // Reached only when every attempt ran out without verified links.
            if (!result)
            {
                LOG.Info("Failed to create all needed rfcomm links.");

                SetStatus(OnlineStatus.DeviceError, 
                    String.Format(Strings.UnableToConnectWithConnectionRefused, m_serial), -1);

                return false;
            }

            LOG.Info("Created all needed links.");

            return true;
        }

        /// <summary>
        /// Resets session flags and timers and tears down in order: links closed and connector
        /// quit, wait until it is idle, sockets, parsers, decoder, command manager, connector
        /// disconnect, disk monitor. Handlers are detached before references are dropped, so the
        /// released objects no longer call into this instance.
        /// </summary>
        private void TerminatedRecordingThread()
        {
            m_initialized = false;
            m_recievedConnectionEstablished = false;

            m_lastRecieved = DateTime.MinValue;
            m_packageRecievedTimer.Reset();

            if (m_deviceConnector != null)
            {
                m_deviceConnector.CloseAllLinks();

                m_deviceConnector.Quit();

                m_deviceConnector.ConnectionLost -= new EventHandler<LorvitorBluetoothDeviceConnector.ConnectionEventArgs>(OnHanldeDeviceConnectionLost);
                m_deviceConnector.ConnectionEstablished -= new EventHandler<LorvitorBluetoothDeviceConnector.ConnectionEventArgs>(OnHanldeDeviceParaComplete);

                // Polls every 100 ms until the connector is idle; there is no time limit.
                while (m_deviceConnector.IsBusy())
                {
                    Thread.Sleep(100);
                }
            }

            // A socket is closed and cleared only while still connected; a socket that is already
            // disconnected keeps its reference until InitializeStreamConnections replaces it.
            if (m_channel1 != null && m_channel1.Client != null && m_channel1.Connected)
            {
                m_channel1.Close();
                m_channel1 = null;
            }

            if (m_channel2 != null && m_channel2.Client != null && m_channel2.Connected)
            {
                m_channel2.Close();
                m_channel2 = null;
            }

            m_channel1Parser = null;
            m_channel2Parser = null;

            if (m_packageDecoder != null)
            {
                m_packageDecoder.Close();

                m_packageDecoder.CommandResult -= new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(OnHandleCommandResult);
                m_packageDecoder.LoginChallenge -= new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(OnHandleLoginChallenge);
                m_packageDecoder.PinChallenge -= new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(OnHandlePinChallenge);
                m_packageDecoder.LoginPrompt -= new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(onHanldeLoginPrompt);
                m_packageDecoder.RequiresSerialDecoder -= new EventHandler<LorvitorDevicePackageDecoder.SerialDecoderArgs>(OnHandleSerialDecoder);
                m_packageDecoder.DeviceStatus -= new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(OnHanldeParameterPakcage);
                m_packageDecoder.FileHeader -= new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(OnHandleDeviceFileHeader);

                m_packageDecoder = null;
            }

            if (m_deviceCommandManager != null)
            {
                m_deviceCommandManager.SendCommand -= new EventHandler<LorvitorDeviceCommandManager.DeviceCommandEventArgs>(OnDeviceContrlCommand);
                m_deviceCommandManager.CommandTimeout -= new EventHandler<LorvitorDeviceCommandManager.DeviceCommandEventArgs>(OnCommandManagerTimeout);

                m_deviceCommandManager = null;
            }

            if (m_deviceConnector != null)
            {
                m_deviceConnector.Disconnect();
                m_deviceConnector = null;
            }

            if (m_diskSpaceMonitor != null)
            {
                m_diskSpaceMonitor.DiskSpaceWarning -= new EventHandler<DiskSpaceMonitor.DiskSpaceMonitorEventArgs>(OnDiskSpaceMonitorWarning);

                m_diskSpaceMonitor = null;
            }
        }

        #region Recording Thread

        /// <summary>
        /// Starts only when a recording is attached and status is not Connected, a Bluetooth
        /// address is known, and both links verify. It hooks link loss and disk-space events,
        /// starts the recording thread, and starts the watchdog clock. Returns false, without a
        /// status, when no recording is attached.
        /// </summary>
        protected override bool OnStartDevice(IOnlineDeviceContext context)
        {
            if (Recording != null)
            {
                if (Status == OnlineStatus.Connected)
                {
                    return false;
                }

                if (GetSafeBDA() == null)
                {
                    SetStatus(OnlineStatus.DeviceError, Strings.BTAddressNotAvailableForDevice, -1);

                    return false;
                }

                if (!VerifyConnections(m_deviceConnector))
                {
                    SetStatus(OnlineStatus.DeviceError, Strings.DataControlConnectionNotAvailable, -1);

                    return false;
                }

                m_deviceConnector.ConnectionLost += new EventHandler<LorvitorBluetoothDeviceConnector.ConnectionEventArgs>(OnHanldeDeviceConnectionLost);
                m_deviceConnector.ConnectionEstablished += new EventHandler<LorvitorBluetoothDeviceConnector.ConnectionEventArgs>(OnHanldeDeviceParaComplete);

                // Watches the destination recording folder every 300 s.
                m_diskSpaceMonitor = new DiskSpaceMonitor()
                {
                    CheckInterval = TimeSpan.FromSeconds(300),
                    MinimumDiakSpace = 50000000,// 50 MB
                    Path = context.DestinationRecording.Location.FullPath
                };

                m_diskSpaceMonitor.DiskSpaceWarning += new EventHandler<DiskSpaceMonitor.DiskSpaceMonitorEventArgs>(OnDiskSpaceMonitorWarning);

                // Set before the thread starts, because the thread's loop runs only while this is
                // true.
                m_connected = true;

                m_recordingThread = new Thread(OnProccessRecording);

                m_recordingThread.Start();

                m_packageRecievedStart = DateTime.Now;
                m_recordingStarted = m_packageRecievedStart;

                m_packageRecievedTimer.Start();

                // MinValue keeps the watchdog idle until channel 1 first delivers data.
                m_lastRecieved = DateTime.MinValue;

                m_recordingStopped = false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Goes through OnRecordingStopped, so a warning before init completes is ignored and a
        /// later one sets the stop latch.
        /// </summary>
        private void OnDiskSpaceMonitorWarning(object sender, DiskSpaceMonitor.DiskSpaceMonitorEventArgs e)
        {
            OnRecordingStopped(Strings.RecordingStoppedDiskSpace);
        }
        
        /// <summary>
        /// Clearing m_connected ends the recording loop. The thread gets 5 s to exit, then is
        /// aborted with 2 more seconds, and exceptions from join or abort are swallowed. If a
        /// thread was started and both links still verify, a stop command is sent and this thread
        /// pumps channel 2 for up to 1 s. Everything is torn down afterwards.
        /// </summary>
        protected override void OnStopDevice()
        {
            m_connected = false;

            try
            {
                if (m_recordingThread != null)
                {
                    m_recordingThread.Join(5000);

                    if (m_recordingThread.IsAlive)
                    {
                        m_recordingThread.Abort();
                        m_recordingThread.Join(2000);
                    }
                }
            }
            catch { }

            if (m_recordingThread != null && m_deviceCommandManager != null && VerifyConnections(m_deviceConnector))
            {
                m_deviceCommandManager.AddCommand(new StopRecordAndStreamCommand());

                UpdateCommandManagerUntilAllCommandsAreDone(1000, Strings.FailedToStopDevice, null);
            }


            m_lastSetFileNotes = string.Empty;

            TerminatedRecordingThread();
        }

        /// <summary>
        /// Body of the recording thread. It queues the start command and pumps for up to 30 s; if
        /// that fails, the thread ends with DeviceError already set. Otherwise it loops every 50
        /// ms: read and decode channel 1, pump channel 2 and commands, run the watchdog, check disk
        /// space.
        /// </summary>
        private void OnProccessRecording()
        {
            AppUtilities.SetCurrentThreadLocale();

            // Up to 100000 bytes per Receive. The same buffer is reused for channel 2 reads later
            // in the same pass, one after the other.
            byte[] buffer = new byte[100000];

            m_deviceCommandManager.AddCommand(new StartRecordAndStreamCommand());

            if (UpdateCommandManagerUntilAllCommandsAreDone(30000, Strings.FailedToStartRecording, null))
            {
                // Tells the decoder to begin a new file only after the device confirmed the start
                // command.
                m_packageDecoder.NewFile();

                while (m_connected)
                {
                    // Receive is called only when bytes are already waiting, so the read does not
                    // block.
                    if (m_channel1.Available > 0)
                    {
                        int readCount = m_channel1.Client.Receive(buffer);

                        m_channel1Parser.ProcessStream(buffer, readCount);

                        // Only channel-1 data moves the watchdog's last-received time; command
                        // traffic on channel 2 does not.
                        m_lastRecieved = m_packageRecievedStart.Add(m_packageRecievedTimer.Elapsed);

                        DataPackage nextPackage = null;

                        while ((nextPackage = m_channel1Parser.GetPackage()) != null)
                        {
                            m_packageDecoder.ProcessPackage(nextPackage);
                        }
                    }

                    OnUpdateDeviceCommandsAndStreams(buffer);

                    OnApplicationTimer();

                    OnCheckDiskSpace();

                    Thread.Sleep(50);
                }
            }
        }


        private void OnCheckDiskSpace()
        {
            if (m_diskSpaceMonitor != null)
            {
                // The monitor gets the current device clock on every pass, about every 50 ms.
                m_diskSpaceMonitor.Process(DeviceClock.Now);
            }
        }

        /// <summary>
        /// Watchdog on channel-1 silence. For example, with the last data at 10:00:00: at 10:00:05
        /// it reports 5 s waited out of 60; at 10:01:01 the gap of 61 s raises connection lost. If
        /// that call returns true, further checks stop and the next init runs as a recovery. Either
        /// way the last-received time is reset to now and a zero wait is reported.
        /// </summary>
        private void OnApplicationTimer()
        {
            // Idle before the first data and after a connection loss was acted on.
            if (m_lastRecieved == DateTime.MinValue || m_recordingStopped) return;

            TimeSpan duration = m_packageRecievedStart.Add(m_packageRecievedTimer.Elapsed) - m_lastRecieved;

            if (duration.TotalSeconds > 60)
            {
                if (RaiseConnectionLost())
                {
                    m_recordingStopped = true;
                    m_recoveringDevice = true;
                }

                // Restarts the 60 s window, so a loss that was not acted on is raised again only
                // after another full minute of silence.
                m_lastRecieved = m_packageRecievedStart.Add(m_packageRecievedTimer.Elapsed);

                m_waitingForDevice = false;

                RaiseWaitingForDevice(TimeSpan.FromSeconds(60), TimeSpan.Zero);
            }
            else if (duration > TimeSpan.FromSeconds(2))
            {
                m_waitingForDevice = true;

                RaiseWaitingForDevice(TimeSpan.FromSeconds(60), duration);
            }
            else if(m_waitingForDevice)
            {
                m_waitingForDevice = false;

                RaiseWaitingForDevice(TimeSpan.FromSeconds(60), TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Pumps channel 2 and the command manager every 50 ms until IsFinished or the interrupt
        /// returns true, and then returns true. It returns false with DeviceError when a pump
        /// throws (using the exception message) or when more than timout ms have passed (using
        /// timeoutMessage). The timeout is checked after each pump, so it can run over by one pump
        /// plus 50 ms. Every caller here passes null, which means no interrupt.
        /// </summary>
        private bool UpdateCommandManagerUntilAllCommandsAreDone(int timout, string timeoutMessage, Func<bool> interruptOperation)
        {
            // Local 10000-byte buffer, separate from the recording thread's buffer.
            byte[] buffer = new byte[10000];

            Stopwatch watch = new Stopwatch();
            watch.Start();

            while (!m_deviceCommandManager.IsFinished() && (interruptOperation == null || !interruptOperation()))
            {
                try
                {
                    OnUpdateDeviceCommandsAndStreams(buffer);

                    Thread.Sleep(50);
                }
                catch (Exception ex)
                {
                    SetStatus(OnlineStatus.DeviceError, ex.Message, -1);

                    return false;
                }

                if (watch.Elapsed.TotalMilliseconds > timout)
                {
                    SetStatus(OnlineStatus.DeviceError, timeoutMessage, -1);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads channel 2 only when bytes are waiting. Every complete package goes to the decoder,
        /// whose handlers may queue commands such as login responses. ProcessCommands runs after
        /// that, so anything queued during decoding is processed in the same call. Channel-2 reads
        /// happen only inside this method.
        /// </summary>
        private void OnUpdateDeviceCommandsAndStreams(byte[] buffer)
        {
            if (m_channel2 != null && m_channel2.Client != null && m_channel2.Connected && m_channel2.Available > 0)
            {
                int readCount = m_channel2.Client.Receive(buffer);

                m_channel2Parser.ProcessStream(buffer, readCount);

                DataPackage nextPackage = null;

                if (m_channel2Parser != null)
                {
                    while ((nextPackage = m_channel2Parser.GetPackage()) != null)
                    {
                        if (m_packageDecoder != null)
                        {
                            m_packageDecoder.ProcessPackage(nextPackage);
                        }
                    }
                }
            }

            if (m_deviceCommandManager != null)
            {
                m_deviceCommandManager.ProcessCommands();
            }
        }

        #endregion //Recording Thread

        #region Message Parsing

        /// <summary>
        /// Builds new parsers and a new decoder on every connection attempt and hooks seven decoder
        /// events; TerminatedRecordingThread removes the same seven.
        /// </summary>
        private void InitializePacketObjectGenerator()
        {
            m_packageDecoder = new LorvitorDevicePackageDecoder(false);
            m_channel2Parser = new QuadeZotreamParser();
            m_channel1Parser = new QuadeZotreamParser();

            // Tags decoded output with this device's name, serial, the context's file format and
            // the attached recording.
            m_packageDecoder.DeviceType = Name;
            m_packageDecoder.DeviceSerial = Serial;
            m_packageDecoder.FileFormat = Context.FileFormat;
            m_packageDecoder.Recording = Recording;

            m_packageDecoder.CommandResult += new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(OnHandleCommandResult);
            m_packageDecoder.LoginChallenge += new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(OnHandleLoginChallenge);
            m_packageDecoder.PinChallenge += new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(OnHandlePinChallenge);
            m_packageDecoder.LoginPrompt += new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(onHanldeLoginPrompt);
            m_packageDecoder.RequiresSerialDecoder += new EventHandler<LorvitorDevicePackageDecoder.SerialDecoderArgs>(OnHandleSerialDecoder);
            m_packageDecoder.DeviceStatus += new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(OnHanldeParameterPakcage);
            m_packageDecoder.FileHeader += new EventHandler<LorvitorDevicePackageDecoder.DataPackageEventArgs>(OnHandleDeviceFileHeader);
        }

        /// <summary>
        /// Serial is taken from the header only when none is known, but the firmware version is
        /// always replaced by the device's own report.
        /// </summary>
        private void OnHandleDeviceFileHeader(object sender, LorvitorDevicePackageDecoder.DataPackageEventArgs e)
        {
            RecProtocolPackage package = e.DataPackage as RecProtocolPackage;

            if (package == null) return;

            if (String.IsNullOrEmpty(m_serial))
            {
                m_serial = package.SerialNumber;
            }

            m_version = package.FirmwareVersion;
        }

        /// <summary>
        /// Stop-reason latch. After one battery, storage or disk stop has been reported, later
        /// status bits are ignored until init resets it.
        /// </summary>
        private bool m_recievedDeviceStatus = false;


        /// <summary>
        /// Tests single bits. ImpedanceLevel bit 2 sets the impedance flag, State bit 4 sets
        /// calibrating, State bit 32 reports the battery reason and State bit 64 reports the
        /// storage reason. For example, State 36 (32 + 4) marks calibrating and raises the battery
        /// stop.
        /// </summary>
        private void OnHanldeParameterPakcage(object sender, LorvitorDevicePackageDecoder.DataPackageEventArgs e)
        {
            DeviceStatePackage package = e.DataPackage as DeviceStatePackage;

            if (package == null) return;

            m_impedanceCheck = ((int)package.ImpedanceLevel & 2) == 2;
            m_calibrating = ((int)package.State & 4) == 4;

            // The latch is read once before both tests, so a package with bits 32 and 64 both set
            // raises both reasons.
            if (!m_recievedDeviceStatus)
            {
                if (((int)package.State & 32) == 32)
                {
                    OnRecordingStopped(Strings.RecordingStoppedBattery);
                }

                if (((int)package.State & 64) == 64)
                {
                    OnRecordingStopped(Strings.RecordingStoppedStorage);
                }
            }
        }


        private void OnRecordingStopped(String reason)
        {
            // Reasons arriving before init completes are dropped and do not set the latch.
            if (!m_initialized) { return; }

            m_recievedDeviceStatus = true;

            RaiseRecordingStopped(reason);
        }

        /// <summary>
        /// Picks an integrated plug-in with the requested device ID first, then any plug-in with
        /// that ID. Only virtual plug-ins that supply a QuadeZoerialDeviceDecoder are attached
        /// to the channel.
        /// </summary>
        private void OnHandleSerialDecoder(object sender, LorvitorDevicePackageDecoder.SerialDecoderArgs e)
        {
            IDevices devices = GetDevices();

            IDevicePlugin plugin = devices.Plugins.FirstOrDefault(
                p => p.Category == DeviceCategory.Integrated && p.DeviceID == e.DeviceType) ??
                devices.Plugins.FirstOrDefault(p => p.DeviceID == e.DeviceType);

            // Without a plugin for that device ID, or with a non-virtual one, the channel gets no
            // serial decoder.
            if (plugin == null || !plugin.IsVirtual) return;

            // Each request creates a new device instance bound to this recording, and only its
            // decoder is kept.
            IDevice device = plugin.CreateDevice();

            device.Recording = this.Recording;

            QuadeZoerialDeviceDecoder serialDecoder = ((IVirtualDevice)(device)).GetSerialDecoder() as QuadeZoerialDeviceDecoder;

            if (serialDecoder == null) return;

            serialDecoder.Initialize();

            // Registered under the channel ID from the request, so that channel's packages are
            // decoded by this decoder.
            m_packageDecoder.AddSerialDecoder(e.ChannelID, serialDecoder);
        }

        /// <summary>
        /// Registers on the current decoder, so it has to run after InitializePacketObjectGenerator
        /// on each attempt; login success then arrives through the handler for id 9.
        /// </summary>
        private void InitializeCommandHandlers()
        {
            m_packageDecoder.AddCommandHandler(8, OnHandleBeginStreamResponse);

            m_packageDecoder.AddCommandHandler(9, OnHandleLoginPassResponse);

            m_packageDecoder.AddCommandHandler(0, OnHandleDocoderError);
        }

        private void OnHandleDocoderError(LorvitorDevicePackageDecoder.DataPackageEventArgs e)
        {
            var result = e.DataPackage as CommandResultPackage;

            if (result == null) return;

            // Only result -1 is treated as an error; any other result for id 0 is ignored.
            if (result.Result != -1) return;

            SetStatus(OnlineStatus.DeviceError, Strings.FailedToStartStreaming, -1);

            // Clearing this ends the recording loop and makes any remaining init step return
            // false.
            m_connected = false;
        }

        private void OnHandleBeginStreamResponse(LorvitorDevicePackageDecoder.DataPackageEventArgs e)
        {
            var result = e.DataPackage as CommandResultPackage;

            if (result == null) return;

            // Result 0 counts as an established connection, which also ends the login wait.
            if (result.Result == 0)
            {
                m_recievedConnectionEstablished = true;
            }
        }

        private void OnHandleLoginPassResponse(LorvitorDevicePackageDecoder.DataPackageEventArgs e)
        {
            var response = e.DataPackage as CommandResultPackage;

            if (response == null) return;

            if (response.Result == 0)
            {
                SetStatus(OnlineStatus.ConnectingToDevice, Strings.PinNumberAccepted, -1);

                m_recievedConnectionEstablished = true;
            }
            else
            {
                SetStatus(OnlineStatus.ConnectingToDevice, Strings.InvalidPinNumberWarning, -1);
            }
        }

        /// <summary>
        /// Returns false at once without a command socket. Otherwise it pumps channel 2 every 50 ms
        /// for up to 20 s. The device's prompt and challenge packages trigger handlers that queue
        /// the login, challenge and pin responses, and the same pump sends them.
        /// </summary>
        private bool InitailizeDeviceLogin()
        {
            if (m_channel2 == null)
            {
                SetStatus(OnlineStatus.DeviceError,Strings.FailedToConnectWithDevice, -1);

                return false;
            }

            SetStatus(OnlineStatus.ConnectingToDevice, Strings.LoggingintoDevice, -1);

            byte[] buffer = new byte[10000];

            Stopwatch watch = new Stopwatch();
            watch.Start();

            while (!m_recievedConnectionEstablished)
            {
                OnUpdateDeviceCommandsAndStreams(buffer);

                Thread.Sleep(50);

                if (watch.Elapsed.TotalMilliseconds > 20000)
                {
                    SetStatus(OnlineStatus.DeviceError,
                        Strings.TimeoutWhileLoggingIntoDevice, -1);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same flag the login wait polls.
        /// </summary>
        private bool IsLoggedIn()
        {
            return m_recievedConnectionEstablished;
        }

        #endregion //Message Parsing

        #region Device Managment

        /// <summary>
        /// Queues a set-time command and waits up to 2 s. On failure the timeout status is then
        /// replaced by the set-time failure status.
        /// </summary>
        private bool SynchronizeTime()
        {
            if (m_channel2 == null){return false;}

            SetStatus(OnlineStatus.ConnectingToDevice, Strings.SynchronizeDeviceTime, -1);

            m_deviceCommandManager.AddCommand(new SetTimeCommand());

            if (!UpdateCommandManagerUntilAllCommandsAreDone(2000, Strings.SynchronizeDeviceTimeFailure, null))
            {
                SetStatus(OnlineStatus.DeviceError, Strings.FAiledToSetDeviceTime, -1);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Without a command socket it returns false; with no recording template there is nothing
        /// to stop and it returns true. Otherwise it waits up to 200000 ms for the stop command.
        /// </summary>
        private bool OnDeviceHardReset(bool stopRecording)
        {
            LOG.Info("Hard device reset.");

            if (m_channel2 == null) { return false; }

            if (RecordingTemplate == null) { return true; }

            SetStatus(OnlineStatus.ConnectingToDevice, Strings.StopCurrentRecording, -1);

            m_deviceCommandManager.AddCommand(new StopRecordAndStreamCommand());

            return UpdateCommandManagerUntilAllCommandsAreDone(200000, Strings.UploadingConfigurationTimout, null);
        }

        /// <summary>
        /// Skipped (returns true) when there is no template or its TemplateID equals Guid.Empty's
        /// string, compared without case. A template lacking a RecordingID gets a new GUID written
        /// into it. The configuration string is then turned into commands under the upper-cased
        /// SETUP_DATA name, all queued together, with a wait of up to 200 s.
        /// </summary>
        private bool CreateDeviceObject()
        {
            if (m_channel2 == null) { return false; }

            if (RecordingTemplate == null || String.Equals(RecordingTemplate.TemplateID, Guid.Empty.ToString(), StringComparison.OrdinalIgnoreCase)) 
                return true;

            string message = Strings.UploadingConfiguration + ": " + ((RecordingTemplate == null) ? Strings.AsOnDevice : RecordingTemplate.Name) + ".";

            SetStatus(OnlineStatus.ConnectingToDevice, message, -1);

            if (String.IsNullOrEmpty(RecordingTemplate.RecordingID))
            {
                RecordingTemplate.RecordingID = Guid.NewGuid().ToString();

                LOG.InfoFormat("Generate new recoring ID [{0}]", RecordingTemplate.RecordingID);
            }

            SetupParser setup = new SetupParser();

            // Builds the device configuration text from the template.
            string configString = setup.FromTemplate(RecordingTemplate, 3);

            if (String.IsNullOrEmpty(configString))
            {
                SetStatus(OnlineStatus.DeviceError, Strings.FailedToGenerateConfiguration, -1);
            }

            LOG.InfoFormat("Configuration string is [{0}].", configString);

            StreamUploader uploader = new StreamUploader(V2ProtocolCommands.SETUP_DATA.ToUpper());

            uploader.Process(configString);

            m_deviceCommandManager.AddCommands(uploader.GetCommands());

            return UpdateCommandManagerUntilAllCommandsAreDone(200000, Strings.UploadingConfigurationTimout, null);
        }

        /// <summary>
        /// Same skip rules as CreateDeviceObject. The subject info is uploaded as an encrypted
        /// string under the upper-cased PATIENT_DATA name, with a wait of up to 200 s.
        /// </summary>
        private bool CreateNewSubjectFile()
        {
            if (m_channel2 == null) { return false; }

            if (RecordingTemplate == null || String.Equals(RecordingTemplate.TemplateID, Guid.Empty.ToString(), StringComparison.OrdinalIgnoreCase)) 
                return true;

            SetStatus(OnlineStatus.ConnectingToDevice, Strings.UploadingPatientInformation, -1);

            LOG.InfoFormat("Creating new subjec info file for user [{0}] and recording [{1}].",
                Recording.Info.SubjectInfo.FullName, Recording.Info.RecID);

            string subjectInfo = BraneRix.DataEngine.FileFormat.LorvitorPatientInfo.ToEncryptedString(Recording.Info.SubjectInfo);

            if (String.IsNullOrEmpty(subjectInfo))
            {
                SetStatus(OnlineStatus.DeviceError, Strings.FailedToGeneratePatientInfo, -1);
            }

            LOG.InfoFormat("Created file info encrypted string.");

            StreamUploader uploader = new StreamUploader(V2ProtocolCommands.PATIENT_DATA.ToUpper());

            uploader.Process(subjectInfo);

            m_deviceCommandManager.AddCommands(uploader.GetCommands());

            return UpdateCommandManagerUntilAllCommandsAreDone(200000, Strings.UploadingPatientInformationFailedWithATimeout, null);
        }

        /// <summary>
        /// Every prompt before login succeeds queues another login start for user "admin".
        /// </summary>
        private void onHanldeLoginPrompt(object sender, LorvitorDevicePackageDecoder.DataPackageEventArgs e)
        {
            if (m_recievedConnectionEstablished) return;

            m_deviceCommandManager.AddCommand(new StartLoginCommand() { Username = "admin" });
        }

        /// <summary>
        /// Echoes the device's challenge back with user "admin" and password 0.
        /// </summary>
        private void OnHandleLoginChallenge(object sender, LorvitorDevicePackageDecoder.DataPackageEventArgs e)
        {
            var response = e.DataPackage as LoginChallengePackage;

            if (response == null) return;

            m_deviceCommandManager.AddCommand(new SendLoginChallangeResponse() 
            { 
                Challenge = response.Challenge, 
                Username = "admin",
                Password = 0 
            });
        }

        /// <summary>
        /// Answers with the Pin property, which comes from settings or defaults to "0000".
        /// </summary>
        private void OnHandlePinChallenge(object sender, LorvitorDevicePackageDecoder.DataPackageEventArgs e)
        {
            var response = e.DataPackage as LoginChallengePackage;

            if (response == null) return;

            m_deviceCommandManager.AddCommand(new SendPinChallangeResponse()
            {
                Challenge = response.Challenge,
                Pin = Pin
            });
        }

        private void OnHandleCommandResult(object sender, LorvitorDevicePackageDecoder.DataPackageEventArgs e)
        {
            // Every command-result package goes to the command manager, whatever its command id.
            m_deviceCommandManager.ProcessResponse(e.DataPackage);
        }

        #endregion //Device Management

        #region Connect to Device Managment

        /// <summary>
        /// Each socket connects synchronously to the stored IP address at the port the connector
        /// reports for that RFCOMM channel. An exception here sends OnInitializeDevice back to
        /// retry.
        /// </summary>
        private void InitializeStreamConnections()
        {
            LorvitorBluetoothDeviceConnector.LorvitorBluetoothRFCOMMConnection channelConnetion = m_deviceConnector.GetRFCOMMChannelConnection(1);

            m_channel1 = new System.Net.Sockets.TcpClient(m_address.ToString(), channelConnetion.Port);

            channelConnetion = m_deviceConnector.GetRFCOMMChannelConnection(2);

            m_channel2 = new System.Net.Sockets.TcpClient(m_address.ToString(), channelConnetion.Port);
        }

        private void InitializeCommandManager()
        {
            // The manager raises SendCommand to have command bytes written; the CommandTimeout
            // handler does nothing.
            m_deviceCommandManager = new LorvitorDeviceCommandManager();

            m_deviceCommandManager.SendCommand += new EventHandler<LorvitorDeviceCommandManager.DeviceCommandEventArgs>(OnDeviceContrlCommand);
            m_deviceCommandManager.CommandTimeout += new EventHandler<LorvitorDeviceCommandManager.DeviceCommandEventArgs>(OnCommandManagerTimeout);
        }

        private void OnCommandManagerTimeout(object sender, LorvitorDeviceCommandManager.DeviceCommandEventArgs e)
        {
        }

        /// <summary>
        /// Writes the command bytes to channel 2 if it is connected. Independently, it writes one
        /// zero byte to channel 1 whenever that socket is connected.
        /// </summary>
        private void OnDeviceContrlCommand(object sender, LorvitorDeviceCommandManager.DeviceCommandEventArgs e)
        {
            if (m_channel2 != null && m_channel2.Client != null && m_channel2.Connected)
            {
                byte[] command = e.Command.CreateCommand();

                m_channel2.GetStream().Write(command, 0, command.Length);
            }

            if (m_channel1 != null && m_channel1.Client != null && m_channel1.Connected)
            {
                byte[] keepAliveCommand  = new byte[1];

                m_channel1.GetStream().Write(keepAliveCommand, 0, keepAliveCommand.Length);
            }
        }

        #endregion //Connection

        #region Bluetooth Helpers

        private void ClearDeviceLinks()
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            m_deviceConnector.ListAllConnections();

            watch.Restart();

            while (m_deviceConnector.IsBusy())
            {
                if (!m_connected) { return; }

                if (watch.ElapsedMilliseconds > 10000) { break; }
            }

            m_deviceConnector.CloseAllLinks();

            watch.Restart();

            while (m_deviceConnector.IsBusy())
            {
                if (!m_connected) { return ; }

                if (watch.ElapsedMilliseconds > 60000) { break; }
            }

            m_deviceConnector.ClearAllLinks();
        }

        /// <summary>
        /// Calls channel 1 first and polls every 200 ms while the connector is busy and the links
        /// do not yet verify. Once channel 1 reports a positive port, channel 2 is called, only
        /// once. It gives up after 20 s; the caller checks the result with VerifyConnections.
        /// </summary>
        private void OnEnsureConnectAll(BluetoothAddress bda, LorvitorBluetoothDeviceConnector connector)
        {
            if (connector == null && VerifyConnections(connector)) return;

            Stopwatch watch = new Stopwatch();
            watch.Start();

            bool didConnect2 = false;

            connector.CallRFCOMM(bda, 1);

            while (connector.IsBusy() && !VerifyConnections(connector))
            {
                Thread.Sleep(200);

                if (!didConnect2 && CheckForConnection(1, connector))
                {
                    connector.CallRFCOMM(bda, 2);

                    didConnect2 = true;
                }

                if (watch.ElapsedMilliseconds > 20000)
                {
                    return;
                }
            }

            return;
        }

        /// <summary>
        /// True when any listed link on that channel has a port above 0.
        /// </summary>
        private bool CheckForConnection(int rfcommChannel, LorvitorBluetoothDeviceConnector deviceConnector)
        {
            foreach (var connection in deviceConnector.Connections)
            {
                if (connection.RFCOMMChannel == rfcommChannel && connection.Port > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Needs exactly two links, each with LinkID and Port not negative. For example, ports 5000
        /// and -1 fail, and a third link also fails.
        /// </summary>
        private bool VerifyConnections(LorvitorBluetoothDeviceConnector deviceConnector)
        {
            if (deviceConnector == null) return false;

            LorvitorBluetoothDeviceConnector.LorvitorBluetoothRFCOMMConnection[] connections = deviceConnector.Connections;

            if (connections.Length != 2)
            {
                return false;
            }

            foreach (LorvitorBluetoothDeviceConnector.LorvitorBluetoothRFCOMMConnection connection in connections)
            {
                if (connection.LinkID < 0 || connection.Port < 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Queries a locator at address, port 10101, using the default SSID and password constants.
        /// Each update whose name equals serial sets m_bda under m_lock, so the last match wins.
        /// The wait polls every 200 ms and ends when the locator is idle or m_connected is false. A
        /// null address throws, and the caller turns that into DeviceError.
        /// </summary>
        private void AcquireBluetoothAddress(IPAddress address, string serial)
        {
            LorvitorBluetoothDeviceLocator locator = new LorvitorBluetoothDeviceLocator(address.ToString(), 10101);
            locator.DeviceUpdate += (s, e) =>
            {
                if (e.Connetion.Name == serial)
                {
                    lock (m_lock)
                    {
                        m_bda = BluetoothAddress.Parse(e.Connetion.BDA);
                    }
                }
            };

            Stopwatch watch = new Stopwatch();
            watch.Start();

            locator.Connect(DefaultBackOnWiFi_SSID, DefaultBackOnWiFi_PASS);
            locator.Inquiry(true);

            while (locator.IsBusy() && m_connected)
            {
                Thread.Sleep(200);
            }

            locator.Disconnect();
        }

        #endregion //Bluetooth Helpers

        /// <summary>
        /// Returns a copy of the bluetooth address. Returns null if the address is not valid.
        /// </summary>
        public BraneRix.ComponentModel.BluetoothAddress GetSafeBDA()
        {
            BraneRix.ComponentModel.BluetoothAddress bda;

            // Reads m_bda under the same lock the settings load and the locator callback use when
            // writing it, and logs whether an address is set.
            lock (m_lock)
            {
                bda = m_bda;
            }

            if (bda != null)
            {
                LOG.InfoFormat("Returning Bluetooth address [{0}].", bda.ToString());
            }
            else
            {
                LOG.InfoFormat("Bluetooth address is invalid.");
            }

            return bda;
        }

        #endregion //Device Methods and Properties

        private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(LorvitorA1OnlineDevice));

        #region DeviceBasis

        public override string Name
        {
            get { return CommonStrings.Strings.LorvitorA1; }
        }

        public override string ID
        {
            get { return "LorvitorA1Internal"; }
        }

        public override string Serial
        {
            get { return m_serial; }
        }

        public override System.Version Version
        {
            // Fixed driver version 1.0.0; the device firmware version is kept separately in
            // m_version.
            get { return new Version(1, 0, 0); }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Integrated; }
        }

        public override bool RequiresInitilization
        {
            get { return true; }
        }

        public override bool IsInitialized
        {
            // True only after a complete OnInitializeDevice, and reset by teardown.
            get { return m_initialized; }
        }

        #endregion //DeviceBasis

        #region ICalibrationDevice

        /// <summary>
        /// [RW] (getter, setter) Returns the type of the calibration wave generated by the device.
        /// </summary>
        public CalibrationWave CalibrationWaveType
        {
            // The calibration settings are fixed: the getters return constants and the setters
            // ignore their value.
            get { return CalibrationWave.Internal; }
            set { }
        }

        /// <summary>
        /// [RW] (getter, setter) Returns the frequency of the generated calibration wave.
        /// </summary>
        public double CalibrationFrequency
        {
            get { return 1.0; }
            set { }
        }

        /// <summary>
        /// [RW] (getter, setter) Returns the amplitude of the calibration wave.
        /// </summary>
        public double CalibrationAmplitude
        {
            get { return 0.001; }
            set { }
        }

        /// <summary>
        /// [R] (getter) Returns true if the device is in calibration.
        /// </summary>
        public bool IsCalibrating
        {
            // Reflects State bit 4 from the latest status package, not whether StartCalibration
            // was called.
            get { return m_calibrating; }
        }

        /// <summary>
        /// Start generating calibration wave.
        /// </summary>
        public void StartCalibration()
        {
            // Only queues the command. It is sent when something pumps the manager: the recording
            // thread or one of the wait loops.
            if (m_deviceCommandManager == null) return;

            m_deviceCommandManager.AddCommand(new StartTestSignalCommand());
        }

        /// <summary>
        /// Stop generating calibration wave.
        /// </summary>
        public void StopCalibration()
        {
            if (m_deviceCommandManager == null) return;

            m_deviceCommandManager.AddCommand(new StopTestSignalCommand());
        }

        #endregion //ICalibrationDevice

        #region IImpedanceCheckDevice Members

        /// <summary>
        /// [R] (getter) Property IsInImpedanceCheck
        /// </summary>
        public bool IsInImpedanceCheck
        {
            // Reflects ImpedanceLevel bit 2 from the latest status package: a reported level of 2
            // reads true and 1 reads false.
            get { return m_impedanceCheck; }
        }

        public void StartImpedanceCheck()
        {
            if (m_deviceCommandManager == null) return;

            // Requests level 2; like the other commands, it is sent on the manager's next pump.
            m_deviceCommandManager.AddCommand(new SetImpedanceLevelCommand() { ImpedanceLevel = 2 });
        }

        public void StopImpedanceCheck()
        {
            if (m_deviceCommandManager == null) return;

            // Requests level 1, which IsInImpedanceCheck reads as not checking once the device
            // reports it.
            m_deviceCommandManager.AddCommand(new SetImpedanceLevelCommand() { ImpedanceLevel = 1 });
        }

        public event EventHandler<ImpedanceEventArgs> ImpedanceUpdate;

        #endregion
    }
}

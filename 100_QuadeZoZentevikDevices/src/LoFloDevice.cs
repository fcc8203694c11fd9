/*
 * Drives a serial waveform device by exchanging framed command bytes and decoded responses with
 * the host. Raw packages passed to Parse go to a packet processor, which fills two collections
 * drained by two background loops: one runs waveform responses through error handling, status
 * updates and a signal processor, the other records whether a stop or NACK response came in.
 * Commands are framed by LoFloDeviceHelper and handed out through the SendToDevice event for the
 * subscriber to write. Start runs Initialize, which starts the loops and an asynchronous handshake
 * that stops the device, sends configuration, optionally reprograms zeroing and then requests
 * waveform data; Stop cancels the loops and clears the initialized state.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using QuadeZo.ZentevikDevices.Extensions;
using QuadeZo.ZentevikDevices.Models;
using QuadeZo.ZentevikDevices.Models.Responses;
using log4net;
using BraneRix.DataEngine.DeviceSupport;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeZo.ZentevikDevices
{
    public class LoFloDevice : DeviceBase, IOnlineDevice, IOnlineMessagingDevice, IOnlineErrorDevice
    {
        /// <summary>
        /// Starts true so the first handshake sends the zero reprogram command; waveform responses
        /// can set it again, and it is acted on and cleared only during the next InitializeAsync
        /// run.
        /// </summary>
        private volatile bool _isZeroRequired = true;
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here.")]
        private static readonly ILog _log = LogManager.GetLogger($"{nameof(Lorvitor)}.{nameof(Devices)}.{nameof(ZentevikDevices)}.{nameof(LoFloDevice)}");

        /// <summary>
        /// The three event fields are reached only through the custom accessors below, so every
        /// subscribe and unsubscribe goes through an Interlocked compare-and-swap loop.
        /// </summary>
        private EventHandler<WriteToDeviceArs> _sendToDevice;

        
        private EventHandler<OnlineStatusChangeEventArgs> _statusChanged;

        
        private EventHandler<OnlineErrorDeviceArgs> _deviceInError;

        private string _statusMessage;
        private bool _isInitialized;
        private OnlineStatus _status;

        /// <summary>
        /// Captured when the signal processor (at data loop start) and the error handler (at the
        /// first waveform response) are created; both are then kept, so a writer set after that
        /// does not reach them.
        /// </summary>
        private IRecordingWriter _recordingWriter;

        private readonly LoFloPacketProcessor _packetProcessor = new LoFloPacketProcessor();
        private LoFloSignalProcessor _signalProcessor;
        private LoFloErrorHandler _errorHandler;

        /// <summary>
        /// True while the InitializeAsync handshake runs and cleared when it finishes or ends on
        /// _isAck; Initialize refuses to start another while it is set, whereas _isInitialized
        /// marks a finished handshake.
        /// </summary>
        private volatile bool _initialized;

        private Task _waveformTask;
        private Task _responseTask;
        private Task _initializeTask;
        /// <summary>
        /// Replaced by Stop after cancelling, because a cancelled source stays cancelled and later
        /// loops need a live token.
        /// </summary>
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();

        /// <summary>
        /// Written by the response loop and polled by InitializeAsync to end its stop retries; each
        /// response taken overwrites both flags.
        /// </summary>
        private volatile bool _isAck;
        private volatile bool _isStop;

        /// <summary>
        /// The subscriber receives each frame built by Send and writes it to the device; with no
        /// subscriber, commands are dropped.
        /// </summary>
        public event EventHandler<WriteToDeviceArs> SendToDevice
        {
            add
            {
                var priorHandler = _sendToDevice;
                EventHandler<WriteToDeviceArs> newHandler;
                do
                {
                    priorHandler = _sendToDevice;
                    newHandler = (EventHandler<WriteToDeviceArs>)Delegate.Combine(priorHandler, value);
                }
                // CompareExchange stores the combined delegate only if the field still holds the
                // value read; if another thread changed it meanwhile, the loop recombines from the
                // new value, so no concurrent subscription is lost.
                while (
                    Interlocked.CompareExchange(
                        ref _sendToDevice,
                        newHandler,
                        priorHandler) != priorHandler);
            }
            remove
            {
                // The prior handler is reread on each pass, so after a lost race it retries with
                // the current value.
                var priorHandler = _sendToDevice;
                EventHandler<WriteToDeviceArs> newHandler;
                do
                {
                    priorHandler = _sendToDevice;
                    newHandler = (EventHandler<WriteToDeviceArs>)Delegate.Remove(priorHandler, value);
                }
                while (
                    Interlocked.CompareExchange(
                        ref _sendToDevice,
                        newHandler,
                        priorHandler) != priorHandler);
            }
        }

        /// <summary>
        ///     When the online device changes status, this event is raised to provide the online status and status message.
        /// </summary>
        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged
        {
            // Same compare-and-swap pattern as SendToDevice; the event is raised by every
            // SetStatus call.
            add
            {
                var priorHandler = _statusChanged;
                EventHandler<OnlineStatusChangeEventArgs> newHandler;
                do
                {
                    priorHandler = _statusChanged;
                    newHandler = (EventHandler<OnlineStatusChangeEventArgs>)Delegate.Combine(priorHandler, value);
                }
                while (
                    Interlocked.CompareExchange(
                        ref _statusChanged,
                        newHandler,
                        priorHandler) != priorHandler);
            }

            remove
            {
                var priorHandler = _statusChanged;
                EventHandler<OnlineStatusChangeEventArgs> newHandler;
                do
                {
                    priorHandler = _statusChanged;
                    newHandler = (EventHandler<OnlineStatusChangeEventArgs>)Delegate.Remove(priorHandler, value);
                }
                while (
                    Interlocked.CompareExchange(
                        ref _statusChanged,
                        newHandler,
                        priorHandler) != priorHandler);
            }
        }

        /// <summary>
        /// Raised only through OnDeviceInError, which the error handler calls when it reports a new
        /// or re-reported error set.
        /// </summary>
        public event EventHandler<OnlineErrorDeviceArgs> DeviceInError
        {
            add
            {
                var priorHandler = _deviceInError;
                EventHandler<OnlineErrorDeviceArgs> newHandler;
                do
                {
                    priorHandler = _deviceInError;
                    newHandler = (EventHandler<OnlineErrorDeviceArgs>)Delegate.Combine(priorHandler, value);
                }
                while (
                    Interlocked.CompareExchange(
                        ref _deviceInError,
                        newHandler,
                        priorHandler) != priorHandler);
            }

            remove
            {
                var priorHandler = _deviceInError;
                EventHandler<OnlineErrorDeviceArgs> newHandler;
                do
                {
                    priorHandler = _deviceInError;
                    newHandler = (EventHandler<OnlineErrorDeviceArgs>)Delegate.Remove(priorHandler, value);
                }
                while (
                    Interlocked.CompareExchange(
                        ref _deviceInError,
                        newHandler,
                        priorHandler) != priorHandler);
            }
        }

        /// <summary> Name of the device. </summary>
        public override string Name { get; } = nameof(LoFloDevice);

        /// <summary> Version of the device. </summary>
        public override Version Version { get; } = new Version(1, 0, 0);

        /// <summary> Cateogory of the device. </summary>
        public override DeviceCategory Category { get; } = DeviceCategory.Waveform;
        
        /// <summary> Identifier of the device. </summary>
        public override string TypeID { get; } = nameof(LoFloDevice);

        /// <summary>
        /// Gets the online status.
        /// </summary>
        /// <value>
        /// The online status.
        /// </value>
        public OnlineStatus Status
        {
            get => _status;
            set
            {
                // Setting the same status raises nothing; a change goes through SetStatus with an
                // empty message, which also clears StatusMessage.
                if (_status == value)
                {
                    return;
                }

                SetStatus(value, string.Empty);
            }
        }

        /// <summary>
        ///     Gets or sets the message for the <see cref="Status" />.
        /// </summary>
        public string StatusMessage
        {
            get => _statusMessage;
            set => _statusMessage = value;
        }

        /// <summary>
        /// Gets a value indicating whether this instance requires a initialization before it can start.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance requires initialize; otherwise, <c>false</c>.
        /// </value>
        public bool RequiresInitialization { get; } = true;

        /// <summary>
        /// Gets a value indicating whether this instance is initialized.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is initialized; otherwise, <c>false</c>.
        /// </value>
        public bool IsInitialized => _isInitialized;

        /// <summary> Set initialized status. </summary>
        /// <param name="isInitialized"> Value to set. </param>
        private void SetInitialized(bool isInitialized)
        {
            _isInitialized = isInitialized;
        }

        /// <summary>
        ///  Sets the recording writer.
        /// </summary>
        /// <param name = "writer">The writer.</param>
        public void SetWriter(IRecordingWriter writer)
        {
            _recordingWriter = writer;
        }

        /// <summary>
        /// Initializes the device.
        /// </summary>
        public void Initialize()
        {
            // Skips while a handshake is running, after one has finished and Stop has not yet
            // cleared it, or while the last initialization task is still running.
            if (_initialized || IsInitialized ||
                _initializeTask != null && !_initializeTask.IsCompleted)
            {
                return;
            }

            _packetProcessor.Reset(nameof(Initialize));
            // Loops start before the handshake because its stop retries wait on flags that only
            // the response loop sets.
            InitializeTasks();
            
            // The handshake runs on the thread pool, so Initialize and Start return before the
            // device is configured; IsInitialized turns true only at its end.
            _initializeTask = Task.Run(InitializeAsync);
        }

        /// <summary>
        /// Starts the device.
        /// </summary>
        public void Start()
        {
            _log.Debug("Start.");

            Initialize();
        }

        /// <summary>
        /// Stops the device.
        /// </summary>
        public void Stop()
        {
            _log.Debug("Stop.");

            Send(LoFloConstants.Command.Stop, new byte[0]);
            _tokenSource.Cancel();
            // Loops started by the next Initialize take their token from this new source.
            _tokenSource = new CancellationTokenSource();
            _waveformTask = null;
            _responseTask = null;

            SetInitialized(false);
        }

        /// <summary>
        /// Restart this device.
        /// </summary>
        public void ReStart()
        {
            _log.Debug(nameof(ReStart));

            // Stop leaves _initialized alone, so if a handshake is still running this Start
            // returns without beginning another.
            Stop();
            Start();
        }

        public void Parse(SerializedPackage package)
        {
            try
            {
                // Packages without a time stamp are stamped with the device clock at parse time.
                var timeStamp = package.TimeStamp ?? DeviceClock.Now;

                _packetProcessor.ProcessData(package.Data, timeStamp);
            }
            catch (Exception ex)
            {
                _log.Error(nameof(Parse), ex);
                // A failure is logged and the packet processor is reset with the exception
                // message, so the exception never reaches the caller.
                _packetProcessor.Reset(ex.Message);
            }
        }

        public void Parse(JsonSerializedPackage package)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Sets the online status for messaging after serial port check.
        /// </summary>
        public void SetStatus(OnlineStatus status, string message)
        {
            // The event is raised on every call, even when the status is unchanged, and carries
            // both the old and the new status.
            StatusMessage = message;
            var oldStatus = _status;
            _status = status;
            _statusChanged?.Invoke(this, new OnlineStatusChangeEventArgs(this, message, oldStatus, _status, -1));
        }

        private void InitializeTasks()
        {
            // A loop is started when none is set or it has ended; Stop clears the cancelled loops,
            // which end at their next check of the token.
            if (_waveformTask == null || _waveformTask.IsCanceled || _waveformTask.IsCompleted)
            {
                _log.Debug(nameof(ProcessDataAsync));
                _waveformTask = Task.Run(() => ProcessDataAsync(_tokenSource.Token), _tokenSource.Token);
            }

            if (_responseTask == null || _responseTask.IsCanceled || _responseTask.IsCompleted)
            {
                _log.Debug(nameof(ProcessResponseAsync));
                _responseTask = Task.Run(() => ProcessResponseAsync(_tokenSource.Token), _tokenSource.Token);
            }
        }

        private void Send(LoFloConstants.Command command, byte[] data)
        {
            _log.Debug($"Send command {command}.");
            // For example, Stop with an empty payload becomes three bytes: the command byte, a
            // count of 1 and the checksum.
            var bytes = LoFloDeviceHelper.CreateCommand(command, data);
            _sendToDevice?.Invoke(this, new WriteToDeviceArs { Data = bytes, DeviceInstanceId = ID });
        }

        private void ProcessDataAsync(CancellationToken cancellationToken)
        {
            // Created on the loop's first run with the writer current at that time and kept across
            // restarts.
            if (_signalProcessor == null)
            {
                _signalProcessor = new LoFloSignalProcessor(_recordingWriter);
            }

            while (!cancellationToken.IsCancellationRequested)
            {
                // Waits up to 5000 ms per take; before initialization finishes, a timeout just
                // loops again.
                if (_packetProcessor.DataResponseCollection.TryTake(out var response, 5000, cancellationToken))
                {
                    Process(response);
                } 
                else if(IsInitialized)
                {
                    // If no messages are received once initialized then continue to request data. 
                    Send(LoFloConstants.Command.StartWaveformResponse, new byte[0]);
                }
            }
        }

        private void ProcessResponseAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // The take does not block, so the loop keeps polling until a response arrives or
                // the token is cancelled.
                if (_packetProcessor.ResponseCollection.TryTake(out var response))
                {
                    _log.Debug($"Send {response}.");
                    _isAck = response is LoFloNackResponse;
                    _isStop = response is LoFloStopResponse;
                }
            }
        }

        private void Process(ILoFloWaveformResponse response)
        {
            // Errors are handled first so that IsInError below reflects this response.
            ProcessLoFloErrors(response);

            // Latched: once any response asks for zeroing, the flag stays set until
            // InitializeAsync sends the zero reprogram command.
            _isZeroRequired = _isZeroRequired || response.IsZeroRequired();

            // Responses taken while zeroing is in progress are dropped without changing status or
            // reaching the signal processor.
            if (response.IsZeroInProgress())
            {
                return;
            }

            // Status returns to OK only while the error handler holds no errors; the Status setter
            // raises nothing if it is already OK.
            if (IsInError == false)
            {
                Status = OnlineStatus.OK;
            }

            // Signal processor exceptions are logged, so one bad response does not end the data
            // loop.
            try
            {
                _signalProcessor.Process(response);
            }
            catch (Exception e)
            {
                _log.Error($"Unhandled exception while processing LoFlo waveform response {response}", e);
            }
        }

        private void ProcessLoFloErrors(ILoFloWaveformResponse response)
        {
            if (_errorHandler == null)
            {
                // Built on the first waveform response; its callbacks raise DeviceInError and set
                // the status on this device.
                _errorHandler = new LoFloErrorHandler(_recordingWriter, e => OnDeviceInError(e), (s, m) => SetStatus(s, m));
            }

            var errors = LoFloDeviceHelper.GetLoFloErrors(response);
            // Nothing reaches the handler when there are no errors or when the response is not a
            // LoFloResponseBase, whose time stamp the handler compares against.
            if (!errors.Any() || !(response is LoFloResponseBase lfr))
            {
                return;
            }

            var loFloErrors = new LoFloErrors(errors, lfr.TimeStamp);

            _errorHandler.Process(loFloErrors);
        }


        /// <summary>
        /// A handler not yet created counts as no error.
        /// </summary>
        private bool IsInError => _errorHandler?.InError == true;

        private async Task InitializeAsync()
        {
            SetInitialized(false);
            _initialized = true;
            // Flags left from an earlier run are cleared so they cannot end the stop retries at
            // once.
            _isStop = false;
            _isAck = false;

            SetStatus(OnlineStatus.Initializing, $"{Strings.Initializing}: {Strings.LoFloInitializationMessage}");

            const int attempts = 5;

            // Sends Stop up to five times, one second apart, until the response loop sees a stop
            // response or sets _isAck; if neither arrives, the handshake goes on after about five
            // seconds.
            for (var attempt = 0; attempt < attempts && (_isStop == false && _isAck == false); attempt++)
            {
                Send(LoFloConstants.Command.Stop, new byte[0]);
                await Task.Delay(1000);
            }

            // On _isAck the handshake ends with both initialization flags false, so a later
            // Initialize can try again; the status stays Initializing.
            if (_isAck)
            {
                _log.Debug(nameof(_isAck));
                SetInitialized(false);
                _initialized = false;
                return;
            }

            var timeout = GetDeviceTimeout();

            _log.Debug($"Timeout {timeout}");

            // Three configuration commands go out 50 ms apart; the second encodes 760 with
            // BarometricPressureBytes as 1, 5, 120 (760 / 128 = 5, 760 & 127 = 120).
            Send(LoFloConstants.Command.BarometricPressure, new byte[] { 7, 0 });
            Thread.Sleep(50);
            Send(LoFloConstants.Command.BarometricPressure, LoFloDeviceHelper.BarometricPressureBytes(760));
            Thread.Sleep(50);
            Send(LoFloConstants.Command.BarometricPressure, LoFloDeviceHelper.DefaultGasCompensation);
            Thread.Sleep(50);

            // The zero reprogram command goes out on the first handshake or after a response asked
            // for zeroing, and the flag is cleared once it is sent.
            if (_isZeroRequired)
            {
                Send(LoFloConstants.Command.StopAndReprogramZeroConfigParams, new byte[0]);
                Thread.Sleep(50);

                _isZeroRequired = false;
            }
            
            // Once this is set, the data loop re-sends the start request after every five silent
            // seconds; the explicit request below comes first.
            SetInitialized(true);
            _initialized = false;

            Send(LoFloConstants.Command.StartWaveformResponse, new byte[0]);
        }

        private void OnDeviceInError(OnlineErrorDeviceArgs args)
        {
            _deviceInError?.Invoke(this, args);
        }

        private int GetDeviceTimeout()
        {
            var timeoutObject = Properties[LoFloConstants.PropertyNames.Timeout];
            // The stored value is used if its text parses as an integer; otherwise 760 is
            // returned.
            if (timeoutObject != null && int.TryParse(timeoutObject.ToString(), out var timeout))
            {
                return timeout;
            }

            return 760;
        }

        /// <summary>
        /// The interface property forwards to the inherited DataTimeout.
        /// </summary>
        TimeSpan? IOnlineDevice.DataTimeout => DataTimeout;
    }
}

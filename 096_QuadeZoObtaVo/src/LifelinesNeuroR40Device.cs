/*
 * Drives a headbox recording device through an online-device lifecycle. Initialize configures the
 * device on a background task, Parse feeds incoming bytes into one shared packet processor, and a
 * data task drains decoded headbox packets into the recording writer through a signal processor.
 * Commands to the hardware leave only through WriteToDevice, which raises SendToDevice for
 * whichever subscriber carries the bytes. One CancellationTokenSource ties the heartbeat,
 * configuration and data tasks together, and ResetDevice cancels it and swaps in a new one. An
 * impedance check reuses the same packet processor and heartbeat, and while it runs Initialize and
 * Stop do nothing.
 */
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using QuadeZo.ObtaVo.Models;
using QuadeZo.ObtaVo.Models.Responses;
using QuadeZo.ObtaVo.Models.Utilities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using BraneRix.DataEngine.DeviceSupport;

namespace QuadeZo.ObtaVo
{
    public partial class LifelinesNeuroR40Device : DeviceBase, IOnlineDependentDevice, IImpedanceCheckDeviceExtended
    {
        EventHandler<OnlineStatusChangeEventArgs> statusChanged;
        /// <summary>
        /// The heartbeat, config manager and data task all take their token from this source.
        /// ResetDevice cancels it and then replaces it, so work holding the old token stops while
        /// new work gets a live one.
        /// </summary>
        private CancellationTokenSource successCts = new CancellationTokenSource();
        private OnlineStatus status;
        /// <summary>
        /// Maps an index in the header's channel list to the channel number the recording writer
        /// returned. It is filled once per index and handed to the signal processor.
        /// </summary>
        readonly Dictionary<int, int> deviceChannelToOutputChannel = new Dictionary<int, int>();
        IRecordingWriter recordingWriter;
        Task dataTask;
        volatile bool initialized = false;
        readonly object initializeConfigsLocker = new object();
        /// <summary>
        /// Set by StartImpedanceCheck and cleared by StopImpedanceCheck. While it is true,
        /// Initialize and Stop log and return early.
        /// </summary>
        volatile bool isImpedanceCheckRunning = false;
        /// <summary>
        /// One packet processor lives as long as the device. Parse feeds it; the heartbeat, config
        /// manager, impedance processor and data task read from it; resets clear it rather than
        /// replace it.
        /// </summary>
        readonly PacketProcessor packetProcessor = new PacketProcessor();
        Heartbeat heartbeat = null;
        EdfHeader edfHeader = null;
        LifeLinesNeuroR40ImpedanceProcessor impedanceModel = null;
        LifelinesNeuroR40SignalProcessor signalProcessor = null;
        LifelinesNeuroR40ConfigManager configManager = null;
        string statusMessage;
        bool canStart;
        EventHandler<WriteToDeviceArs> sendToDevice;

        public LifelinesNeuroR40Device() : base() { }

        private static readonly ILog logger = LogManager.GetLogger(typeof(LifelinesNeuroR40Device));

        #region IDevice properties

        public override string Name
        {
            get
            {
                return Strings.LifelinesNeuroR40;
            }
        }

        public override string TypeID
        {
            get
            {
                return i.bo(-998816438);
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
            get
            {
                return DeviceCategory.SleepProMeasurementDevice;
            }
        }


        #endregion

        #region IOnlineDevice

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged
        {
            add
            {
                // Lock-free add: read the current delegate, build the combined one, and swap it in
                // only if no other thread changed the field meanwhile. Otherwise the loop retries
                // with the value CompareExchange returned, so concurrent subscriptions are not
                // lost.
                EventHandler<OnlineStatusChangeEventArgs> handler = statusChanged;

                EventHandler<OnlineStatusChangeEventArgs> wasHandler;
                do
                {
                    wasHandler = handler;
                    EventHandler<OnlineStatusChangeEventArgs> newHandler = (EventHandler<OnlineStatusChangeEventArgs>)Delegate.Combine(wasHandler, value);
                    handler = Interlocked.CompareExchange(ref statusChanged, newHandler, wasHandler);
                }
                while (handler != wasHandler);
            }
            remove
            {
                // Same compare-and-swap loop as add, using Delegate.Remove. Removing a handler
                // that was never added leaves the list unchanged.
                EventHandler<OnlineStatusChangeEventArgs> handler = statusChanged;

                EventHandler<OnlineStatusChangeEventArgs> wasHandler;
                do
                {
                    wasHandler = handler;
                    EventHandler<OnlineStatusChangeEventArgs> newHandler = (EventHandler<OnlineStatusChangeEventArgs>)Delegate.Remove(wasHandler, value);
                    handler = Interlocked.CompareExchange(ref statusChanged, newHandler, wasHandler);
                }
                while (handler != wasHandler);
            }
        }
        public OnlineStatus Status
        {
            get { return status; }
            // Setting Status directly raises StatusChanged with an empty message.
            set { SetStatus(value, string.Empty); }
        }
        public string StatusMessage
        {
            get { return statusMessage; }
            set { statusMessage = value; }
        }

        public bool RequiresInitialization
        {
            get { return true; }
        }

        public bool CanStart
        {
            get { return canStart; }
            set { canStart = value; }
        }

        #endregion
        public bool IsInitialized
        {
            get { return initialized; }
            set { initialized = value; }
        }

        public void SetWriter(IRecordingWriter writer)
        {
            recordingWriter = writer;
        }
        public void Initialize()
        {
            // Each of the three guards logs and returns without changing status.
            if (initialized)
            {
                logger.Debug(i.bo(-998816415)); return;
            }

            if (!CanStart)
            {
                logger.Debug(i.bo(-998816473)); return;
            }

            if (isImpedanceCheckRunning)
            {
                logger.Debug(i.bo(-998816519)); return;
            }

            lock (initializeConfigsLocker)
            {
                // Checked again under the lock because two callers can both pass the first check;
                // only the first one proceeds.
                if (initialized) return;

                SetStatus(OnlineStatus.Configuring, Strings.Initializing);

                // The same 250 is passed to the impedance processor and feeds the mapping in
                // StartStreaming.
                var header = R40ChannelLayout.CreateEdfHeader(250);
                // The config manager is created once and reused across restarts. It keeps the
                // token that was current when it was built.
                if (configManager == null)
                {
                    configManager = new LifelinesNeuroR40ConfigManager(header, WriteToDevice, packetProcessor, successCts.Token);
                }

                // A configuration still in progress is left to finish. This call returns with
                // status already set to Configuring.
                if (configManager.Status == ConfigurationStatus.Configuring)
                    return;

                // The heartbeat is stopped and buffered packets are cleared before configuring, so
                // data from a previous session is discarded.
                heartbeat?.Stop();

                packetProcessor.Reset();

                // Configuration runs off the caller's thread. Passing the token means a reset that
                // cancels before the task starts keeps it from running.
                Task.Run(() => ConfigureDevice(header), successCts.Token);

            }
        }

        public void Start()
        {
            Initialize();
            // Status becomes Configuring even when Initialize returned early on one of its guards.
            SetStatus(OnlineStatus.Configuring, Strings.Initializing);
        }

        public void Stop()
        {
            // StopImpedanceCheck clears the flag before calling Stop, so that Stop call goes
            // through.
            if (isImpedanceCheckRunning)
            {
                logger.Debug(i.bo(-998816685)); 
                return;
            }

            ResetDevice();
            SetStatus(OnlineStatus.Ready, Strings.PausedRecording);
        }

        public void ReStart()
        {
            // The reset clears initialized first, so Initialize does not exit on its first guard.
            ResetDevice();
            Initialize();
        }

        public void Parse(SerializedPackage package)
        {
            // The packet processor decodes these bytes into its HeadBoxData collection, which
            // ProcessHeadboxData drains.
            packetProcessor?.ProcessData(package.Data, package.TimeStamp);
        }

        public void Parse(JsonSerializedPackage package)
        {
        }

        
        public void SetStatus(OnlineStatus status, string message)
        {
            // The old status is captured before it is overwritten, so the event carries both the
            // previous and the new value.
            OnlineStatus prevStatus = this.status;
            this.status = status;
            statusChanged?.Invoke(this, new OnlineStatusChangeEventArgs(this, message, prevStatus, this.status, -1));
        }

        #region Send to device

        public event EventHandler<WriteToDeviceArs> SendToDevice
        {
            add
            {
                EventHandler<WriteToDeviceArs> handler = sendToDevice;

                EventHandler<WriteToDeviceArs> wasHandler;
                do
                {
                    wasHandler = handler;
                    EventHandler<WriteToDeviceArs> newHandler = (EventHandler<WriteToDeviceArs>)Delegate.Combine(wasHandler, value);
                    handler = Interlocked.CompareExchange(ref sendToDevice, newHandler, wasHandler);
                }
                while (handler != wasHandler);
            }
            remove
            {
                EventHandler<WriteToDeviceArs> handler = sendToDevice;

                EventHandler<WriteToDeviceArs> wasHandler;
                do
                {
                    wasHandler = handler;
                    EventHandler<WriteToDeviceArs> newHandler = (EventHandler<WriteToDeviceArs>)Delegate.Remove(wasHandler, value);
                    handler = Interlocked.CompareExchange(ref sendToDevice, newHandler, wasHandler);
                }
                while (handler != wasHandler);
            }
        }

        /// <summary>
        /// Scale from digital to physical units. WriteChannelInfo computes it once from channel 0;
        /// it stays 0 if channel 0 is not a usable channel.
        /// </summary>
        double step = 0;
        private void StartHeartbeat()
        {
            // An existing heartbeat is reused. ResetDevice nulls it, so the next start builds one
            // with the fresh token.
            if (heartbeat == null)
            {
                heartbeat = new Heartbeat(
                    WriteToDevice,
                    packetProcessor,
                    4000,
                    successCts.Token);
            }

            heartbeat.Start();
            heartbeat.DeviceDisconnected += OnDeviceDisconnected;
        }
        private void OnDeviceDisconnected(object sender, EventArgs e)
        {
            SetStatus(OnlineStatus.DeviceNotConnected, i.bo(-998816709));
        }
        private void StartDataTask()
        {
            // Only one data task runs while this field is set; ResetDevice clears it.
            if (dataTask == null)
            {
                // The token is copied into a local, so the loop keeps watching this source even
                // after ResetDevice replaces successCts.
                var token = successCts.Token;

                dataTask = Task.Run(() => ProcessHeadboxData(token), token);
            }
        }

        private void StartStreaming()
        {
            // The ternary maps 2000 to 0, 1000 to 2 and 500 to 1. With 250 none match, so the
            // request carries 0 together with Bit23 resolution.
            WriteToDevice(new RecordingResolutionRequestPacket((ushort)(250 == 2000 ? 0 : 250 == 1000 ? 2 : 250 == 500 ? 1 : 0), TrackitRecordingResolution.Bit23).PacketBytes);
        }

        private void StopStreaming()
        {
            // Resolution Off, with 0 as the rate code, is the request that stops streaming.
            WriteToDevice(new RecordingResolutionRequestPacket(0, TrackitRecordingResolution.Off).PacketBytes);
        }

        private void ResetDevice()
        {
            initialized = false;
            StopStreaming();

            if (heartbeat != null)
            {
                heartbeat.Stop();
                heartbeat.DeviceDisconnected -= OnDeviceDisconnected;
            }

            // Cancelling before replacing lets tasks holding the old token see the cancellation
            // and exit. The new source keeps later tasks from starting already cancelled.
            successCts.Cancel();
            heartbeat = null;
            dataTask = null;
            packetProcessor?.Reset();
            successCts = new CancellationTokenSource();

        }

        private void WriteChannelInfo(EdfHeader header)
        {
            // Entries that are not R40Channel (the cast gives null) and sample-counter channels
            // are skipped and get no output channel.
            for (int i = 0; i < header.NumChannels; i++)
            {
                R40Channel channel = header.Channels[i] as R40Channel;

                if (channel != null && channel.ChannelType != TrackitChannelType.SampleCounter)
                {
                    var channelTemplate = channel.ToChannelTemplate();
                    // Indexes already mapped are not written again, so a repeat call registers no
                    // duplicate channels with the writer.
                    if (!deviceChannelToOutputChannel.ContainsKey(i))
                    {
                        int channelNum = recordingWriter.WriteChannelInfo(channelTemplate, true, null);
                        deviceChannelToOutputChannel.Add(i, channelNum);

                    }

                    if (i == 0 && step == 0)
                    {
                        // Example: physical -500 to 500 and digital -1000 to 1000 give 1000 / 2000
                        // = 0.5 units per digital step.
                        step = (double)(channel.PhysicalMaximum - channel.PhysicalMinimum) / (channel.DigitalMaximum - channel.DigitalMinimum);
                    }
                }
            }
        }

        private void ProcessHeadboxData(CancellationToken token)
        {
            if (token.IsCancellationRequested) return;

            // Built once, on the first run, with step scaled by 1e-06 and the shared channel map.
            // A later change to step does not reach an existing processor.
            if (signalProcessor == null)
            {
                double stepMicro = step * 1e-06;
                signalProcessor = new LifelinesNeuroR40SignalProcessor(recordingWriter, deviceChannelToOutputChannel, stepMicro);
            }

            while (!token.IsCancellationRequested)
            {
                if (token.IsCancellationRequested)
                    break;
                try
                {
                    HeadboxDataResponse data;
                    // Blocks until a packet arrives or the 10000 timeout passes. A cancelled token
                    // throws OperationCanceledException, which is caught below, and the loop
                    // condition then ends the loop.
                    if (packetProcessor.HeadBoxData.TryTake(out data, 10000, token))
                    {

                        // The status event fires only for the first packet after initialization,
                        // not for every packet.
                        if (status != OnlineStatus.ReceiveingRecordingData && initialized)
                            SetStatus(OnlineStatus.ReceiveingRecordingData, null);

                        signalProcessor.Process(data.Data, data.Timestamp);
                    }
                    else
                    {
                        logger.Debug(String.Format(i.bo(-998816803), 10000));
                        // On a timeout the streaming request is sent again and the loop goes back
                        // to waiting.
                        StartStreaming();
                    }
                }
                catch (OperationCanceledException) { logger.Debug(i.bo(-998816849)); }
                catch (Exception ex)
                {
                    // Any other failure is logged and the loop carries on with the next packet.
                    logger.Error(i.bo(-998816948), ex);
                }
            }
        }

        private void WriteToDevice(byte[] data)
        {
            WriteToDeviceArs writeToDeviceArs = new WriteToDeviceArs()
            {
                Data = data,
                DeviceInstanceId = ID,
            };
            // With no subscriber the bytes are dropped.
            sendToDevice?.Invoke(this, writeToDeviceArs);
        }
        #endregion

        #region Impedance Measures
        public IImpedanceModel ImpedanceModel
        {
            get { return impedanceModel; }
        }
        public void StartImpedanceCheck()
        {
            logger.Debug(i.bo(-998816900));

            // Stop runs before the flag is set; otherwise it would return early and streaming, the
            // heartbeat and the data task would stay running.
            Stop();
            isImpedanceCheckRunning = true;
            
            // StopImpedanceCheck nulls the impedance processor, so each check builds a fresh one.
            if (impedanceModel == null)
            {
                logger.Debug(i.bo(-998816966));

                impedanceModel = new LifeLinesNeuroR40ImpedanceProcessor(
                    edfHeader.Channels,
                    250,
                    step * 1e-06,
                    WriteToDevice,
                    packetProcessor);
            }

            logger.Debug(i.bo(-998817049));
            // Stop went through ResetDevice, which nulled the heartbeat, so StartHeartbeat creates
            // one with the new token.
            StartHeartbeat();

            logger.Debug(i.bo(-998817142));
            impedanceModel.Start();
        }

        public void StopImpedanceCheck()
        {
            if (impedanceModel != null)
            {
                logger.Debug(i.bo(-998817097));

                impedanceModel.Stop();
                impedanceModel = null;
            }
            // Cleared before Stop and Start so neither of them is refused.
            isImpedanceCheckRunning = false;

            logger.Debug(i.bo(-998817196));
            Stop(); //should send stop command
            logger.Debug(i.bo(-998817274));
            Start();//this should call initialzie
        }
        #endregion

        /// <summary>
        /// The explicit interface member forwards the base class's DataTimeout.
        /// </summary>
        TimeSpan? IOnlineDevice.DataTimeout => base.DataTimeout;
    }
}

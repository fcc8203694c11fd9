/*
 * Keeps the latest device state packet and an estimate of the device clock. AddPacket queues state
 * packets from any channel and wakes a background thread started by StartProcessor. HandlePacket
 * drops stale or repeated packets and resets the recording clock when preview mode ends. It can
 * also adopt the packet time as the device time, then stores the state and raises
 * DeviceStateUpdated. The flag properties decode the stored state, and GetDeviceCurrentTime adds
 * local elapsed time to the last adopted device time.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace QuadeZo.QuadeZo.Common
{
    /// <summary>
    /// Records the channel each packet came on, so that HandlePacket can let Command-channel times
    /// replace times from other channels.
    /// </summary>
    internal class ChannelPacket
    {
        public LorvitorOnlineDevice.LorvitorDeviceChannelType ChannelType { get; set; }
        public LorvitorPacketDeviceState Packet { get; set; }
    }

    internal class LorvitorOnlineDeviceStateManager : IDisposable
    {
        
        private LorvitorPacketDeviceState _lastDeviceState = null;
        private readonly object _syncTimeLock = new object();
        private bool _hasReceivedCmdTime;
        // Whether we use the time received as the time of this devices data.
        private bool _useDeviceTime;
        /// <summary>
        /// Together with its arrival time, stamped from DeviceClock.Now, this forms the anchor for
        /// GetDeviceCurrentTime. Both are written as a pair under _syncTimeLock.
        /// </summary>
        private DateTime _lastTimeFromCmd;
        private DateTime _lastTimeFromCmdArrivalTime;
        private bool _inPreviewMode;
        private BlockingCollection<ChannelPacket> _packetQueue = new BlockingCollection<ChannelPacket>();
        /// <summary>
        /// Volatile because StopProcessor writes it on another thread while the processing loop
        /// reads it.
        /// </summary>
        private volatile bool _isProcessing;
        /// <summary>
        /// Set by AddPacket and StopProcessor to cut short the processing thread's idle wait.
        /// </summary>
        private readonly AutoResetEvent _processEvent = new AutoResetEvent(false);
        private Thread _processingThread;
        private const int ProcessSleepTimeMs = 1000; // wait one sec for tasks to finish when stopping processor
        public event EventHandler<EventArgs> DeviceStateUpdated;

        private static readonly ILog _logger = LogManager.GetLogger(typeof(LorvitorOnlineDeviceStateManager));

        public LorvitorOnlineDeviceStateManager(string deviceId)
        {
            DeviceId = deviceId;
        }

        public int BatteryLevel
        {
            // Reports 0 until a state packet has been processed.
            get { return _lastDeviceState != null ? (int)_lastDeviceState.BatteryLevel : 0; }
        }

        public bool IsStreaming
        {
            // The flag properties test one bit of State; any set bit gives true, and all give
            // false before a state exists.
            get { return _lastDeviceState != null && (_lastDeviceState.State & (uint)QuadeZotate.Streaming) > 0; }
        }

        public bool IsRecording
        {
            get { return _lastDeviceState != null && (_lastDeviceState.State & (uint)QuadeZotate.Recording) > 0; }
        }

        public bool IsInImpedanceCheck
        {
            // Reads ImpedanceLevel rather than State.
            get { return _lastDeviceState != null && (_lastDeviceState.ImpedanceLevel & (uint)LorvitorImpedanceLevel.Streaming) > 0; }
        }

        public bool IsBatteryCritical
        {
            get { return _lastDeviceState != null && (_lastDeviceState.State & (uint)QuadeZotate.BatteryCritical) > 0; }
        }

        public bool IsFlashFull
        {
            get { return _lastDeviceState != null && (_lastDeviceState.State & (uint)QuadeZotate.FlashFull) > 0; }
        }

        public bool IsCalibrating
        {
            get { return _lastDeviceState != null && (_lastDeviceState.State & (uint)QuadeZotate.Calibrating) > 0; }
        }

        public IRecordingWriter RecordingWriter { get; set; }

        public string DeviceId { get; private set; }
         
        /// <summary>
        /// Example: device time 10:00:00 adopted at local 12:00:00 gives 10:00:05 for a localTime
        /// of 12:00:05. localTime should come from the same clock as DeviceClock.Now. Until a time
        /// has been adopted, it returns 1970-01-01.
        /// </summary>
        public DateTime GetDeviceCurrentTime(DateTime localTime)
        {
            if (!_hasReceivedCmdTime)
                return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);

            lock (_syncTimeLock)
            {
                var localTimeDiff = localTime - _lastTimeFromCmdArrivalTime;
                return _lastTimeFromCmd + localTimeDiff;
            }
        }

        public bool StateReceived { get { return null != _lastDeviceState; } }
        public void SetDeviceTime(DateTime deviceTime)
        {
            lock (_syncTimeLock)
            {
                _lastTimeFromCmd = deviceTime;
                _lastTimeFromCmdArrivalTime = DeviceClock.Now;
                _hasReceivedCmdTime = true;
            }
        }

        /// <summary>
        /// Any packet that is not a LorvitorPacketDeviceState is ignored.
        /// </summary>
        public void AddPacket(LorvitorPacket packet, LorvitorOnlineDevice.LorvitorDeviceChannelType channelType)
        {
            if (packet is LorvitorPacketDeviceState stateChange)
            {
                _logger.DebugFormat("New device state {0}", stateChange);
                _packetQueue.Add(new ChannelPacket { ChannelType = channelType, Packet = stateChange });
                _processEvent.Set();
            }
        }

        /// <summary>
        /// Stops a live thread first. Clear then replaces the queue, so packets still waiting are
        /// dropped.
        /// </summary>
        public void StartProcessor()
        {
            _logger.Info("Starting device state processing thread");
            if (_processingThread != null && _processingThread.IsAlive)
            {
                StopProcessor();
            }

            _isProcessing = true;
            Clear();
            _processingThread = new Thread(ProcessQueue);
            _processingThread.Start();
        }

        /// <summary>
        /// Waits up to ProcessSleepTimeMs for the thread to exit and aborts it if it has not. The
        /// thread reference is cleared only in the abort case.
        /// </summary>
        public void StopProcessor()
        {
            _logger.Info("Stopping device state processing thread");
            _isProcessing = false;
            _processEvent.Set();
            if (_processingThread != null && _processingThread.IsAlive)
            {
                if (!_processingThread.Join(ProcessSleepTimeMs))
                {
                    _processingThread.Abort();
                    _processingThread = null;
                }
            }
        }

        private void ProcessQueue()
        {
            try
            {
                while (_isProcessing)
                {
                    // Takes a packet within 10 ms, or idles for up to a second until AddPacket or
                    // StopProcessor signals.
                    if (_packetQueue.TryTake(out var channelPacket, 10))
                    {
                        HandlePacket(channelPacket);
                    } 
                    else
                    {
                        // Wait for new packets
                        _processEvent.WaitOne(ProcessSleepTimeMs);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                _logger.Info("State packet processing thread aborted");
            }
            catch (Exception exception)
            {
                _logger.Error("Error processing state packet queue", exception);
            }
        }

        private void HandlePacket(ChannelPacket channelPacket)
        {
            var stateChange = channelPacket.Packet;
            _logger.DebugFormat("New device state {0}", stateChange);
            // We only care about new state events
            var packetTime =
                DateTimeUtils.ConvertUnixMicrosecondDateTimeToDateTime(stateChange.DeviceTime);
            // Drops packets older than the last adopted time, and packets equal to the last stored
            // state. After Clear the anchor is MinValue, so the first packet always passes.
            if (packetTime < _lastTimeFromCmd || stateChange.Equals(_lastDeviceState))
                return;

            var currentPreview = stateChange.InPreviewMode();
            // Only the switch out of preview mode resets the clock calculator, and RecordingWriter
            // must be set by then.
            if (currentPreview != _inPreviewMode && !currentPreview)
            {
                RecordingWriter.ResetClockCalculator(DeviceId, packetTime);
            }
            _inPreviewMode = currentPreview;
            if (_useDeviceTime && packetTime != DateTime.MinValue)
            {
                // Only use time from commands if no other channel has sent a time
                if (!_hasReceivedCmdTime || channelPacket.ChannelType == LorvitorOnlineDevice.LorvitorDeviceChannelType.Command)
                {
                    // Times more than 1.5 hours ahead of local DateTime.Now are logged and not
                    // adopted, but the state below is still stored.
                    if (packetTime > DateTime.Now.AddHours(1.5))
                    {
                        _logger.Error($"Setting time to future: {packetTime:O}");
                        _logger.Debug(
                            $"PackageType: {stateChange.PacketType} - State: {stateChange.State} - DeviceTime: {stateChange.DeviceTime}");
                    }
                    else
                    {
                        SetDeviceTime(packetTime);
                    }
                }
            }

            _lastDeviceState = stateChange;
            if (DeviceStateUpdated != null)
            {
                DeviceStateUpdated(this, new EventArgs());
            }
        }

        /// <summary>
        /// Leaves _useDeviceTime and _inPreviewMode as they were.
        /// </summary>
        public void Clear()
        {
            _lastDeviceState = null;
            _lastTimeFromCmd = DateTime.MinValue;
            _lastTimeFromCmdArrivalTime = DateTime.MinValue;
            _hasReceivedCmdTime = false;
            _packetQueue = new BlockingCollection<ChannelPacket>();
        }

        /// <summary>
        /// Clears only the time anchor and turns on adoption of device time; this is the only place
        /// _useDeviceTime becomes true.
        /// </summary>
        public void ResetLastTime()
        {
            _lastTimeFromCmd = DateTime.MinValue;
            _lastTimeFromCmdArrivalTime = DateTime.MinValue;
            _hasReceivedCmdTime = false;
            _useDeviceTime = true;
        }

        /// <summary>
        /// Disposal only stops the processing thread.
        /// </summary>
        public void Dispose()
        {
            StopProcessor();
        }
    }
}

// The online-device base of the A1 and A1s online devices, written from its callers.
using System;
using System.Collections.Generic;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.DeviceSupport.Common;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;
using BraneRix.DataEngine.DeviceSupport.Common.Events;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;

namespace QuadeZo.QuadeZo.Common
{
    /// <summary>
    /// Start builds the data manager and the online managers, Parse turns incoming bytes into
    /// packets and feeds them to each manager, and Stop takes the managers down. _received is both
    /// the byte buffer and the lock for the manager fields, so Start, Stop and Parse's framing
    /// never interleave.
    /// </summary>
    public abstract class LorvitorOnlineDevice : DeviceBase, IOnlineDevice, IOnlineRelayDevice, IOnlineMessagingDevice
    {
        /// <summary>The link a packet came in on: the device's data stream or its command channel.</summary>
        public enum LorvitorDeviceChannelType
        {
            Data,
            Command
        }

        protected readonly List<IDevice> _childDevices = new List<IDevice>();
        /// <summary>
        /// Holds bytes left over between Parse calls when a packet is split across packages.
        /// </summary>
        private readonly List<byte> _received = new List<byte>();
        /// <summary>
        /// This is null between Stop and Start: Parse reads null as not started and drops the
        /// package, while Start reads non-null as already started.
        /// </summary>
        private LorvitorDeviceDataManager _dataManager;
        protected IRecordingWriter _writer;
        private OnlineStatus _status;
        private LorvitorOnlineDeviceCommandManager _commandManager;
        private LorvitorOnlineDeviceStateManager _stateManager;
        private LorvitorOnlineDeviceEventManager _eventManager;
        /// <summary>
        /// Created once and kept across restarts, unlike the other managers; each Start subscribes
        /// it again to the new command manager's events.
        /// </summary>
        private readonly LorvitorOnlineDeviceFileManager _fileManager = new LorvitorOnlineDeviceFileManager();

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;
        public event EventHandler<EventArgs<SerializedPackage>> RelayData;
        public event EventHandler<WriteToDeviceArs> SendToDevice;

        public override Version Version => new Version(1, 0);
        public override DeviceCategory Category => DeviceCategory.OnlineRecorder;

        /// <summary>The largest payload the device's Bluetooth link carries at once.</summary>
        protected abstract int OptimalBluetoothPayloadSize { get; }
        /// <summary>Fits the recording template to what the device records before it is sent.</summary>
        protected abstract void ConvertTemplateToDeviceCompatibility();
        /// <summary>The data manager that writes the device's packets.</summary>
        protected abstract LorvitorDeviceDataManager InitializeDataManager();
        /// <summary>The setup file the device records by.</summary>
        protected abstract byte[] PrepareSetupIni();

        public OnlineStatus Status
        {
            get => _status;
            // Setting Status keeps the current message and raises StatusChanged only when the
            // status really changes.
            set => SetStatus(value, StatusMessage);
        }

        public string StatusMessage { get; set; }
        /// <summary>
        /// These are fixed answers that match the empty Initialize: all setup happens in Start.
        /// </summary>
        public bool RequiresInitialization => false;
        public bool IsInitialized => true;

        public void SetStatus(OnlineStatus status, string message)
        {
            // The message is stored even when the status stays the same, but the event fires only
            // on a change, so a new message with an unchanged status reaches no listener.
            var old = _status;
            _status = status;
            StatusMessage = message;
            if (old != status)
                StatusChanged?.Invoke(this, new OnlineStatusChangeEventArgs(this, message, old, status));
        }

        public void SetWriter(IRecordingWriter writer)
        {
            // The writer is only stored here; Start copies it into the managers, so a writer set
            // after Start is not used until the next Start.
            _writer = writer;
        }

        public void Initialize() { }

        /// <summary>A new data manager over the writer and running online managers, once per start (the Dispatcher may start a device twice).</summary>
        public void Start()
        {
            lock (_received)
            {
                // A second Start without a Stop returns here and leaves the running managers and
                // any buffered bytes as they are.
                if (_dataManager != null)
                    return;
                // Clearing the buffer keeps bytes from an earlier session out of the new stream's
                // first packet.
                _received.Clear();
                _dataManager = InitializeDataManager();
                _dataManager.RecordingWriter = _writer;
                _dataManager.DeviceId = TypeID;
                _dataManager.DeviceSerial = Serial;
                _dataManager.FirmwareVersion = DeviceInfo.FirmwareVersion;

                // The PIN comes from the device's properties and is empty when none is stored;
                // OnPinStateUpdate writes a newly given PIN back there for the next Start.
                _commandManager = new LorvitorOnlineDeviceCommandManager(Properties.GetString("PinNumber", string.Empty), false);
                // Outgoing commands are serialized and raised through SendToDevice, tagged with
                // this device's instance id.
                _commandManager.SendCommand += (sender, e) => SendToDevice?.Invoke(this, new WriteToDeviceArs { DeviceInstanceId = ID, Data = e.Packet.GetSerializedPacket() });
                _commandManager.PinStateUpdate += OnPinStateUpdate;
                _commandManager.FileChunkUploadRequestedResponse += _fileManager.FileChunkUploadRequestedResponse;
                _commandManager.FileDownloadRequestedResponse += _fileManager.FileDownloadRequestedResponse;
                _commandManager.StartProcessor();
                _stateManager = new LorvitorOnlineDeviceStateManager(TypeID) { RecordingWriter = _writer };
                _stateManager.StartProcessor();
                _stateManager.ResetLastTime();
                _eventManager = new LorvitorOnlineDeviceEventManager { RecordingWriter = _writer };
                _eventManager.StartProcessor();
            }
        }

        public void Stop()
        {
            lock (_received)
            {
                // Clearing _dataManager first makes any Parse that is waiting on the lock return
                // without parsing.
                _dataManager = null;
                _commandManager?.StopProcessor();
                _stateManager?.Dispose();
                _eventManager?.Dispose();
            }
            // Called outside the lock, so StatusChanged handlers run without holding it.
            SetStatus(OnlineStatus.Offline, string.Empty);
        }

        public void ReStart()
        {
            // Stop clears _dataManager, so the Start that follows builds a fresh set of managers
            // instead of returning early.
            Stop();
            Start();
        }

        public void Parse(SerializedPackage package)
        {
            var packets = new List<LorvitorPacket>();
            LorvitorDeviceDataManager manager;
            LorvitorOnlineDeviceCommandManager commands;
            LorvitorOnlineDeviceStateManager states;
            LorvitorOnlineDeviceEventManager events;
            lock (_received)
            {
                // The manager references are copied under the lock so that the loop after it uses
                // one consistent set even if Start or Stop runs meanwhile.
                manager = _dataManager;
                commands = _commandManager;
                states = _stateManager;
                events = _eventManager;
                if (manager == null || package?.Data == null)
                    return;
                _received.AddRange(package.Data);
                var pos = 0;
                while (pos + LorvitorPacket.PACKET_HEADER_SIZE <= _received.Count)
                {
                    // The header is read as follows: byte 0 is a header checksum, bytes 1–2 the
                    // payload checksum with the low byte first, byte 3 the type, and bytes 4–5 the
                    // payload size with the low byte first. For example, bytes 0x10, 0x02 give a
                    // size of 0x0210 = 528.
                    uint checksum = (uint)(_received[pos + 1] | _received[pos + 2] << 8), type = _received[pos + 3];
                    int size = _received[pos + 4] | _received[pos + 5] << 8;
                    if (_received[pos] != LorvitorRawDataContainer.CalculateHeaderChecksum(checksum, type, (uint)size))
                    {
                        // A header that fails its checksum is treated as noise: the scan moves on
                        // one byte and tries again, which lets a stream that starts mid-packet
                        // find its next header.
                        pos++;
                        continue;
                    }
                    // The header is valid but the payload has not fully arrived, so the loop stops
                    // and keeps the bytes from pos onward for the next package.
                    if (pos + LorvitorPacket.PACKET_HEADER_SIZE + size > _received.Count)
                        break;
                    var payload = _received.GetRange(pos + LorvitorPacket.PACKET_HEADER_SIZE, size).ToArray();
                    if (LorvitorRawDataContainer.CalculateChecksum(payload, type) != checksum)
                    {
                        // A bad payload checksum also moves on only one byte, because the header
                        // itself may have been a false match inside other data.
                        pos++;
                        continue;
                    }
                    pos += LorvitorPacket.PACKET_HEADER_SIZE + size;
                    var packet = LorvitorPacketBuilder.BuildPacket(new LorvitorRawDataContainer(payload, type));
                    // A packet the builder cannot make is skipped, but its bytes are still
                    // consumed.
                    if (packet != null)
                        packets.Add(packet);
                }
                // Removes everything scanned, both whole packets and skipped noise. Only an
                // incomplete tail is kept; a header at 0 that announces more payload than is
                // buffered breaks the loop at pos 0 and nothing is removed.
                _received.RemoveRange(0, pos);
                foreach (var packet in packets)
                    manager.AddPacket(packet, package.TimeStamp ?? DateTime.Now);
            }
            // the online managers outside the lock: a refused PIN waits here for the PIN the user gives
            var channelType = package.DataSource == StreamSource.CommandChannel ? LorvitorDeviceChannelType.Command : LorvitorDeviceChannelType.Data;
            foreach (var packet in packets)
            {
                commands.AddPacket(packet);
                if (packet.PacketType == (uint)LorvitorPacketType.Time)
                    commands.SetTime();
                else if (packet is LorvitorPacketLocalTime localTime)
                    commands.HandleLocalTimePacket(localTime);
                else if (packet is LorvitorPacketFile)
                    _fileManager.AddPacket(packet);
                states.AddPacket(packet, channelType);
                events.AddPacket(packet);
            }
            // Any parsed packet marks the device Online; a package whose bytes give no packet
            // leaves the status unchanged.
            if (packets.Count > 0 && Status != OnlineStatus.Online)
                SetStatus(OnlineStatus.Online, string.Empty);
        }

        /// <summary>
        /// JSON packages are ignored by this device.
        /// </summary>
        public void Parse(JsonSerializedPackage package) { }

        /// <summary>
        /// Logged in: the setup made from the template goes to the recorder, which then streams and records. A refused PIN
        /// is reported (PinNeeded); a PIN given in answer is used for the next login.
        /// </summary>
        private void OnPinStateUpdate(object sender, PinUpdateArgs e)
        {
            if (e.IsAuthenticated)
            {
                if (RecordingTemplate != null)
                {
                    // The subclass hook that adjusts the template runs before PrepareSetupIni, and
                    // the upload comes before StartStreamAndRecording; without a template no setup
                    // is uploaded.
                    ConvertTemplateToDeviceCompatibility();
                    _fileManager.UploadFile(PrepareSetupIni(), LorvitorDeviceConstants.File_SetupIni, _commandManager);
                }
                _commandManager.StartStreamAndRecording();
            }
            else if (e.NeedsPin)
            {
                // StatusMessage is set directly, so no StatusChanged event is raised for it.
                StatusMessage = Strings.PinRequired;
                var args = new PinNeededEventArgs();
                PinNeeded?.Invoke(this, args);
                // PinNeeded handlers run synchronously. Only when one of them sets PinSet is the
                // PIN stored and passed to the command manager; with no handler or no answer,
                // nothing more happens.
                if (args.PinSet)
                {
                    Properties["PinNumber"] = args.Pin;
                    _commandManager.SetPin(args.Pin);
                }
            }
        }

        /// <summary>Hands a child device's data (the recorder relays its serial devices) to the Dispatcher.</summary>
        protected void OnRelayData(EventArgs<SerializedPackage> data)
        {
            // The event is raised with this device as the sender, not the child device.
            RelayData?.Invoke(this, data);
        }
    }
}

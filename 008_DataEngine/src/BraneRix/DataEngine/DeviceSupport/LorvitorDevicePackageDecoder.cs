/*
 * Decodes a stream of typed device data packages into a recording. ProcessPackage looks up each
 * package's numeric type in a handler table built by the constructor and returns that handler's
 * boolean result. Channel info and serial info packages register per-channel trackers in a store
 * keyed by channel ID, and later channel data, timestamp and connection packages are routed
 * through that store, so a channel's data is dropped until its registration package has arrived.
 * Device state, events, reference changes and feedback become markers on the recording's device
 * events. Login, PIN, command result and header packages are raised as events whose handlers can
 * set Cancel, which makes ProcessPackage return false. File chunks are rebuilt into files under
 * the recording directory, and Recording and FileFormat must be set before packages that use them
 * arrive.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    using Newtonsoft.Json;
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.DataEngine;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    public partial class LorvitorDevicePackageDecoder
    {
        /// <summary>
        /// Per-command callbacks keyed by command number, run by ProcessCommandResult just before
        /// the CommandResult event, with the same event args.
        /// </summary>
        private readonly Dictionary<uint, Action<DataPackageEventArgs>> _decoderCommandHandlers = new Dictionary<uint, Action<DataPackageEventArgs>>();
        /// <summary>
        /// Serial decoders supplied through AddSerialDecoder, keyed by channel ID; SerialInfo takes
        /// one from here to build a SerialChannelTracker.
        /// </summary>
        private readonly Dictionary<int, QuadeZoerialDeviceDecoder> _decoderDictionary = new Dictionary<int, QuadeZoerialDeviceDecoder>();
        /// <summary>
        /// Packet type to handler, filled once in the constructor; ProcessPackage passes over types
        /// that have no entry here.
        /// </summary>
        private readonly Dictionary<uint, PackageHandler> _decoders = new Dictionary<uint, PackageHandler>();
        /// <summary>
        /// Live trackers per channel ID, either signal or serial. ChannelInfo and SerialInfo skip
        /// IDs already present, so the first registration for a channel wins.
        /// </summary>
        private readonly Dictionary<int, ChannelTrackerBase> _decoderStore = new Dictionary<int, ChannelTrackerBase>();
        /// <summary>
        /// Open reconstructors keyed by lower-cased file name, so chunks whose names differ only in
        /// case are written to the same file.
        /// </summary>
        private readonly Dictionary<string, LorvitorDeviceFileReconstructor> _fileReconstructorStore = new Dictionary<string, LorvitorDeviceFileReconstructor>();
        /// <summary>
        /// Subtracted from device timestamps in Timestamp to get recorder time; DeviceState resets
        /// it to zero on every state package.
        /// </summary>
        private TimeSpan _firmwareDevice2RecorderOffset = TimeSpan.Zero;
        /// <summary>
        /// Battery level last written as an event. Starting at 1000 means a first reading such as
        /// 85 differs by 915 and is logged.
        /// </summary>
        private int _lastBattery = 1000;
        /// <summary>
        /// Recorder time of the latest Timestamp package, used as the time of plug and unplug
        /// events; it stays MinValue until the first Timestamp package.
        /// </summary>
        private DateTime _lastBatteryEventTimestamp = DateTime.MinValue;
        /// <summary>
        /// Signal channels are added here with 100 and serial sync channels with 300; Timestamp
        /// feeds raw device time into each channel it finds.
        /// </summary>
        private readonly SamplingRateManager _samplingRateManager = new SamplingRateManager();
        /// <summary>
        /// Signals taken on during this session; FindSignal searches only this list when
        /// ChannelInfo checks for a type clash between channels.
        /// </summary>
        private List<ISignal> Signals = new List<ISignal>();
        /// <summary>
        /// Raised for command result packages after any per-command handler; setting Cancel makes
        /// ProcessPackage return false.
        /// </summary>
        public event EventHandler<DataPackageEventArgs> CommandResult;

        public event EventHandler<DataPackageEventArgs> DeviceStatus;

        public event EventHandler<DataPackageEventArgs> FileHeader;

        public event EventHandler<DataPackageEventArgs> LoginChallenge;

        public event EventHandler<DataPackageEventArgs> LoginPrompt;

        public event EventHandler<DataPackageEventArgs> PinChallenge;

        /// <summary>
        /// Raised by SerialInfo when no decoder is registered for the channel. SerialInfo checks
        /// the decoder dictionary again right after raising it, so a handler that calls
        /// AddSerialDecoder gets the tracker created in the same call.
        /// </summary>
        public event EventHandler<SerialDecoderArgs> RequiresSerialDecoder;

        /// <summary>
        /// HeaderVersion stays -1 until a RecProtocol package arrives.
        /// </summary>
        public LorvitorDevicePackageDecoder(bool isDownloading)
        {
            PackageHandler decoder;
            this.Signals.Clear();
            this.IsDownloading = isDownloading;
            this.HeaderVersion = -1;
            decoder = new PackageHandler(this.RecProtocol);
            this._decoders.Add(90, decoder);
            decoder = new PackageHandler(this.ChannelInfo);
            this._decoders.Add(0xfe, decoder);
            decoder = new PackageHandler(this.ProcessChannelData);
            this._decoders.Add(0xff, decoder);
            decoder = new PackageHandler(this.Timestamp);
            this._decoders.Add(0xfb, decoder);
            decoder = new PackageHandler(this.ConnectionEstablished);
            this._decoders.Add(0xfd, decoder);
            decoder = new PackageHandler(this.ConnectionLost);
            this._decoders.Add(0xfc, decoder);
            decoder = new PackageHandler(this.Event);
            this._decoders.Add(0xf8, decoder);
            decoder = new PackageHandler(this.FileChunk);
            this._decoders.Add(0xf6, decoder);
            decoder = new PackageHandler(this.RecordID);
            this._decoders.Add(0xf7, decoder);
            decoder = new PackageHandler(this.Excitation);
            this._decoders.Add(0xa5, decoder);
            // Types 250 and 0xf9 are consumed with no effect; the result equals that of a type
            // with no handler.
            decoder = (p) => true;
            this._decoders.Add(250, decoder);
            decoder = (p) => true;
            this._decoders.Add(0xf9, decoder);
            decoder = new PackageHandler(this.DeviceState);
            this._decoders.Add(0xf3, decoder);
            decoder = new PackageHandler(this.ProcessCommandResult);
            this._decoders.Add(0xf4, decoder);
            decoder = new PackageHandler(this.LoginPromptResult);
            this._decoders.Add(0xf1, decoder);
            decoder = new PackageHandler(this.LoginChallengeResult);
            this._decoders.Add(240, decoder);
            decoder = new PackageHandler(this.SerialInfo);
            this._decoders.Add(0xf2, decoder);
            decoder = new PackageHandler(this.BinaryFeedback);
            this._decoders.Add(0xee, decoder);
            decoder = new PackageHandler(this.PinChallengeResult);
            this._decoders.Add(0xef, decoder);
            decoder = new PackageHandler(this.ChannelReferences);
            this._decoders.Add(0xed, decoder);
        }

        public bool IsDownloading { get; private set; }

        public IWriteableFileFormat FileFormat { get; set; }

        public IRecording Recording { get; set; }

        public int HeaderVersion { get; private set; }

        public System.Version FirmwareVersion { get; private set; }

        public string DeviceType { get; set; }

        public string DeviceSerial { get; set; }

        /// <summary>
        /// Dictionary.Add throws on a command number that is already registered, so each command
        /// has at most one handler.
        /// </summary>
        public void AddCommandHandler(uint command, Action<DataPackageEventArgs> commandHandler)
        {
            _decoderCommandHandlers.Add(command, commandHandler);
        }

        /// <summary>
        /// Must run before the channel's serial info package, or inside a RequiresSerialDecoder
        /// handler; a duplicate channel ID throws.
        /// </summary>
        public void AddSerialDecoder(int channelID, QuadeZoerialDeviceDecoder decoder)
        {
            _decoderDictionary.Add(channelID, decoder);
        }

        /// <summary>
        /// The blob is read as UTF-8 JSON. Only version 1 payloads become a one-second Technician
        /// BioCal marker at the package time, carrying the payload's sub-type and message plus two
        /// empty properties; any other version adds nothing.
        /// </summary>
        private bool BinaryFeedback(DataPackage p)
        {
            LargeBinaryObjectPackage package = p as LargeBinaryObjectPackage;
            string json = Encoding.UTF8.GetString(package.Blob);
            BioCalPayload feedback = JsonConvert.DeserializeObject<BioCalPayload>(json);
            if ((feedback != null) && (feedback.Version == 1))
            {
                Marker item;
                Period period = new Period(package.TimeStamp, TimeSpan.FromSeconds(1.0));
                item = new Marker(period, FullTypes.Technician.BioCal)
                {
                    Properties = 
                {
                    { 
                        StringTable.GetString(-1347862558), 
                         feedback.Payload.SubType 
                    },
                    { 
                        StringTable.GetString(-1347862546), 
                        string.Empty
                    },
                    { 
                        StringTable.GetString(-1347862563), 
                        string.Empty 
                    },
                    { 
                        StringTable.GetString(-1347862582), 
                         feedback.Payload.Message 
                    }
                }
                };
                // The marker is dropped if the device events scoring does not implement
                // IAddMarkers.
                IAddMarkers deviceEvents = this.Recording.Scorings.DeviceEvents as IAddMarkers;
                if (deviceEvents != null)
                {
                    deviceEvents.Add(item);
                }
            }
            return true;
        }

        /// <summary>
        /// Registers a signal for a channel the first time its info arrives; repeated info for a
        /// registered channel is ignored. Only writable signals get a tracker, so a read-only
        /// signal joins the session list but its channel data is dropped.
        /// </summary>
        private bool ChannelInfo(DataPackage p)
        {
            ISignal signal;
            ChannelInfoPackage package = p as ChannelInfoPackage;
            int channelID = package.ChannelID;
            SignalType type = SignalType.Parse(package.SignalType);
            if (this._decoderStore.ContainsKey(channelID))
            {
                return true;
            }
            signal = this.FindSignal(type);
            int suffix = 0;
            // Re-parsing from the string keeps the original name as the base, so suffixes replace
            // rather than stack: with EEG and EEG_1 already in use the loop yields EEG_2, not
            // EEG_1_2.
            SignalType baseType = SignalType.Parse(type.ToString());
            while (signal != null)
            {
                suffix++;
                type = SignalType.Parse(baseType + "_" + suffix);
                signal = this.FindSignal(type);
            }
            // The loop ends only when no session signal has this type, so a signal of that type
            // already in the recording is reused before a new one is created.
            if (signal == null)
            {
                signal = this.Recording.Signals[type];
            }
            if (signal == null)
            {
                ChannelTemplate channelTemplate = this.ToChannelTemplate(package);
                // The template keeps the package's own type unless a suffix was needed to avoid a
                // clash.
                if (suffix > 0)
                {
                    channelTemplate.Type = type;
                }
                ISignal createdSignal = this.FileFormat.CreateSignal(this.Recording.Location.Directory, channelTemplate, true, !this.IsDownloading);
                if (createdSignal != null)
                {
                    signal = createdSignal;
                }
            }
            // If creation returned null the channel stays unregistered; its data is ignored and a
            // later info package for it tries again.
            if (signal == null)
            {
                return true;
            }
            this.Signals.Add(signal);
            // Reused recording signals are already present, so only new types are added and the
            // recording holds no duplicate type.
            if (this.Recording.Signals[signal.Type] == null)
            {
                this.Recording.Signals.Add(signal);
            }
            if (signal is IWritableSignal)
            {
                // The tracker is not stored yet, so AddToSamplingRateManger creates a fresh
                // sampling channel at rate 100 instead of returning an existing one.
                SamplingRateManager.SamplingRateChannel channel = this.AddToSamplingRateManger(channelID, signal);
                this._decoderStore.Add(channelID, new SignalChannelTracker(signal as IWritableSignal, channel));
            }
            return true;
        }

        /// <summary>
        /// Builds one rereference marker listing the labels of inactive and then active channels.
        /// IDs without a signal tracker are skipped, and the marker time is the recorder time of
        /// the first matching tracker.
        /// </summary>
        private bool ChannelReferences(DataPackage p)
        {
            SignalChannelTracker tracker;
            ChannelReferencesPackage package = p as ChannelReferencesPackage;
            ChannelReferencesPackage.ChannelReference[] channelReferences = package.ChannelReferences;
            DateTime whenOccurred = DateTime.MinValue;
            string active = string.Empty;
            string inactive = string.Empty;
            foreach (ChannelReferencesPackage.ChannelReference reference in channelReferences)
            {
                if (!this._decoderStore.ContainsKey(reference.ChannelID))
                {
                    continue;
                }
                tracker = this._decoderStore[reference.ChannelID] as SignalChannelTracker;
                if (tracker == null)
                {
                    continue;
                }
                if (whenOccurred == DateTime.MinValue)
                {
                    whenOccurred = tracker.RecorderTimestamp();
                }
                // Only the value 1 counts as active; every other value is listed as inactive.
                if (reference.Active == 1)
                {
                    active = active + "[" + tracker.Signal.Label + "],";
                }
                else
                {
                    inactive = inactive + "[" + tracker.Signal.Label + "],";
                }
            }
            Marker item = new Marker(new Period(whenOccurred, whenOccurred.AddSeconds(1.0)), FullTypes.Technician.Rereference);
            MarkerProperties properties = item.Properties;
            // Each list loses its trailing comma, so "[C3],[C4]," becomes "[C3],[C4]"; the
            // inactive list is the first format argument.
            properties.Add(StringTable.GetString(-1347862558), string.Format(Strings.ReferenceUpdateDescription, inactive.TrimEnd(','), active.TrimEnd(',')));
            item.Properties.Add(StringTable.GetString(-1347862617), string.Empty);
            item.Properties.Add(StringTable.GetString(-1347862546), string.Empty);
            ((IAddMarkers)this.Recording.Scorings.DeviceEvents).Add(item);
            return true;
        }

        /// <summary>
        /// With no CommandResult subscriber the package is accepted and even a registered
        /// per-command handler is not run. The handler sees the same args as the event and can also
        /// set Cancel.
        /// </summary>
        private bool ProcessCommandResult(DataPackage p)
        {
            CommandResultPackage package = p as CommandResultPackage;
            if (this.CommandResult != null)
            {
                DataPackageEventArgs e = new DataPackageEventArgs(p);
                if (this._decoderCommandHandlers.ContainsKey((uint)package.Command))
                {
                    this._decoderCommandHandlers[(uint)package.Command](e);
                }
                this.CommandResult(this, e);
                if (e.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Acts only on serial trackers: records a Plugged event at the last timestamp and then
        /// tells the serial decoder it is connected.
        /// </summary>
        private bool ConnectionEstablished(DataPackage p)
        {
            ConnectPackage package = p as ConnectPackage;
            if (this._decoderStore.ContainsKey(package.ChannelIDFrom))
            {
                SerialChannelTracker tracker = this._decoderStore[package.ChannelIDFrom] as SerialChannelTracker;
                if (tracker != null)
                {
                    this.AddSerialEvent(this._lastBatteryEventTimestamp, DeviceEventType.Plugged.ToString(), tracker.DecoderSerial.DeviceID);
                    tracker.DecoderSerial.Connected();
                }
            }
            return true;
        }

        /// <summary>
        /// Mirror of ConnectionEstablished: records Unplugged and then tells the serial decoder it
        /// is disconnected.
        /// </summary>
        private bool ConnectionLost(DataPackage p)
        {
            ConnectPackage package = p as ConnectPackage;
            if (this._decoderStore.ContainsKey(package.ChannelIDFrom))
            {
                SerialChannelTracker tracker = this._decoderStore[package.ChannelIDFrom] as SerialChannelTracker;
                if (tracker != null)
                {
                    this.AddSerialEvent(this._lastBatteryEventTimestamp, DeviceEventType.Unplugged.ToString(), tracker.DecoderSerial.DeviceID);
                    tracker.DecoderSerial.Disconnected();
                }
            }
            return true;
        }

        /// <summary>
        /// Clears timing state on every tracker so a new file starts fresh, while trackers and
        /// their signals stay registered.
        /// </summary>
        public void NewFile()
        {
            foreach (ChannelTrackerBase tracker in this._decoderStore.Values)
            {
                tracker.ResetTimestampInfo();
            }
        }

        /// <summary>
        /// Unknown types return true so the stream continues; false comes only from a handler, such
        /// as a rejected header or a cancelled event.
        /// </summary>
        public bool ProcessPackage(DataPackage package)
        {
            return !this._decoders.ContainsKey((uint)package.PacketType) || this._decoders[(uint)package.PacketType].Invoke(package);
        }

        /// <summary>
        /// Writes out reconstructors that never received a zero-length end chunk and empties the
        /// session signal list.
        /// </summary>
        public void Close()
        {
            foreach (KeyValuePair<string, LorvitorDeviceFileReconstructor> pair in this._fileReconstructorStore)
            {
                pair.Value.Flush();
            }
            this.Signals.Clear();
        }

        /// <summary>
        /// Returns the existing sampling channel when the ID already has a tracker, otherwise adds
        /// one at rate 100; a null signal gives null.
        /// </summary>
        private SamplingRateManager.SamplingRateChannel AddToSamplingRateManger(int channelId, ISignal signal)
        {
            if (this._decoderStore.ContainsKey(channelId))
            {
                return this._samplingRateManager.GetChannel(channelId);
            }
            if (signal != null)
            {
                return this._samplingRateManager.AddChannel(channelId, signal, 100);
            }
            return null;
        }

        /// <summary>
        /// Wraps type and text in a property bag and turns it into a device event marker; the
        /// direct cast throws if DeviceEvents does not implement IAddMarkers.
        /// </summary>
        private void AddSerialEvent(DateTime timestamp, string eventType, string eventText)
        {
            PropertyBag item = new PropertyBag();
            item["EventType"] = eventType;
            item["EventText"] = eventText;
            ((IAddMarkers)this.Recording.Scorings.DeviceEvents).Add(DeviceEvent.ToMarker(timestamp, item));
        }

        /// <summary>
        /// Markers for battery and state bits are added before DeviceStatus is raised; Cancel is
        /// not read, so state packages always continue.
        /// </summary>
        private bool DeviceState(DataPackage p)
        {
            DeviceStatePackage package = p as DeviceStatePackage;
            this._firmwareDevice2RecorderOffset = TimeSpan.Zero;
            ProcessDeviceStatus(package);
            if (this.DeviceStatus != null)
            {
                this.DeviceStatus(this, new DataPackageEventArgs(p));
            }
            return true;
        }

        /// <summary>
        /// The numeric type is cast to DeviceEventType for its name; a number with no matching
        /// member is written as its digits by Enum.ToString.
        /// </summary>
        private bool Event(DataPackage p)
        {
            EventPackage package = p as EventPackage;
            AddSerialEvent(package.TimeStamp, ((DeviceEventType)package.Type).ToString(), package.Data);
            return true;
        }

        private bool Excitation(DataPackage p)
        {
            return true;
        }

        /// <summary>
        /// The first chunk for a name opens a reconstructor for that path in the recording
        /// directory, and names that resolve outside it are dropped. A zero-length chunk flushes
        /// and removes the entry, so a later chunk with the same name starts a new reconstructor.
        /// </summary>
        private bool FileChunk(DataPackage p)
        {
            FileChunkPackage package = p as FileChunkPackage;
            string key = package.Filename.ToLower();
            if (!this._fileReconstructorStore.ContainsKey(key))
            {
                string fullPath = Path.Combine(this.Recording.Location.Directory, package.Filename);
                if (!IsInsideDirectory(this.Recording.Location.Directory, fullPath))
                {
                    return true;
                }
                this._fileReconstructorStore.Add(key, new LorvitorDeviceFileReconstructor(fullPath));
            }
            if (package.Filedata.Length == 0)
            {
                this._fileReconstructorStore[key].Flush();
                this._fileReconstructorStore.Remove(key);
                return true;
            }
            this._fileReconstructorStore[key].AddBuffer(package.Chunk, package.Filedata);
            return true;
        }

        public void FlushRemaining()
        {
        }

        /// <summary>
        /// Both paths are fully resolved, so ".." segments are applied before comparing: directory
        /// /rec with name ../etc/x resolves to /etc/x and fails. An absolute file name survives
        /// Path.Combine unchanged and is rejected unless it lies under the directory.
        /// </summary>
        private static bool IsInsideDirectory(string directory, string path)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            // The trailing separator keeps /rec/ab/file from matching base /rec/a.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Raised only when subscribed; a handler setting Cancel makes the package rejected.
        /// </summary>
        private bool LoginChallengeResult(DataPackage p)
        {
            if (this.LoginChallenge != null)
            {
                DataPackageEventArgs e = new DataPackageEventArgs(p);
                this.LoginChallenge(this, e);
                if (e.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same pattern as LoginChallengeResult, for login prompt packages.
        /// </summary>
        private bool LoginPromptResult(DataPackage p)
        {
            if (this.LoginPrompt != null)
            {
                DataPackageEventArgs e = new DataPackageEventArgs(p);
                this.LoginPrompt(this, e);
                if (e.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same pattern again, for PIN challenge packages.
        /// </summary>
        private bool PinChallengeResult(DataPackage p)
        {
            if (this.PinChallenge != null)
            {
                DataPackageEventArgs e = new DataPackageEventArgs(p);
                this.PinChallenge(this, e);
                if (e.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Data for a channel with no tracker is silently dropped.
        /// </summary>
        private bool ProcessChannelData(DataPackage p)
        {
            ChannelDataPackage package = p as ChannelDataPackage;
            if (this._decoderStore.ContainsKey(package.ChannelID))
            {
                this._decoderStore[package.ChannelID].ProcessChannelData(package);
            }
            return true;
        }

        /// <summary>
        /// Logs battery only on a change of more than 9 points from the last logged level: with 80
        /// logged, 71 gives 9 and nothing, 70 gives 10, is logged and becomes the new reference.
        /// Several of the state bit checks below can fire for one package.
        /// </summary>
        private void ProcessDeviceStatus(DeviceStatePackage state)
        {
            int difference = Math.Abs((int) (this._lastBattery - state.BatteryLevel));
            if (difference > 9)
            {
                this.AddSerialEvent(state.DeviceTime, DeviceEventType.BatteryLevel.ToString(), state.BatteryLevel + "%");
                this._lastBattery = state.BatteryLevel;
            }
            if (((state.State & 0x80) == 0x80) || ((state.State & 0x100) == 0x100) || ((state.State & 0x200) == 0x200))
            {
                this.ChannelActiveChanged(state);
            }
            if ((state.State & 0x40) == 0x40)
            {
                this.AddSerialEvent(state.DeviceTime, DeviceEventType.PatientCable.ToString(), string.Empty);
            }
            if ((state.State & 0x20) == 0x20)
            {
                this.AddSerialEvent(state.DeviceTime, DeviceEventType.Keypad.ToString(), string.Empty);
            }
        }

        /// <summary>
        /// ToChannelTemplate copies RecID into each template, so channels registered before this
        /// package carry the earlier value.
        /// </summary>
        private bool RecordID(DataPackage p)
        {
            RecordIDPackage package = p as RecordIDPackage;
            this.Recording.Info.RecID = package.GUID;
            return true;
        }

        /// <summary>
        /// A header without the expected prefix returns false. Device type and serial stored here
        /// feed every later ToChannelTemplate call, and they are set before FileHeader is raised.
        /// </summary>
        private bool RecProtocol(DataPackage p)
        {
            RecProtocolPackage package = p as RecProtocolPackage;
            if (!package.Header.StartsWith("XXX"))
            {
                return false;
            }
            this.HeaderVersion = package.Version;
            this.FirmwareVersion = package.FirmwareVersion;
            this.DeviceType = package.DeviceType;
            this.DeviceSerial = package.SerialNumber;
            if (this.FileHeader != null)
            {
                this.FileHeader(this, new DataPackageEventArgs(p));
            }
            return true;
        }

        /// <summary>
        /// Only the registry is cleared; serial trackers already in the store keep their decoder.
        /// </summary>
        public void ResetSerialDecoders()
        {
            this._decoderDictionary.Clear();
        }

        /// <summary>
        /// Creates a serial tracker once per channel, using a decoder registered beforehand or
        /// supplied by a RequiresSerialDecoder handler; without one the channel stays unregistered.
        /// </summary>
        private bool SerialInfo(DataPackage p)
        {
            SerialPortInfoPackage package = p as SerialPortInfoPackage;
            if (!this._decoderDictionary.ContainsKey(package.ChannelID) && this.RequiresSerialDecoder != null)
            {
                this.RequiresSerialDecoder(this, new SerialDecoderArgs(package.ChannelID, package.Name, package.DeviceType));
            }
            if (!this._decoderStore.ContainsKey(package.ChannelID) && this._decoderDictionary.ContainsKey(package.ChannelID))
            {
                QuadeZoerialDeviceDecoder decoder = this._decoderDictionary[package.ChannelID];
                SamplingRateManager.SamplingRateChannel channel = null;
                // Without a sync signal the tracker gets no sampling channel, and Timestamp finds
                // none for this ID.
                if (decoder.SyncSignal != null)
                {
                    channel = this._samplingRateManager.AddChannel(package.ChannelID, decoder.SyncSignal, 300);
                    channel.SyncSignals = decoder.SyncUpdateSignals;
                }
                SerialChannelTracker tracker = new SerialChannelTracker(decoder, channel);
                this._decoderStore.Add(package.ChannelID, tracker);
            }
            return true;
        }

        /// <summary>
        /// Channel bounds are inclusive, so 2 to 4 updates channels 2, 3 and 4. Trackers receive
        /// recorder time after the offset is subtracted, while sampling channels receive the
        /// package's raw time.
        /// </summary>
        private bool Timestamp(DataPackage p)
        {
            TimestampPackage package = p as TimestampPackage;
            DateTime recorderTimestamp = package.TimeStamp - this._firmwareDevice2RecorderOffset;
            for (int i = package.ChannelFrom; i <= package.ChannelTo; i++)
            {
                if (this._decoderStore.ContainsKey(i))
                {
                    ChannelTrackerBase tracker = this._decoderStore[i];
                    tracker.UpdateTimestampInfo(recorderTimestamp, tracker.DeviceSamplingRate);
                }
                SamplingRateManager.SamplingRateChannel channel = this._samplingRateManager.GetChannel(i);
                if (channel != null)
                {
                    channel.Update(package.TimeStamp);
                }
            }
            this._lastBatteryEventTimestamp = recorderTimestamp;
            return true;
        }

        /// <summary>
        /// Returns the first session signal whose type compares equal, or null.
        /// </summary>
        private ISignal FindSignal(SignalType type)
        {
            return this.Signals.FirstOrDefault<ISignal>(o => o.Type == type);
        }

        /// <summary>
        /// Builds the template from the package with the device type and serial from the header,
        /// then stamps the current record ID into HASH.
        /// </summary>
        private ChannelTemplate ToChannelTemplate(ChannelInfoPackage channel)
        {
            ChannelTemplate template = channel.ToChannelTemplate(this.DeviceType, this.DeviceSerial);
            template.HASH = this.Recording.Info.RecID;
            return template;
        }

        /// <summary>
        /// Does nothing if device events cannot take markers. Text for bits 0x80, 0x100 and 0x200
        /// is appended in that order and trailing commas are trimmed before one monitor state
        /// marker is added.
        /// </summary>
        private void ChannelActiveChanged(DeviceStatePackage state)
        {
            IAddMarkers deviceEvents = this.Recording.Scorings.DeviceEvents as IAddMarkers;
            if (deviceEvents == null)
            {
                return;
            }
            StringBuilder builder = new StringBuilder();
            if ((state.State & 0x80) == 0x80)
            {
                builder.Append(StringTable.GetString(-1347864465));
            }
            if ((state.State & 0x100) == 0x100)
            {
                builder.Append(StringTable.GetString(-1347864485));
            }
            if ((state.State & 0x200) == 0x200)
            {
                builder.Append(StringTable.GetString(-1347864503));
            }
            DeviceEvent deviceEvent = new DeviceEvent(state.DeviceTime, DeviceEventType.Device_Monitor_State, builder.ToString().TrimEnd(new char[] { ',' }));
            deviceEvents.Add(deviceEvent.ToMarker());
        }
        #region

        /// <summary>
        /// Passed to RequiresSerialDecoder; name and device ID are fixed at construction, while
        /// ChannelID stays settable.
        /// </summary>
        public class SerialDecoderArgs : EventArgs
        {
            public SerialDecoderArgs(int channelID, string name, string deviceID)
            {
                this.ChannelID = channelID;
                this.Name = name;
                this.DeviceID = deviceID;
            }

            public int ChannelID { get; set; }

            public string DeviceID { get; private set; }

            public string Name { get; private set; }
        }

        #region Nested type: BioCalDetails

        private sealed partial class BioCalDetails
        {
            private string _subType;
            private string _message;
        }

        #endregion

        #region Nested type: BioCalPayload

        private sealed partial class BioCalPayload
        {
            /// <summary>
            /// Target of the feedback JSON; BinaryFeedback acts only when the version is 1 and then
            /// reads sub-type and message from the payload.
            /// </summary>
            private BioCalDetails _payload;
            private int _version;
        }

        #endregion

        #region Nested type: ChannelTrackerBase

        private abstract partial class ChannelTrackerBase
        {
            private DateTime _lastTimestampReceived = DateTime.MinValue;
            private DateTime _recorderTimestampReceived;
            private SamplingRateManager.SamplingRateChannel _samplingRateChannel;
            private long _secondsSinceStart;
            private long _timesecond;
            private double _timesecondFraction;

            /// <summary>
            /// Both timestamps start at MinValue; the sampling channel may be null for serial
            /// trackers without a sync signal.
            /// </summary>
            protected ChannelTrackerBase(SamplingRateManager.SamplingRateChannel channel)
            {
                this.LastTimestampReceived = DateTime.MinValue;
                this.TimestampReceived = DateTime.MinValue;
                this.SamplingRateChannel = channel;
            }

            /// <summary>
            /// Receives every data package routed to this channel by ProcessChannelData.
            /// </summary>
            public abstract void ProcessChannelData(ChannelDataPackage package);
            /// <summary>
            /// ChannelReferences uses this as the time of a rereference marker.
            /// </summary>
            public abstract DateTime RecorderTimestamp();
            /// <summary>
            /// Called for every tracker by NewFile.
            /// </summary>
            public abstract void ResetTimestampInfo();
            /// <summary>
            /// Called by Timestamp with recorder time and the tracker's own DeviceSamplingRate.
            /// </summary>
            public abstract void UpdateTimestampInfo(DateTime recorderTimestamp, long samplingRate);
        }

        #endregion

        #region Nested type: SerialChannelTracker

        private sealed partial class SerialChannelTracker : ChannelTrackerBase
        {
            private QuadeZoerialDeviceDecoder _decoderSerial;

            /// <summary>
            /// The connection handlers reach the serial decoder through DecoderSerial.
            /// </summary>
            public SerialChannelTracker(QuadeZoerialDeviceDecoder serial, SamplingRateManager.SamplingRateChannel channel) : base(channel)
            {
                this.DecoderSerial = serial;
            }
        }

        #endregion

        #region Nested type: SignalChannelTracker

        private sealed partial class SignalChannelTracker : ChannelTrackerBase
        {
            private ISignal _signal;
            private IWritableSignal _writableSignal;
            private bool _writtenFirstTimestamp;

            /// <summary>
            /// One object is stored both as writable and as ISignal, and the device sampling rate
            /// is taken from the signal.
            /// </summary>
            public SignalChannelTracker(IWritableSignal signal, SamplingRateManager.SamplingRateChannel channel) : base(channel)
            {
                this.WritableSignal = signal;
                this.Signal = (ISignal)signal;
                this.WrittenFirstTimestamp = true;
                base.DeviceSamplingRate = ((ISignal)signal).SamplingRate;
            }
        }

        #endregion

        /// <summary>
        /// Shared by all package events; Cancel, stored in _unregisterHandler, turns the handler's
        /// result into false.
        /// </summary>
        public class DataPackageEventArgs : EventArgs
        {
            private DataPackage _dataPackage;
            private bool _unregisterHandler;

            internal DataPackageEventArgs(DataPackage dataPackage)
            {
                this.DataPackage = dataPackage;
            }

            public DataPackage DataPackage
            {
                get
                {
                    return this._dataPackage;
                }
                private set
                {
                    this._dataPackage = value;
                }
            }

            public bool Cancel
            {
                get
                {
                    return this._unregisterHandler;
                }
                set
                {
                    this._unregisterHandler = value;
                }
            }
        }

        /// <summary>
        /// Returns true to continue the stream and false to reject the package; ProcessPackage
        /// passes this result back to its caller.
        /// </summary>
        private delegate bool PackageHandler(DataPackage package);
        #endregion
    }
}

/*
 * Turns serialized TxLink packets from a ResMed flow generator into recording channels,
 * sample-and-hold breath channels, event markers and settings markers. Parse deserializes each
 * packet and buffers it until one arrives with MoreData false, then MergePackets joins the
 * buffered parts and ProcessDataPackage sends settings, fast, slow, breath and event data to the
 * IRecordingWriter set by SetWriter. SetWriter must be called before any packet is processed,
 * because channel creation calls the writer without a null check. Slow data is written only after
 * UpdateSlowDataSamplingRate has fixed a rate from its first twenty usable packets. Start, Stop
 * and Parse share the status and stopping flag that gate the flow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.DataTypes;

using log4net;

namespace BraneRix.Devices.ResMedDevices
{
    public class ResMedTxLinkDevice : DeviceBase, IOnlineDevice
    {
        #region members

        /// <summary>
        /// Used both as TypeID and as the DeviceID of every channel template, so recorded channels
        /// carry the same identifier the plugin registers.
        /// </summary>
        private readonly string _deviceID = "TelmeTec.ResMedTxLink";
        private readonly TimeSpan _dataTimeOut = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Stays NaN until UpdateSlowDataSamplingRate settles on a standard rate. While it is NaN,
        /// slow data is dropped. Once set, it never changes for the life of this instance.
        /// </summary>
        private double _slowDataSamplingRate = double.NaN;
        /// <summary>
        /// Holds the latest per-packet slow-rate estimates. A decision on the rate is only
        /// attempted once it reports full, which takes twenty packets.
        /// </summary>
        private readonly BraneRix.SignalProcessing.DataTypes.CircularBuffer<double> _slowDataSamplingRates = new BraneRix.SignalProcessing.DataTypes.CircularBuffer<double>(_maxSlowDataSamplingRates);
        private PropertyBag _lastSettings;
        private bool _displayLeakInLitersPerMinute;
        private OnlineStatus _status = OnlineStatus.Idle;
        /// <summary>
        /// Volatile because Stop can set it while packets are still being parsed. Parse checks it
        /// first and drops packets while it is true.
        /// </summary>
        private volatile bool _isStopping;

        /// <summary>
        /// Parts of one logical transfer collect here until a packet with MoreData false closes the
        /// group. The list is cleared only after the merged package has been processed.
        /// </summary>
        private List<TxLinkDataPackage> _packetBuffer = new List<TxLinkDataPackage>();
        private IRecordingWriter _recordingWriter;

        private const double _maxAllowableSamplingRateDiff = 0.4; // Max allowable difference between calculated and allowed slow data sampling rates
        private const int _maxSlowDataSamplingRates = 20; // Number of recent slow data sampling rate samples to calculate mean

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ResMedTxLinkDevice));

        #endregion

        #region construction

        /// <summary>
        /// The status change is logged, but no handler can be attached yet, so StatusChanged
        /// reaches no one here.
        /// </summary>
        public ResMedTxLinkDevice()
        {
            SetStatus(OnlineStatus.Searching, string.Empty);
        }

        #endregion

        #region IDevice Overloads

        /// <inheritdoc cref="IDevice.Category" />
        public override DeviceCategory Category => DeviceCategory.Flowgenerator;

        /// <inheritdoc cref="IDevice.Name" />
        public override string Name => Strings.ResMedTxLinkName;

        /// <inheritdoc cref="IDevice.TypeID" />
        public override string TypeID => _deviceID;
        /// <inheritdoc cref="IDevice.Serial" />
        public override string Serial => SerialNumber;

        /// <inheritdoc cref="IDevice.Version" />
        public override Version Version => new Version(1, 0, 0);

        #endregion

        #region IOnlineDevice

        /// <summary>
        /// A packet that fails to deserialize, or deserializes to another type, is logged and
        /// skipped without touching the buffer. A SerializationException from the type binder is
        /// not caught here and passes to the caller.
        /// </summary>
        public void Parse(SerializedPackage packet)
        {
            if (_isStopping) return;

            var package = DeserializeObject(packet.Data) as TxLinkDataPackage;
            if (package == null)
            {
                Logger.Info("Failed to deserialize TxLink packet.");
                return;
            }

            // Considering receiving fast data as proxy for successful device initialization
            if (package?.FastData != null && package.FastData.Count > 0 && Status != OnlineStatus.Recording)
            {
                SetStatus(OnlineStatus.Recording, null);
            }

            _packetBuffer.Add(package);
            if (!package.MoreData)
            {
                var mergedPackage = MergePackets(_packetBuffer);
                ProcessDataPackage(mergedPackage);
                _packetBuffer.Clear();
            }
        }

        public void Parse(JsonSerializedPackage package) { }

        public void SetWriter(IRecordingWriter writer)
        {
            _recordingWriter = writer;
        }

        public void Initialize() { }

        /// <summary>
        /// When the status is already Recording, this only clears the stopping flag. Channel info
        /// is not reset and settings are not reloaded.
        /// </summary>
        public void Start()
        {
            _isStopping = false;
            if (Status == OnlineStatus.Recording) return;

            // Resets the channel info before a new stream starts, so channels are looked up fresh
            // for it.
            ResMedTxLinkChannelInfo.ClearChannels();
            SetStatus(OnlineStatus.Initializing, Strings.Starting_TxLink_stream);

            // Reloads the leak display option from Properties, which decides leak channel
            // selection and the ×60 scaling in ProcessData.
            OnLoadSettings(Properties);
        }

        /// <summary>
        /// Status drops to Searching, so a later Start goes through full initialisation again. Any
        /// partial packets already buffered stay in the list.
        /// </summary>
        public void Stop()
        {
            _isStopping = true;
            SetStatus(OnlineStatus.Searching, Strings.Stopping_TxLink);
        }

        public void ReStart() { }

        /// <inheritdoc cref="IOnlineDevice.Status" />
        public OnlineStatus Status
        {
            get => _status;
            // Setting the status through the property always passes an empty message.
            set => SetStatus(value,"");
        }

        public string StatusMessage { get; set; }

        public bool RequiresInitialization => false;
        public bool IsInitialized =>  true;
        public void StartPreview() { }
        public void StopPreview() { }

        /// <summary>
        /// Ten seconds, returned as a fixed value.
        /// </summary>
        public TimeSpan? DataTimeout => _dataTimeOut;

        #endregion

        #region ResMedTxLink Device
        public double SlowSampleRate => _slowDataSamplingRate;
        public string DataPath { get; set; }
        #endregion

        #region protected IDeviceSupport overloads

        protected override void OnLoadSettings(PropertyBag properties)
        {
            base.OnLoadSettings(properties);
            _displayLeakInLitersPerMinute = properties.GetBool("TxLink.LeakOption",false);
        }

        protected override void OnSaveSettings(PropertyBag properties)
        {
            base.OnSaveSettings(properties);
            properties["TxLink.LeakOption"] = _displayLeakInLitersPerMinute;
        }

        #endregion

        #region private

        /// <summary>
        /// For a single packet, that packet is returned unchanged. Otherwise the parts are sorted
        /// by StartTime and the result is built from them. Timing, breath, settings and
        /// current-time fields come from the earliest part, LocalTime comes from the latest part,
        /// and DataOverflowed is set if any part overflowed. Arrays for each key are joined in
        /// start order. For example, parts starting at 12:00:10 and 12:00:00 whose "Flow" arrays
        /// hold 3 and 2 samples give one 5-sample array: the 12:00:00 samples first, then the
        /// 12:00:10 ones.
        /// </summary>
        private TxLinkDataPackage MergePackets(List<TxLinkDataPackage> packetBuffer)
        {
            packetBuffer = packetBuffer.OrderBy(a => a.StartTime).ToList();

            var merged = new TxLinkDataPackage { LocalTime = packetBuffer.Last().LocalTime };
            if (packetBuffer.Count == 1)
            {
                merged = packetBuffer.First();
                return merged;
            }

            merged.MoreData = false;
            merged.BreathData = new Dictionary<string, TxLinkBreathSample[]>();
            merged.FastData = new Dictionary<string, double[]>();
            merged.SlowData = new Dictionary<string, double[]>();

            var firstPackage = packetBuffer.First();
            merged.StartTime = firstPackage.StartTime;
            merged.BreathIncrement = firstPackage.BreathIncrement;
            merged.BreathStartTime = firstPackage.BreathStartTime;
            merged.CurrentTime = firstPackage.CurrentTime;
            merged.CurrentTimeSpecified = firstPackage.CurrentTimeSpecified;
            merged.Settings = firstPackage.Settings;
            merged.DataOverflowed = packetBuffer.Any(a => a.DataOverflowed);
            // Always true for a merged result, so UpdateSlowDataSamplingRate will use it as long
            // as CurrentTimeSpecified was true on the earliest part.
            merged.StartTimeSpecified = true;

            var events = new List<TxLinkEvent>();
            foreach (var package in packetBuffer)
            {
                MergeData(package.BreathData, merged.BreathData);
                MergeData(package.FastData, merged.FastData);
                MergeData(package.SlowData, merged.SlowData);
                if (package.Events != null)
                    events.AddRange(package.Events);
            }
            merged.SetEvents(events);

            return merged;
        }

        /// <summary>
        /// A key seen for the first time takes the source array as it is. A repeated key is
        /// replaced by a new array with the source values appended. Null or empty sources leave the
        /// destination unchanged.
        /// </summary>
        private void MergeData<T, K>(Dictionary<T, K[]> source, Dictionary<T, K[]> destination)
        {
            if (source != null && source.Count > 0)
            {
                source.Keys.ToList().ForEach(
                    (a) =>
                    {
                        if (!destination.ContainsKey(a))
                        {
                            destination.Add(a, source[a]);
                        }
                        else
                        {
                            destination[a] = destination[a].Concat(source[a]).ToArray();
                        }
                    });
            }
        }

        /// <summary>
        /// Markers are dropped without error when no writer has been set.
        /// </summary>
        private void AddMarker(Marker marker)
        {
            _recordingWriter?.WriteEvent(marker);
        }

        /// <summary>
        /// Returns -1 for names with no channel info, and callers pass that id on. Otherwise the
        /// writer returns the channel id. Values are stored as Int16, with the scale mapping 32767
        /// to the channel's PhysicalMaximum; a maximum of 30 gives a scale of about 0.000916 per
        /// count.
        /// </summary>
        private int CreateChannel(string name, double samplingRate, SampleAndHoldInfo sampleAndHold = null)
        {
            var TxLinkChannelInfo = ResMedTxLinkChannelInfo.GetChannelInfo(name, _displayLeakInLitersPerMinute);
            if (TxLinkChannelInfo == null)
                return -1;

            var channelTemplate = new ChannelTemplate
            {
                DeviceID = _deviceID,
                Format = DataFormat.Int16,
                DeviceSerial = Serial,
                Scale = TxLinkChannelInfo.PhysicalMaximum / 32767.0,
                Offset = 0.0,
                Type = TxLinkChannelInfo.Type,
                Label = TxLinkChannelInfo.Label,
                Unit = TxLinkChannelInfo.Unit,
                Source = "TxLink;" + Serial,
                SamplingRate = samplingRate
            };

            if (sampleAndHold != null)
            {
                return _recordingWriter.WriteChannelInfo(channelTemplate, true, sampleAndHold);
            }
            else
            {
                return _recordingWriter.WriteChannelInfo(channelTemplate, true, null);
            }
        }

        /// <summary>
        /// The binder checks each type named in the stream before it is bound.
        /// </summary>
        private static object DeserializeObject(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return new BinaryFormatter { Binder = new TxLinkSerializationBinder() }.Deserialize(stream);
            }
        }

        private sealed class TxLinkSerializationBinder : SerializationBinder
        {
            /// <summary>
            /// Throws SerializationException when the type cannot be resolved or fails IsAllowed,
            /// which ends the deserialization.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType($"{typeName}, {assemblyName}");
                if (type == null || !IsAllowed(type))
                    throw new SerializationException($"Type {typeName} is not allowed.");
                return type;
            }

            /// <summary>
            /// Arrays are checked by element type, and generic types by every type argument. A type
            /// passes if it is a primitive, an enum, string, object, a value type in System, any
            /// type in System.Collections.Generic, or a type in a namespace starting with
            /// "Lorvitor.".
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray) return IsAllowed(type.GetElementType());
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed)) return false;
                var ns = type.Namespace ?? string.Empty;
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object)
                       || (ns == "System" && type.IsValueType)
                       || ns == "System.Collections.Generic"
                       || ns.StartsWith("Lorvitor.");
            }
        }

        /// <summary>
        /// Reads the named properties by reflection on the runtime type of settings.Settings. Names
        /// the type lacks, and properties whose value is null, are left out of the bag.
        /// </summary>
        private PropertyBag GetProperties(TxLinkSettings settings, string[] properties)
        {
            var bag = new PropertyBag();
            foreach (var p in properties)
            {
                var prop = settings.Settings.GetType().GetProperty(p);
                if (prop != null)
                {
                    var value = prop.GetValue(settings.Settings, null);
                    if (value != null)
                    {
                        bag[p] = value;
                    }
                }
            }

            return bag;
        }

        /// <summary>
        /// Channels without channel info, and empty sample arrays, are skipped. Each breath value
        /// is written as sample-and-hold data at an even spacing that ends at localTime.
        /// </summary>
        private void ProcessBreathData(Dictionary<string, TxLinkBreathSample[]> dataPackage, DateTime localTime, double samplingRate)
        {
            foreach (KeyValuePair<string, TxLinkBreathSample[]> breathSamples in dataPackage)
            {
                // ignore unwanted channel 
                if (ResMedTxLinkChannelInfo.GetChannelInfo(breathSamples.Key, _displayLeakInLitersPerMinute)==null 
                    || breathSamples.Value.Length==0)
                {
                    continue;
                }

                // The block is placed so it ends at the package's local time. For example, 10
                // samples at 5 Hz start 2 seconds before localTime.
                var localStart = localTime.AddSeconds(-1/samplingRate * breathSamples.Value.Length);

                var sampleAndHold = new SampleAndHoldInfo
                                        {
                                            NewSessionInterval = TimeSpan.FromSeconds(30.0),
                                            NewSessionAppendInterval = TimeSpan.FromSeconds(3.0),
                                        };

                var id = CreateChannel(breathSamples.Key, samplingRate, sampleAndHold );

                // The sample-and-hold settings given on creation (30 s and 3 s intervals) are
                // handed to the writer, which decides when a new session is due.
                if (_recordingWriter.NeedsNewSession(id))
                {
                    _recordingWriter.CreateNewSession(id, localStart, false);
                }

                for (int i = 0; i < breathSamples.Value.Length; i++)
                {
                    _recordingWriter.WriteSampleAndHoldData(id, breathSamples.Value[i].Value, localStart.AddSeconds(i / samplingRate));
                }
            }
        }

        /// <summary>
        /// Each known channel's block is back-dated from locTime by its length over the sampling
        /// rate, written, and then timestamped at locTime.
        /// </summary>
        private void ProcessData(Dictionary<string, double[]> dataPackage, DateTime locTime, double samplingRate)
        {
            foreach (KeyValuePair<string, double[]> p in dataPackage)
            {
                var tlci = ResMedTxLinkChannelInfo.GetChannelInfo(p.Key, _displayLeakInLitersPerMinute);
                if (tlci == null)
                    continue;

                var channelId = CreateChannel(p.Key, samplingRate);

                // A rate the writer already holds for the channel takes priority over the rate
                // passed in.
                var channelSampleRate = _recordingWriter.GetChannelCurrentSamplingRate(channelId);
                if (channelSampleRate > 0.0)
                {
                    samplingRate = channelSampleRate;
                }
                var localStart = locTime.AddSeconds(-1/samplingRate * p.Value.Length);

                // Works on a copy, so the package arrays stay unscaled.
                var scaledValues = p.Value.ToArray();
                // Leak values shown per minute and patient flow are multiplied by 60, so 0.5
                // becomes 30.
                if (tlci.DisplayLeakInLitersPerMinute || tlci.Type.Equals(SignalTypes.FG_PatientFlow))
                {
                    for (int i = 0; i < scaledValues.Length; i++)
                        scaledValues[i] = scaledValues[i] * 60.0;
                }

                WriteData(channelId, scaledValues, localStart, samplingRate);

                _recordingWriter.AddTimestamp(locTime, channelId);
            }
        }

        private void WriteData(int channelId, double[] values, DateTime timestamp, double samplingRate)
        {
            //TxLink doesn't send heartbeat packets, so more generous time out value is required
            var maxAllowedTimeDiff = samplingRate > 20 ? 5 : 5;

            // A new session opens when the block's start time does not continue the channel within
            // 5 seconds.
            if (_recordingWriter.NeedsNewSession(channelId, timestamp, TimeSpan.FromSeconds(maxAllowedTimeDiff), false))
            {
                _recordingWriter.CreateNewSession(channelId, timestamp, false);
            }

            _recordingWriter.WriteChannelData(channelId, values);
        }

        /// <summary>
        /// The set-pressure correction runs before slow data is written. Settings markers are
        /// handled before sample data, and events last. Slow data passes through the rate estimator
        /// on every packet, but is written only once a rate exists.
        /// </summary>
        private void ProcessDataPackage(TxLinkDataPackage package)
        {
            CorrectTxLinkSetPressure(package);
            if (package.Settings != null)    ProcessSettings(package);
            if (package.FastData != null && package.FastData.Count > 0)     ProcessData(package.FastData, package.LocalTime, TxLinkParameters.FastDataSamplingRate);
            if (package.SlowData != null && package.SlowData.Count > 0)
            {
                UpdateSlowDataSamplingRate(package);
                if (!double.IsNaN(_slowDataSamplingRate))
                {
                    ProcessData(package.SlowData, package.LocalTime, _slowDataSamplingRate);
                }
            }

            if (package.BreathData != null && package.BreathData.Count > 0)
            {
                ProcessBreathData(package.BreathData, package.LocalTime, TxLinkParameters.BreathdataSamplingRate);
            }
            if (package.Events != null && package.Events.Length > 0) ProcessEvents(package);
        }

        private void ProcessEvents(TxLinkDataPackage package)
        {
            // This offset maps device timestamps onto local time. For example, with CurrentTime
            // 10:00:05 and LocalTime 10:00:00 the offset is 5 s, so an event stamped 10:00:20 with
            // a 10 s duration becomes a marker from 10:00:05 to 10:00:15.
            var localTimeOffset = package.CurrentTime - package.LocalTime;
            foreach (var txEvent in package.Events)
            {
                //convert to lower case so as to normalize strings tx provided if format is not always consistent
                var eventType = MarkerType.Parse(txEvent.Name);
                switch (txEvent.Name.ToLower())
                {
                    case "apneaclosed":
                        eventType = FullTypes.Flowgenerator.ApneaClosed;
                        break;

                    case "apneaopen":
                        eventType = FullTypes.Flowgenerator.ApneaOpen;
                        break;

                    case "apneaunknown":
                        eventType = FullTypes.Flowgenerator.ApneaUnknown;
                        break;

                    case "hypopnea":
                        eventType = FullTypes.Flowgenerator.Hypopnea;
                        break;

                    case "arousal":
                        eventType = FullTypes.Flowgenerator.Arousal;
                        break;

                    case "none":
                        eventType = FullTypes.Flowgenerator.None;
                        break;
                }

                MarkerProperties markerProperties = new MarkerProperties();
                // The original event name is kept as a marker property, whichever marker type was
                // chosen.
                markerProperties.Add("tx_link_event_name", "TX Event Name", txEvent.Name);
                var localEventTime = txEvent.TimeStamp - localTimeOffset;
                var marker = new Marker(new Period(localEventTime - txEvent.Duration, localEventTime), eventType, SignalTypes.FG_PatientFlow, markerProperties);
                AddMarker(marker);
            }
        }

        /// <summary>
        /// Therapy modes not listed leave the bag null, and no marker is written for them. For
        /// listed modes, a 2-second settings marker is written only when the bag differs from the
        /// last one recorded. That last bag is kept for the life of the device, including across
        /// Start calls.
        /// </summary>
        private void ProcessSettings(TxLinkDataPackage package)
        {
            PropertyBag propertyBag = null;
            switch (package.Settings.TherapyMode)
            {
                case TherapyMode.AutoCPAP:
                    propertyBag = GetProperties(package.Settings, new string[] { "TxMode",   "Mask", "MaxAPAP", "MinAPAP", "EPRLevel", "EPRInhale",  "EPREnable", "AutoSoft" });
                    break;

                case TherapyMode.CPAP:
                    propertyBag = GetProperties(package.Settings, new string[] { "TxMode",  "Mask", "Pressure", "EPRLevel", "EPRInhale",  "EPREnable" });
                    break;

                case TherapyMode.SnoreseekCPAP:
                    propertyBag = GetProperties(package.Settings, new string[] { "TxMode",   "Mask", "MaxAPAP", "MinAPAP", "EPRLevel", "EPRInhale",  "EPREnable" });
                    break;

                case TherapyMode.INTELLIGENT_BILEVEL:
                case TherapyMode.INTELLIGENT_BILEVEL_TEST:
                case TherapyMode.ConstantIPAPBiLevel:
                case TherapyMode.BiLevelST:
                case TherapyMode.BiLevelST_T:
                    propertyBag = GetProperties(package.Settings, new string[] { "TxMode",   "Mask", "PEEP", "PS", "IPAP", "EPAP",  "SModeEBW", 
                                                                                 "RiseTime", "FallTime", "SModeBackupRate", "TiMax", "TiMin",
                                                                                 "Ti", "RR", "Trigger",  "Cycle" });
                    break;

                case TherapyMode.AVAPS:
                    propertyBag = GetProperties(package.Settings, new string[] { "TxMode",   "Mask", "TiMax", "TiMin",  "Trigger",  "Cycle", "Exhale",
                                                                                 "MaxIPAP", "MinEPAP",  "PS" });
                    break;

                case TherapyMode.EASY_BREATHE:
                    propertyBag = GetProperties(package.Settings, new string[] { "TxMode",   "Mask", "EEP", "MaxPS", "MinPS" });
                    break;

                case TherapyMode.ASVAuto:
                    propertyBag = GetProperties(package.Settings, new string[] { "TxMode",   "Mask", "ASVAuto_MaxEPAP", "ASVAuto_MinEPAP",
                                                                                 "ASVAuto_MaxPS",  "ASVAuto_MinPS" });
                    break;

                case TherapyMode.ASV:
                    propertyBag = GetProperties(package.Settings, new string[] { "TxMode",   "Mask", "TgtAlveolarVentilation", 
                                                                                 "EPAP", "IVAPS_EPAP", "PSMax",  "PSMin", "PatientHeight", 
                                                                                 "TgtRespiratoryRate",  "Trigger", "Cycle", "RiseTime",
                                                                                 "FallTime", "MaxTiOnTtot", "TiMin",  "TiMax" });
                    break;

            }

            if (propertyBag != null)
            {
                if (_lastSettings == null || !_lastSettings.Equals(propertyBag))
                {
                    var localTime = package.LocalTime;
                    var marker = new Marker(new Period(localTime, localTime.AddSeconds(2)), FullTypes.Device.Settings, SignalTypes.FG_MaskPressure,
                        propertyBag.ToMarkerProperties());
                    AddMarker(marker);
                    _lastSettings = propertyBag;
                }
            }
        }

        /// <summary>
        /// When both keys are present, the CPAPSetPressure channel is given the
        /// TgtInspirationPressure array, so both channels hold the same samples.
        /// </summary>
        private void CorrectTxLinkSetPressure(TxLinkDataPackage package)
        {
            if (package?.SlowData == null)
                return;

            if (package.SlowData.ContainsKey("CPAPSetPressure") && package.SlowData.ContainsKey("TgtInspirationPressure"))
            {
                package.SlowData["CPAPSetPressure"] = package.SlowData["TgtInspirationPressure"];
            }
        }

        /// <summary>
        /// Each usable packet adds samples over elapsed seconds for its first slow channel. Once
        /// twenty estimates are held, the mean without outliers is snapped to the nearest of 1, 2,
        /// 5 or 12.5 Hz, but only within 0.4 Hz. For example, a mean of 4.8 gives 5 Hz, logged as
        /// 4%. A mean of 3.5 is 1.5 from both 2 and 5; 2 is picked first and then rejected, and the
        /// check repeats on later packets.
        /// </summary>
        private void UpdateSlowDataSamplingRate(TxLinkDataPackage package)
        {
            //Once the slow sampling rate is set, no further changes are allowed 
            if (!double.IsNaN(_slowDataSamplingRate)) return;

            if (!package.StartTimeSpecified || !package.CurrentTimeSpecified)
            {
                Logger.Info("TxLink package does not contain start and current time. Ignoring for rate estimation.");
                return;
            }

            var telapsed = package.CurrentTime - package.StartTime;
            if (package.SlowData.Count > 0)
            {
                _slowDataSamplingRates.Add(package.SlowData.First().Value.Length / telapsed.TotalSeconds);
            }

            //Validate sampling rate and update device sampling rate info if converged
            if (_slowDataSamplingRates.IsFull)
            {
                double mean = Maths.MeanExcludingOutliers(_slowDataSamplingRates.ToLinearArray());
                double[] standardFrequencies = { 1.0, 2.0, 5.0, 12.5 };

                double estimatedSamplingRate = Double.NaN;
                double bestFit = Double.MaxValue;
                foreach (var v in standardFrequencies)
                {
                    var df = Math.Abs(mean - v);
                    if (df < bestFit)
                    {
                        bestFit = df;
                        estimatedSamplingRate = v;
                    }
                }

                if (bestFit > _maxAllowableSamplingRateDiff)
                {
                    Logger.Warn($"The calculated TxLink slow sampling rate {mean}Hz is too far from expected values. Ignoring.");
                    return;
                }

                // Acceptable error in sampling rate estimation
                _slowDataSamplingRate = estimatedSamplingRate;
                Logger.Info($"Setting TxLink slow data sampling rate to {estimatedSamplingRate}Hz: df0 = {bestFit * 100 / estimatedSamplingRate }%");
            }
        }


        /// <summary>
        /// Public, so callers outside this class can change the status too. Each call logs the
        /// change and raises StatusChanged with -1 as the last argument, even when the status is
        /// unchanged.
        /// </summary>
        public void SetStatus(OnlineStatus status, string message)
        {
            var oldStatus = _status;
            _status = status;
            StatusMessage = message;
            Logger.InfoFormat("TxLink status changed from {0} to {1}, message : {2}", oldStatus, _status, message);
            StatusChanged?.Invoke(this,
                new OnlineStatusChangeEventArgs(this, message, oldStatus, _status, -1));
        }

        #endregion
    }
}

using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.DeviceSupport;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using static System.String;
using static BraneRix.Devices.SentecDevices.SentecUtilities;

namespace BraneRix.Devices.SentecDevices
{
    /// <summary>
    /// Online device for a transcutaneous CO2 monitor; the template is fixed at construction and
    /// the data processor only exists after SetWriter, so Parse before SetWriter fails and the
    /// exception is only logged.
    /// </summary>
    public class SentecOnlineDevice : DeviceBase, IOnlineDevice, IOnlineMessagingDevice
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(SentecOnlineDevice));

        private OnlineStatus _onlineDeviceStatus = OnlineStatus.Stopped;
        private readonly string _nameOfOnlineDevice;
        private readonly SentecOnlineDeviceState _deviceState = new SentecOnlineDeviceState();

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;
        public event EventHandler<WriteToDeviceArs> SendToDevice;

        public SentecOnlineDevice(string name = null)
        {
            _nameOfOnlineDevice = name ?? Strings.SentecSDMOnlineName;
            // Raises StatusChanged from the constructor, so only handlers attached by an earlier
            // construction step can see this change.
            SetStatus(OnlineStatus.Initializing, Empty);

            // Serial is always null here, so the template is looked up by type alone.
            base.RecordingTemplate = GetRecordingTemplate(TypeID, Serial);
        }

        public override RecordingTemplate RecordingTemplate
        {
            get => base.RecordingTemplate;
            set
            {
                // SentecOnlineDevice does not support changing its template, its fixed per spec
            }
        }

        public override string Name => _nameOfOnlineDevice;
        public override string TypeID => "SDM";
        public override string Serial => null;
        public override DeviceCategory Category => DeviceCategory.CO2;
        public override Version Version => new Version(1, 0, 0);

        public void Initialize()
        {
        }

        /// <summary>
        /// Start and ReStart only reset the protocol state; the stream itself is requested in
        /// SetWriter.
        /// </summary>
        public void Start()
        {
            _deviceState.ResetState();
        }

        public void Stop()
        {
            // A reset state has ProtocolVersion -1, which counts as legacy, so EndTransmission is
            // also sent when no version was ever reported.
            if (_deviceState.IsLegacyProtocol())
            {
                SendCommandToSentec(SentecCommands.EndTransmission);
            }

            // Null-conditional because Stop can run before SetWriter has created the processor.
            _dataProcessor?.FlushEvents();

            // Stop reports Initializing, not Stopped; callers comparing against Stopped will not
            // see it.
            SetStatus(OnlineStatus.Initializing, Strings.SentecOnline_StoppingSentecDevice);
        }

        public void ReStart()
        {
            _deviceState.ResetState();
        }

        public OnlineStatus Status
        {
            get => _onlineDeviceStatus;
            set => SetStatus(value, Empty);
        }

        private string _statusMessage;

        public string StatusMessage
        {
            get => _statusMessage;
            set => _statusMessage = value;
        }

        public void Parse(JsonSerializedPackage package)
        {
        }

        /// <summary>
        /// Always raises StatusChanged, even when the status is unchanged, with -1 as the final
        /// event argument.
        /// </summary>
        public void SetStatus(OnlineStatus status, string message)
        {
            OnlineStatus oldStatus = _onlineDeviceStatus;
            _onlineDeviceStatus = status;
            StatusMessage = message;
            StatusChanged?.Invoke(this, new OnlineStatusChangeEventArgs(this, message, oldStatus, _onlineDeviceStatus, -1));
        }

        public bool RequiresInitialization => false;
        public bool IsInitialized => true;

        private SentecOnlineDeviceDataProcessor _dataProcessor;

        public void Parse(SerializedPackage package)
        {
            try
            {
                // Empty packages and packages without a timestamp are dropped before the status is
                // touched, so they never mark streaming as started.
                if (package.Data.Length == 0 || package.TimeStamp == null)
                {
                    return;
                }

                // The first usable packet moves the device to Started whatever SetWriter
                // concluded, including after an Error.
                if (Status != OnlineStatus.Started)
                {
                    SetStatus(OnlineStatus.Started, Strings.SentecOnline_SentecStreamingStarted);
                }

                // The payload is decoded as ASCII; bytes above 127 become replacement characters.
                string dataString = Encoding.ASCII.GetString(package.Data);

                _dataProcessor.ProcessData(dataString, package.TimeStamp.Value, _deviceState);
            }
            catch (Exception ex)
            {
                Logger.Error("Error on sentec parsing", ex);
            }
        }

        public void SetWriter(IRecordingWriter writer)
        {
            Logger.Debug("SetWriter");

            // Shared by all signal models: 30 s and 5 s intervals for opening and appending
            // sessions.
            var sampleAndHoldInfo = new SampleAndHoldInfo
            {
                NewSessionInterval = TimeSpan.FromSeconds(30),
                NewSessionAppendInterval = TimeSpan.FromSeconds(5)
            };

            var recordingTemplateForO2Device = GetRecordingTemplate(TypeID);
            var nameToIdMappings = GetNamesToChannelIdMappings();
            var namesToSentecSignalStateModels = new Dictionary<string, SentecSignalStateModel>();

            // Channels with any other signal type get no state model, so their readings are
            // dropped by the processor.
            recordingTemplateForO2Device.Channels
                .ToList()
                .ForEach(channelTemplate =>
                {
                    switch (channelTemplate.Type)
                    {
                        case SignalType t when t.Equals(SignalTypes.TcCO2):
                        {
                            var stateModel = new SentecSignalStateModel(writer.WriteChannelInfo(channelTemplate, true, sampleAndHoldInfo), channelTemplate.Type);
                            // Dictionary.Add throws if two channels share a name, which aborts
                            // SetWriter.
                            namesToSentecSignalStateModels.Add(channelTemplate.Label, stateModel);
                            break;
                        }
                        case SignalType t when t.Equals(SignalTypes.CO2):
                        {
                            var stateModel = new SentecSignalStateModel(writer.WriteChannelInfo(channelTemplate, true, sampleAndHoldInfo), channelTemplate.Type);
                            namesToSentecSignalStateModels.Add(channelTemplate.Label, stateModel);
                            break;
                        }
                        case SignalType t when t.Equals(SignalTypes.Flow_Phase_Inspiration):
                        {
                            var stateModel = new SentecSignalStateModel(writer.WriteChannelInfo(channelTemplate, true, sampleAndHoldInfo), channelTemplate.Type);
                            namesToSentecSignalStateModels.Add(channelTemplate.Label, stateModel);
                            break;
                        }
                        case SignalType t when t.Equals(SignalTypes.Saturation_CO2):
                        {
                            var stateModel = new SentecSignalStateModel(writer.WriteChannelInfo(channelTemplate, true, sampleAndHoldInfo), channelTemplate.Type);
                            namesToSentecSignalStateModels.Add(channelTemplate.Label, stateModel);
                            break;
                        }
                    }
                });

            _dataProcessor = new SentecOnlineDeviceDataProcessor(writer, namesToSentecSignalStateModels);

            // Locale is set before the status text is produced so localized strings match the
            // thread culture.
            AppUtilities.SetCurrentThreadLocale();
            SetStatus(OnlineStatus.Initializing, Strings.SentecOnline_StartingSentecDevice);
            // Blocks for up to about 2 s, polling every 100 ms, waiting for a protocol version to
            // arrive on another thread.
            SendCommandToSentec(_deviceState);

            Stopwatch protocolSync = Stopwatch.StartNew();

            while (!_deviceState.HasValidProtocolVersion())
            {
                if (protocolSync.Elapsed.TotalSeconds >= 2)
                {
                    break;
                }

                Thread.Sleep(100);
            }

            // Both a valid protocol version and OnlineIsOff must be set, otherwise the device is
            // reported as not online.
            if (!_deviceState.OnlineIsOff || !_deviceState.HasValidProtocolVersion())
            {
                SetStatus(OnlineStatus.Error, Strings.SentecOnline_DeviceIsNotOnline);
                return;
            }

            SetStatus(OnlineStatus.Started, Strings.SentecOnline_StartingRecording);
        }


        /// <summary>
        /// The state argument is not used; this always sends BeginTransmission.
        /// </summary>
        private void SendCommandToSentec(SentecOnlineDeviceState states)
        {
            SendCommandToSentec(SentecCommands.BeginTransmission);
        }

        private void SendCommandToSentec(string command)
        {
            Logger.Debug("SendCommandToSentec");
            byte[] bytes = ASCIIEncoding.ASCII.GetBytes(command);

            // Without a subscriber the command is silently dropped.
            if (SendToDevice == null)
            {
                return;
            }

            var ars = new WriteToDeviceArs
            {
                Data = bytes,
                DeviceInstanceId = ID
            };

            SendToDevice(this, ars);
        }
    }
}

/*
 * Receives JSON packages from a network flow generator adapter and turns them into recording
 * channels, signal data, device information and settings markers through an IRecordingWriter.
 * SetWriter must supply that writer before packages arrive. Parse dispatches each package by
 * DataFormat. ChannelInfo packages record each signal's unit and range, converting
 * litre-per-second channels to litres per minute. SignalData packages pass a steady-state gate;
 * each signal then goes through its own padding processor and is written to a channel created when
 * its first data arrives. Per-signal dictionaries hold channel info, channel ids, padding
 * processors and last-package info across packages, and neither Start nor Stop clears them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using QuadeZo.ResMedTxLink2Communication;
using QuadeZo.ResMedTxLink2Communication.DeviceResponses;
using SystemUtilitiesFW;
using static QuadeZo.ResMedTxLink2Communication.TxLink2SignalDataResponse;

namespace BraneRix.Devices.ResMedDevices
{
    public class ResMedTxLink2Device : BraneRix.DataEngine.DeviceSupport.DeviceBase, IOnlineDevice, ICertificateDevice
    {
        /// <summary>
        /// Sampling rate for TxLink2 signals in Hertz.
        /// </summary>
        private const double SamplingRate = 25d;
        /// <summary>
        /// Delay in milliseconds after which we consider the received signal non continous 
        /// and insert padding.
        /// </summary>
        private const double MaximumDelayBetweenValidSamplesInMilliseconds = 800d;

        /// <summary>
        /// Factor for converting L/s to L/min, applied to channel ranges and to every sample; for
        /// example, a maximum of 2.0 L/s becomes 120 L/min.
        /// </summary>
        private const double SecondsPerMinute = 60d;

        private OnlineStatus _status;
        private IRecordingWriter _recordingWriter;
        /// <summary>
        /// The last settings written as a marker. A new marker is written only when a received
        /// profile set is not Equal to this one.
        /// </summary>
        private TxLink2GetSettingsProfileResponse.SettingProfiles _lastSettingProfiles;
        /// <summary>
        /// Comes from the TxLink.LeakOption property. When it is false, Leak and RawLeak stay in
        /// litres per second, while other L/s channels are still converted.
        /// </summary>
        private bool _displayLeakInLitersPerMinutes;
        
        /// <summary>
        /// Unit strings as the adapter reports them; they are compared case-insensitively.
        /// </summary>
        private static class TxLink2Units
        {
            public static string LitresPerSecond = "litrespersecond";
            public static string LitresPerMinute = "litresperminute";
            public static string Litres = "litres";
            public static string BreathsPerMinute = "breathsperminute";
        }

        /// <summary>
        /// Unit strings written into channel templates. _txLink2UnitToSignalUnit maps each adapter
        /// unit to the entry with the same member name here.
        /// </summary>
        private static class DalbevikUnits
        {
            public static string LitresPerSecond = "L/s";
            public static string LitresPerMinute = "L/min";
            public static string Litres = "L";
            public static string BreathsPerMinute = "rpm";
        }

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

        public ResMedTxLink2Device()
        {
            _paddingProcessors = new Dictionary<string, TxLink2PaddingProcessor>();
            _lastPackages = new Dictionary<string, TxLink2SignalDataPackageInfo>();
            _steadyStateEstimator = new TxLink2SteadyStateEstimator();
        }

        public override string Name => "ResMed TxLink 2";

        public override Version Version => new Version(1, 0, 0);

        public override DeviceCategory Category => DeviceCategory.Flowgenerator;

        public override string TypeID => "TelmeTec.ResMedTxLink2";

        public string StatusMessage { get; set; }

        public bool RequiresInitialization => false;

        public bool IsInitialized => true;

        public OnlineStatus Status
        {
            get { return _status;  }
            // Assigning goes through SetStatus with an empty message, so every assignment raises
            // StatusChanged.
            set { SetStatus(value, string.Empty); }
        }

        TimeSpan? IOnlineDevice.DataTimeout
        {
            get { return DataTimeout; }
        }

        public void SetWriter(IRecordingWriter writer)
        {
            _recordingWriter = writer;
        }

        public void Initialize()
        {
        }

        public override void LoadProperties(PropertyBag properties)
        {
            base.LoadProperties(properties);
            // Read after base.LoadProperties and defaults to true when the key is absent. The
            // device listener puts true under this key for discovered devices.
            _displayLeakInLitersPerMinutes = Properties.GetBool("TxLink.LeakOption", true);
        }

        public void Start()
        {
            SetStatus(OnlineStatus.Initializing, Strings.Starting_TxLink_stream);
            // After a start, the estimator must accept packages again before any signal data is
            // written.
            _steadyStateEstimator.Reset();
        }

        public void Stop()
        {
            SetStatus(OnlineStatus.Stopped, Strings.Stopping_TxLink);
        }

        public void ReStart()
        {
        }

        public void Parse(SerializedPackage package)
        {
        }

        public void Parse(JsonSerializedPackage package)
        {
            if (package?.Data == null)
            {
                return;
            }

            // Package bytes are decoded as UTF-8 JSON. DataFormat values the switch does not
            // recognise fall through and are ignored.
            string receivedJson = Encoding.UTF8.GetString(package.Data);

            switch (package.DataFormat)
            {
                case "DeviceInfo":
                {
                    var deviceInfoResponse =
                        Newtonsoft.Json.JsonConvert.DeserializeObject<TxLink2FlowGeneratorInfoResponse>(receivedJson);
                    // A missing result sets Error status only when the response carries an error;
                    // otherwise the package is dropped silently.
                    if (deviceInfoResponse?.Result == null)
                    {
                        if (deviceInfoResponse?.Error != null)
                        {
                            SetStatus(OnlineStatus.Error, deviceInfoResponse.Error.GetTranslatedErrorMessage());
                        }
                        return;
                    }
                    ProcessDeviceInfo(deviceInfoResponse.Result);
                    break;
                }
                case "ChannelInfo":
                {
                    HandleChannelInfoPackage(receivedJson);
                    break;
                }
                case "SignalData":
                {
                    HandleSignalDataPackage(receivedJson, package.PcTime);
                    break;
                }
                case "SettingsProfile":
                {
                    HandleSettingProfilesPackage(receivedJson, package.PcTime);
                    break;
                }
            }
        }

        private void HandleChannelInfoPackage(string dataResponseJson)
        {
            var channelInfoResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<TxLink2ChannelInfoResponse>(dataResponseJson);

            if (channelInfoResponse?.Result?.ChannelInfoCollection == null)
            {
                return;
            }

            ProcessChannelInfoCollection(channelInfoResponse.Result.ChannelInfoCollection);
        }

        private void HandleSignalDataPackage(string dataResponseJson, DateTime pcTime)
        {
            var dataResponse =
                Newtonsoft.Json.JsonConvert.DeserializeObject<TxLink2SignalDataResponse>(dataResponseJson);

            if (dataResponse?.Parameters == null)
            {
                return;
            }

            ProcessSignalDataPackage(dataResponse.Parameters, pcTime);
        }
        private void HandleSettingProfilesPackage(string dataResponseJson, DateTime pcTime)
        {
            var settingProfilesResponse =
                Newtonsoft.Json.JsonConvert.DeserializeObject<TxLink2GetSettingsProfileResponse>(dataResponseJson);

            if (settingProfilesResponse?.Result?.SettingProfiles == null)
            {
                return;
            }

            ProcessSettingsProfilePackage(settingProfilesResponse.Result.SettingProfiles, pcTime);
        }

        private void ProcessSettingsProfilePackage(TxLink2GetSettingsProfileResponse.SettingProfiles settingProfiles, DateTime pcTime)
        {
            // Profile sets whose active therapy profile is absent from TherapyProfiles are
            // skipped, so no marker is written and _lastSettingProfiles keeps its old value.
            if (!settingProfiles.TherapyProfiles.ContainsKey(settingProfiles.ActiveProfiles.TherapyProfile))
            {
                //we couldn't retrieve the TherapyProfiles SettingProfiles information.
                return;
            }
            
            if (Equals(_lastSettingProfiles, settingProfiles))
            {
                return;
            }

            _lastSettingProfiles = settingProfiles;

            var markerProps = settingProfiles.ToMarkerProperties();

            // The marker spans two seconds from the PC receive time and is attached to the mask
            // pressure signal type.
            var marker = new Marker(new Period(pcTime, TimeSpan.FromSeconds(2)), FullTypes.Device.Settings, SignalTypes.FG_MaskPressure2, markerProps);

            _recordingWriter.WriteEvent(marker);
        }

        private void ProcessDeviceInfo(TxLink2FlowGeneratorInfoResponse.FlowGeneratorInfo flowGeneratorInfo)
        {
            DeviceInformation devInfo = new DeviceInformation()
            {
                Name = flowGeneratorInfo.ProductName,
                Serial = flowGeneratorInfo.SerialNumber
            };
            _recordingWriter.AddDevice(devInfo);
        }

        private void ProcessChannelInfoCollection(TxLink2ChannelInfoResponse.ChannelInfoCollection channelInfoCollection)
        {
            foreach (var pair in channelInfoCollection)
            {
                var signalName = pair.Key;
                var channelInfo = pair.Value;

                if (string.Equals(TxLink2Units.LitresPerSecond, channelInfo.Unit, StringComparison.OrdinalIgnoreCase))
                {
                    // The channel is converted unless the leak option is off and the signal is
                    // RawLeak or Leak (exact, case-sensitive names). For example, with the option
                    // false, Leak keeps L/s and its samples are left as received.
                    if (_displayLeakInLitersPerMinutes || !(string.Equals(signalName, "RawLeak") || string.Equals(signalName, "Leak")))
                    {
                        //NOTE We have to convert L/sec to L/min in all cases (not only if Option.Leak = true)
                        //because TxLink2 returns L/sec and max=2.0 and Nightview would display 
                        //it as 2 L/min if Option.Leak = false 
                        channelInfo.Unit = TxLink2Units.LitresPerMinute;
                        // The range is scaled in place on the received object. When the name is
                        // new, that same object is stored below, so the template built from it
                        // later uses per-minute limits.
                        channelInfo.Min *= SecondsPerMinute;
                        channelInfo.Max *= SecondsPerMinute;

                        //Mark the signal for Leak conversion in PackageData Property.
                        //Marking is done by adding the signal Name to the HashSet "_convertToLitresPerMinuteSignalNames".
                        //[txLinkToNoxumalLeakConvert]
                        _convertToLitresPerMinuteSignalNames.Add(signalName);
                    }
                }

                // The first channel info received for a signal name wins; later ChannelInfo
                // packages cannot change a stored entry.
                if (!_signalName2ChannelInfo.ContainsKey(signalName))
                {
                    _signalName2ChannelInfo[signalName] = channelInfo;
                }
            }
        }

        private void ProcessSignalDataPackage(TxLink2SignalDataParameters parameters, DateTime pcTime)
        {
            // Status turns Online on the first data package, even while the steady-state gate is
            // still dropping data.
            if (_status != OnlineStatus.Online)
            {
                SetStatus(OnlineStatus.Online, null);
            }

            // While the estimator returns false, the whole package is discarded for all signals.
            if (!_steadyStateEstimator.Process(pcTime))
            {
                return;
            }

            ProcessChannelData(parameters.ChannelData, parameters.StartTime, pcTime);
        }

        private void ProcessChannelData(IEnumerable<SingleChannelData> channelData, DateTime packageStartTime, DateTime pcTime)
        {
            foreach (var singleChannelData in channelData)
            {
                // Pairs each key with the value at the same position. Zip drops any keys or values
                // beyond the length of the shorter sequence.
                foreach (var (signalName, signalData) in singleChannelData.Keys.Zip(singleChannelData.Values, (key, value) => (key, value)))
                {
                    // Padding processors are created lazily, one per signal, and are kept for the
                    // lifetime of the device.
                    if (!_paddingProcessors.ContainsKey(signalName))
                    {
                        _paddingProcessors[signalName] = new TxLink2PaddingProcessor(signalName, 40d, MaximumDelayBetweenValidSamplesInMilliseconds);
                    }

                    // lastPackageInfo is null when the signal has no previous package or its
                    // history was removed after a missing result.
                    _lastPackages.TryGetValue(signalName, out var lastPackageInfo);

                    // [txLinkToNoxumalLeakConvert]
                    // In this "if" sequenz the in 'ProcessChannelInfoCollection' marked signals are converted to a different scale.
                    if (_convertToLitresPerMinuteSignalNames.Contains(signalName))
                    {
                        // Samples are multiplied in place, so the array handed to the padding
                        // processor already holds per-minute values; for example, 0.5 L/s becomes
                        // 30 L/min.
                        for (int i = 0; i < signalData.Length; i++)
                        {
                            signalData[i] = SecondsPerMinute * signalData[i];
                        }
                    }
                    var result = _paddingProcessors[signalName].Process(packageStartTime, pcTime, signalData, lastPackageInfo);
                    
                    // A result carries the timestamp to write at (Item1), the samples to write
                    // (Item2) and the info kept for the signal's next package (Item3).
                    if (result.HasValue)
                    {
                        if (!_signalName2ChannelId.ContainsKey(signalName))
                        {
                            // The channel is created on first data, so a signal needs channel info
                            // from an earlier ChannelInfo package before any of its samples can be
                            // written.
                            if (!_signalName2ChannelInfo.ContainsKey(signalName) || !ProcessChannelInfo(signalName, _signalName2ChannelInfo[signalName]))
                            {
                                // Skips only this signal, so the remaining signals in this package
                                // are still processed when channel info is missing or unknown.
                                continue; 
                            };
                        }
                        var channelId = _signalName2ChannelId[signalName];
                        // No previous package means this is the signal's first written data or
                        // data after its history was removed, so a new session starts at this
                        // package's timestamp.
                        if (lastPackageInfo == null)
                        {
                            _recordingWriter.CreateNewSession(channelId, result.Value.Item1, false);
                        }
                        ProcessSignalData(channelId, result.Value.Item1, result.Value.Item2);

                        // A null next-package info makes the signal's next written package start a
                        // new session.
                        if (result.Value.Item3 == null)
                        {
                            _lastPackages.Remove(signalName);
                        }
                        else
                        {
                            _lastPackages[signalName] = result.Value.Item3;
                        }
                    }
                    else
                    {
                        // Without a result, the signal's history is dropped and the estimator is
                        // reset, so following packages for all signals are discarded until the
                        // estimator accepts them again.
                        _lastPackages.Remove(signalName);

                        _steadyStateEstimator.Reset();
                    }
                }
            }
        }

        private void ProcessSignalData(int channelId, DateTime timeStamp, double[] data)
        {
            // Samples are written before the timestamp for the same channel.
            _recordingWriter.WriteChannelData(channelId, data);
            _recordingWriter.AddTimestamp(timeStamp, channelId);
        }

        private bool ProcessChannelInfo(string signalName, TxLink2ChannelInfoResponse.ChannelInfo channelInfo)
        {
            // Adapter units map case-insensitively to template units; for example, litresperminute
            // becomes L/min. A null or unmapped unit passes through unchanged. Converted channels
            // already carry litresperminute at this point.
            var unit = channelInfo.Unit != null && _txLink2UnitToSignalUnit.ContainsKey(channelInfo.Unit) ? _txLink2UnitToSignalUnit[channelInfo.Unit] : channelInfo.Unit;
            
            // Can return null for signal names ResMedTxLink2ChannelInfo does not know; no channel
            // is created then.
            var channelTemplate = channelInfo.ConvertTxLink2ChannelInfo2ChannelTemplate(signalName, TypeID, Serial, unit, SamplingRate);
            if (channelTemplate == null)
            {
                return false;
            }
            
            // The returned id is stored so that later packages for this signal skip channel
            // creation.
            var channelId = _recordingWriter.WriteChannelInfo(channelTemplate, true, null);

            _signalName2ChannelId.Add(signalName, channelId);
            return true;
        }
        
        public void SetStatus(OnlineStatus status, string message)
        {
            var oldStatus = _status;
            _status = status;
            // Raised on every call, even when the status does not change. StatusMessage is not
            // updated here.
            StatusChanged?.Invoke(this, new OnlineStatusChangeEventArgs(this, message, oldStatus, _status, -1));
        }

        /// <summary>
        /// Filled by ChannelInfo packages and read when a signal's channel is first created.
        /// </summary>
        private readonly Dictionary<string, TxLink2ChannelInfoResponse.ChannelInfo> _signalName2ChannelInfo = new Dictionary<string, TxLink2ChannelInfoResponse.ChannelInfo>();
        /// <summary>
        /// Holds only signals whose channel has been created. Its presence decides whether
        /// ProcessChannelInfo runs for a signal.
        /// </summary>
        private readonly Dictionary<string, int> _signalName2ChannelId = new Dictionary<string, int>();

        private readonly Dictionary<string, TxLink2PaddingProcessor> _paddingProcessors;
        /// <summary>
        /// Last package info for each signal. Removing an entry makes the signal's next written
        /// package start a new session.
        /// </summary>
        private readonly Dictionary<string, TxLink2SignalDataPackageInfo> _lastPackages;

        private readonly Dictionary<string, string> _txLink2UnitToSignalUnit = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { TxLink2Units.LitresPerSecond, DalbevikUnits.LitresPerSecond },
            { TxLink2Units.LitresPerMinute, DalbevikUnits.LitresPerMinute },
            { TxLink2Units.Litres, DalbevikUnits.Litres },
            { TxLink2Units.BreathsPerMinute, DalbevikUnits.BreathsPerMinute }
        };

        //Signal Names of the to convert signals, marked in 'ProcessChannelInfoCollection' funtion.
        // [txLinkToNoxumalLeakConvert]
        private readonly HashSet<string> _convertToLitresPerMinuteSignalNames = new HashSet<string>();

        /// <summary>
        /// Shared by all signals. It is reset by Start and whenever any signal's padding yields no
        /// result.
        /// </summary>
        private readonly TxLink2SteadyStateEstimator _steadyStateEstimator;

        public Either<Exception, string> InstallCertificate(string deviceIpAddress)
        {
            // The installer is expected in the application's base directory.
            var certificateInstallerFileLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TxLink2CertificateInstaller.exe");

            // Shell execution with the runas verb asks the operating system to start the installer
            // elevated. The device address, or an empty string when it is null, is the only
            // argument.
            var startInfo = new ProcessStartInfo()
            {
                UseShellExecute = true,
                FileName = certificateInstallerFileLocation,

                Verb = "runas",
                Arguments = deviceIpAddress ?? "",
            };
            var stdOut = new List<string>();
            var process = new Process { StartInfo = startInfo };

            process.OutputDataReceived += (sender, args) => { stdOut.Add(args.Data); };
            try
            {
                process.Start();
                // Blocks the caller until the installer exits.
                process.WaitForExit();
            }
            catch (Exception e)
            {
                // A failure to start the installer or wait for it is returned as the exception
                // instead of being thrown.
                return e;
            }

            return string.Join("\n", stdOut.ToArray());
        }
    }
}

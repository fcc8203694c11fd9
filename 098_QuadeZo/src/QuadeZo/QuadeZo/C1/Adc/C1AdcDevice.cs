/*
 * Turns serialized byte packages from the C1 ADC link into per-channel samples written to the
 * recording writer. AdcParser decodes the bytes into counter-stamped packets. Each sample's time
 * comes from the counter and the sampling rate, not from the package clock. SetWriter must run
 * before anything is written, because SetupRecordingInfo builds LogicalIDToChannelNumbers, which
 * maps ADC input index plus 1000 to the writer's channel id. Parse discards packages until one
 * arrives more than 15 s after the first timestamp seen since Start, Stop or ReStart, and that
 * package fixes the time base. OutputPacket then advances dataTime one sample period per packet
 * and jumps over counter gaps.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.Extensions;
using QuadeZo.QuadeZo.Common;
using BraneRix.DataEngine.DeviceSupport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuadeZo.QuadeZo.C1.Adc
{
    public class C1AdcDevice : DeviceBase, IOnlineDevice, IOnlineConnectedDevice
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Input index i in a packet becomes key 1000 + i, and template channel numbers get the
        /// same offset in SetupRecordingInfo. Template channel 3 therefore becomes 1003 and
        /// receives Data[3].
        /// </summary>
        private const int C1_ADC_ID_OFFSET = 1000;
        /// <summary>
        /// Applied to the scale of every channel except light and differential pressure in
        /// SetupRecordingInfo.
        /// </summary>
        private const double CANNULA_SCALING_FACTOR_PRESSURE = 0.00015259255;
        private const double CANNULA_SCALING_OFFSET = 0.0;
        /// <summary>
        /// Seconds that must pass after the first timestamp before a time base is set.
        /// </summary>
        private const double DataTimeoutInSecond = 15.0;

        /// <summary>
        /// Time of the next sample to write; MinValue means no time base yet, so nothing is
        /// written.
        /// </summary>
        private DateTime dataTime = DateTime.MinValue;
        /// <summary>
        /// Counter of the last written packet; 0 means none, which makes the next packet start new
        /// sessions.
        /// </summary>
        private long lastCounter = 0;

        private IRecordingWriter _writer;
        private OnlineStatus _status;
        private string _statusMessage;
        private bool _requiresInitialization;
        private bool _initialized;

        private readonly AdcParser parser;
        /// <summary>
        /// Total bytes received, used only in debug logs.
        /// </summary>
        private long cumulativeDataLength;
        private int instanceID;
        /// <summary>
        /// Timestamp of the first package since Start, Stop or ReStart; the 15 s wait is measured
        /// from it.
        /// </summary>
        private DateTime? dataTimestamp;

        /// <summary>
        /// Key is the offset ADC input number, value the channel id returned by WriteChannelInfo.
        /// </summary>
        private readonly Dictionary<int, int> LogicalIDToChannelNumbers = new Dictionary<int, int>();
        /// <summary>
        /// Starting at MinValue makes the first written package emit timestamps at once.
        /// </summary>
        private DateTime lastPrintTime = DateTime.MinValue;
        private readonly TimeSpan printTimeDuration = TimeSpan.FromSeconds(15.0);

        public C1AdcDevice()
        {
            Properties[DeviceConstants.Property_DeviceGeneration] = DeviceConstants.Property_DeviceGeneration_Lorvitor;
            parser = new AdcParser();
        }

        public C1AdcDevice(string serialNumber)
        {
            Properties[DeviceConstants.Property_DeviceGeneration] = DeviceConstants.Property_DeviceGeneration_Lorvitor;
            parser = new AdcParser();
            this.SerialNumber = serialNumber;
        }

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

        public event EventHandler<OnlineConnectionLostEventArgs> ConnectionLost;

        public OnlineStatus Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this.SetStatus(value, string.Empty);
            }
        }
        public string StatusMessage
        {
            get
            {
                return this._statusMessage;
            }
            set
            {
                this._statusMessage = value;
            }
        }
        public bool RequiresInitialization
        {
            get
            {
                return this._requiresInitialization;
            }
        }

        private void SetRequiresInitialization(bool value)
        {
            this._requiresInitialization = value;
        }

        public bool IsInitialized
        {
            get
            {
                return this._initialized;
            }
        }

        private void SetInitialized(bool value)
        {
            this._initialized = value;
        }

        public override string Name => Strings.LorvitorC1;

        public override string TypeID => DeviceConstants.Device_TypeID_LorvitorC1;

        public override DeviceCategory Category => DeviceCategory.NonSpecificPurpose;

        public override Version Version => new Version(1, 0, 0);

        public void Initialize()
        {
        }

        /// <summary>
        /// Resets the time base so the next packages rerun the 15 s wait; unlike ReStart it keeps
        /// the parser's partial bytes.
        /// </summary>
        public void Start()
        {
            // We allow the dataTime to be updated as soon as the Start is given.
            dataTime = DateTime.MinValue;
            dataTimestamp = null;
        }

        public void Stop()
        {
            // Raises the status events before the time base is cleared.
            SetStatus(OnlineStatus.Deactivated, string.Empty);
            dataTime = DateTime.MinValue;
            dataTimestamp = null;
        }

        public void ReStart()
        {
            // Drops any partly assembled packet bytes held by the parser.
            parser.ClearBuffer();
            dataTime = DateTime.MinValue;
            dataTimestamp = null;
        }

        public int InstaceId
        {
            get
            {
                return this.instanceID;
            }
        }

        private void SetInstanceID(int value)
        {
            this.instanceID = value;
        }

        public void Parse(SerializedPackage package)
        {
            // A package without a timestamp is ignored completely, and its bytes never reach the
            // parser.
            if (package.TimeStamp == null) return;

            if (!dataTimestamp.HasValue) dataTimestamp = package.TimeStamp;
            
            // Counted before parsing, so the total includes packages that are later discarded.
            cumulativeDataLength += package.Data.Length;

            // Parse all the packets receieved since this function was last called
            List<AdcPacket> inputs = parser.Parse(package.Data, package.Data.Length);

            #region Protect from fake packages
            // Example: first package at 10:00:00 sets dataTimestamp. Packages up to 10:00:15 are
            // decoded but not written. One at 10:00:16 exceeds 15 s, activates the device, sets
            // dataTime to 10:00:16 and returns without writing its own packets.
            if (dataTime == DateTime.MinValue)
            {
                // The difference between dataTimestamp and dataTime
                // is the lost duration between two recordings
                TimeSpan? overheadDuration = package.TimeStamp - dataTimestamp;

                // Safe to read Value here, because both TimeStamp and dataTimestamp are set above.
                if (overheadDuration.Value.TotalSeconds > DataTimeoutInSecond)
                {
                    if (this.Status != OnlineStatus.Activated)
                    {
                        SetStatus(OnlineStatus.Activated, string.Empty);
                    }

                    // Clearing the counter makes the first written packet open fresh sessions at
                    // the new dataTime.
                    this.lastCounter = 0;
                    dataTime = package.TimeStamp.Value;
                    log.DebugFormat("dataTime = {0}: lastCounter = {1}, dataSize = {2} cumulativeSize = {3}",
                        dataTime.ToString(AdcProtocolConstants.HumanReadableTimeFormat),
                        lastCounter,
                        package.Data.Length,
                        cumulativeDataLength);

                    return;
                }
            }
            #endregion

            #region Write packet to file
            if (dataTime != DateTime.MinValue)
            {
                #region Sanity checking
                // A first counter not above lastCounter is treated as a device restart. Example:
                // lastCounter 500 and first counter 500 reset the counter and time base to the
                // package time and drop this whole batch.
                if (inputs.Count > 0 && lastCounter != 0 && inputs.First().Counter < lastCounter + 1)
                {
                    lastCounter = 0;
                    dataTime = package.TimeStamp.Value;
                    return;
                }
                #endregion

                // Packets arrive sorted by counter, so gaps are measured in order.
                inputs.ForEach(OutputPacket);

                // Every 15s write a timestamp to keep session in sync for muliple channels
                if (package.TimeStamp - lastPrintTime > printTimeDuration)
                {
                    foreach (int channelNumber in LogicalIDToChannelNumbers.Values)
                    {
                        _writer.AddTimestamp(package.TimeStamp.Value, channelNumber);
                    }
                    lastPrintTime = package.TimeStamp.Value;
                }
            }
            #endregion
        }

        public void Parse(JsonSerializedPackage package)
        {
        }

        /// <summary>
        /// The status changes to Recording before the writer is stored and channels are registered.
        /// </summary>
        public void SetWriter(IRecordingWriter writer)
        {
            log.DebugFormat("Writer type: {0}", writer.GetType().FullName);

            SetStatus(OnlineStatus.Recording, string.Empty);
            // Attempt to connect right away since we don't need initialization
            this._writer = writer;

            SetupRecordingInfo(RecordingTemplate, this.Serial);
        }
        
        /// <summary>
        /// Writes one sample per mapped input. When the counter jumps, it first moves dataTime
        /// across the gap and opens new sessions.
        /// </summary>
        private void OutputPacket(AdcPacket input)
        {
            // Read per packet, so a rate the writer reports later takes effect at once.
            double inFreq = RecordingFrequency();

            // Example: lastCounter 100 and Counter 104 give numPacketsLost 4. dataTime moves
            // 4/inFreq seconds, about 16 ms at 250.02 Hz, before this packet is written.
            if (lastCounter == 0 || input.Counter > lastCounter + 1)
            {
                long numPacketsLost = (input.Counter - lastCounter);

                if (lastCounter != 0 && numPacketsLost > 0)
                {
                    try
                    {
                        // If AddSeconds throws, the error is logged and dataTime keeps its old
                        // value.
                        dataTime = dataTime.AddSeconds(numPacketsLost / inFreq);
                    }
                    catch (Exception e)
                    {
                        log.Error(string.Format("Error Trying to add {0} seconds to {1} Current InputSamplingRate is {2}.",
                            dataTime, numPacketsLost, inFreq), e);
                    }
                }

                log.DebugFormat("dataTime: {0}, prev counter: {1}, this counter: {2}, sampling rate: {3}, DeviceNow: {4}",
                    this.dataTime, this.lastCounter, input.Counter, inFreq, DeviceClock.Now);


                // New session should be created with channel numbers corresponding to physical A1s ADC inputs, starting at 1000
                // Note that if an ADC channel is disconnected at the device, NO DATA points are received - note that this is
                // different than a disconnection in the transport

                for (int i = 0; i < input.Data.Length; ++i)
                {
                    // Unmapped inputs are skipped, so their samples are never written.
                    int physicalADCInputNumber = C1_ADC_ID_OFFSET + i;
                    if (LogicalIDToChannelNumbers.ContainsKey(physicalADCInputNumber))
                    {
                        _writer.CreateNewSession(LogicalIDToChannelNumbers[physicalADCInputNumber], dataTime, false);
                    }
                }
            }

            for (int i = 0; i < input.Data.Length; ++i)
            {
                int ADCInputNumber = C1_ADC_ID_OFFSET + i;

                // if we know about this input...
                if (LogicalIDToChannelNumbers.ContainsKey(ADCInputNumber))
                {
                    int physicalADCChannel = LogicalIDToChannelNumbers[ADCInputNumber];

                    // do we need to create a session (e.g., after a recording start)?
                    if (_writer.NeedsNewSession(physicalADCChannel))
                    {
                        _writer.CreateNewSession(physicalADCChannel, dataTime, false);
                    }

                    _writer.WriteChannelData(physicalADCChannel, new short[] { input.Data[i] });
                }
            }

            // The counter and time advance once per packet, after all its channels are written.
            lastCounter = input.Counter;
            dataTime = dataTime.AddSeconds(1.0 / inFreq);
        }

        private double RecordingFrequency()
        {
            // With no mapped channels, or when the writer returns -1 for the sample channel, the
            // default AdcConstants rate is used.
            if (LogicalIDToChannelNumbers.Count <= 0) return AdcConstants.SamplingRate;

            int examplePhysicalID = LogicalIDToChannelNumbers.First().Value;
            double sampleRate = _writer.GetSamplingRate(examplePhysicalID);
            return sampleRate != -1.0 ? sampleRate : AdcConstants.SamplingRate;
        }

        /// <summary>
        /// create a new recording session and channels (by physical ADC ID)
        /// </summary>
        private void SetupRecordingInfo(RecordingTemplate recordingTemplate, string serialNumber)
        {
            // Without a template no channel is mapped, so later packets write nothing.
            if (recordingTemplate == null) return;

            log.DebugFormat("Recording template has {0} channels", recordingTemplate.Channels.Count);

            // handle the configuration of each channel provided by the template.
            foreach (ChannelTemplate channel in recordingTemplate.Channels)
            {
                // The template's channels are changed in place, so the offset number also stays on
                // the template.
                channel.ChannelNumber += C1_ADC_ID_OFFSET;
                channel.DeviceID = DeviceConstants.Device_TypeID_LorvitorC1;
                channel.DeviceSerial = serialNumber;

                // Other channels keep their Offset (the added term is zero) and have Scale
                // multiplied; a scale of 1.0 becomes 0.00015259255.
                if (channel.Name != DeviceConstants.DeviceChannel_Name_CapsensorLight
                    && channel.Name != DeviceConstants.DeviceChannel_Name_A1sDifferentialPressure)
                {
                    // Assert the true offset before the scaling conversion
                    // Conversion will be performed when reading sample
                    channel.Offset += CANNULA_SCALING_OFFSET * channel.Scale;
                    channel.Scale *= CANNULA_SCALING_FACTOR_PRESSURE;
                }

                // A repeated channel number replaces the earlier writer id below.
                int nSessionID = _writer.WriteChannelInfo(channel, true, null);

                if (!this.LogicalIDToChannelNumbers.ContainsKey(channel.ChannelNumber))
                {
                    this.LogicalIDToChannelNumbers.Add(channel.ChannelNumber, nSessionID);
                }
                else
                {
                    this.LogicalIDToChannelNumbers[channel.ChannelNumber] = nSessionID;
                }
            }
        }

        /// <summary>
        /// Swaps generic light and differential pressure channels for the C1 versions. Light is
        /// always added, and differential pressure only when the template property is true. Types
        /// are then made unique.
        /// </summary>
        protected override void OnTemplateSet()
        {
            this.RecordingTemplate.Channels.RemoveByName(DeviceConstants.DeviceChannel_Name_CapsensorLight);
            this.RecordingTemplate.Channels.RemoveByName(DeviceConstants.DeviceChannel_Name_A1sDifferentialPressure);
            this.RecordingTemplate.Channels.Add(BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetC1LightChannel());
            
            bool hasDifferentialPressure = this.RecordingTemplate.Properties.GetBool(DeviceConstants.Property_HasDifferentialPressure, false);
            if (hasDifferentialPressure)
                this.RecordingTemplate.Channels.Add(BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetC1DifferentialPressureChannel());

            // Make sure all channel types are unique...
            // eg CustomRPM with five channels... first one is good, rest are CustomRPM-1, CustomRPM-2, CustomRPM-3, CustomRPM-4
            Dictionary<string, List<ChannelTemplate>> channelTypeDictionary = new Dictionary<string, List<ChannelTemplate>>();

            foreach (ChannelTemplate channel in this.RecordingTemplate.Channels)
            {
                string stringType = channel.Type.ToString();

                if (!channelTypeDictionary.ContainsKey(stringType))
                {
                    channelTypeDictionary.Add(stringType, new List<ChannelTemplate>());
                }

                channelTypeDictionary[stringType].Add(channel);
            }

            foreach (var listKVP in channelTypeDictionary)
            {
                if (listKVP.Value.Count > 1)
                {
                    for (int i = 1; i < listKVP.Value.Count; i++)
                    {
                        // The first channel of a type keeps it, and the i-th duplicate gets the
                        // enumerated suffix plus i.
                        listKVP.Value[i].Type = (SignalType.Parse(listKVP.Value[i].Type?.ToString() + DeviceConstants.DeviceChannel_EnumeratedChannelSuffix + i));
                    }
                }
            }
        }

        /// <summary>
        /// ConnectionLost fires only on a change into Disconnected. StatusChanged fires on every
        /// call, even when the status is unchanged, with the old and new values.
        /// </summary>
        public void SetStatus(OnlineStatus status, string message)
        {
            log.DebugFormat("Status: {0}", status);
            this.StatusMessage = message;
            if (status == OnlineStatus.Disconnected && this._status != OnlineStatus.Disconnected && this.ConnectionLost != null)
            {
                this.ConnectionLost(this, new OnlineConnectionLostEventArgs(this));
            }
            OnlineStatus oldStatus = this._status;
            this._status = status;
            if (this.StatusChanged == null)
            {
                return;
            }
            this.StatusChanged(this, new OnlineStatusChangeEventArgs(this, message, oldStatus, this._status, -1));
        }

        /// <summary>
        /// Explicit implementation that exposes the base class's timeout through IOnlineDevice.
        /// </summary>
        TimeSpan? IOnlineDevice.DataTimeout { get { return base.DataTimeout; } }
    }
}

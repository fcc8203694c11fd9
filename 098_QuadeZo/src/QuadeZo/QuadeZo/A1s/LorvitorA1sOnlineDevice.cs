/*
 * Adapts the A1s device to the data engine by reshaping the recording template into channels the
 * device can supply, wiring a data manager whose events carry BLE and irregularly sampled data,
 * and encoding the setup ini sent to the device. BLE channel-info events register a channel number
 * against a data format and a child device id. Later BLE data and timestamp events look that entry
 * up and relay a SerializedPackage upward. Irregularly sampled channels get one regulator per
 * channel id, created on the info event and fed on the data event. Info must therefore arrive
 * before data for the same channel, or that data is dropped.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using QuadeZo.QuadeZo.Common;
using QuadeZo.QuadeZo.Common.Constants;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.DeviceSupport.Common;
using BraneRix.DataEngine.DeviceSupport.Common.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
// the later name of the data engine's regulator (the same constructor and ProcessPackets)
using IrregularSamplingRateRegulator = BraneRix.DataEngine.DeviceSupport.Common.SamplingRateRegulator;

namespace QuadeZo.QuadeZo.A1s
{
    public class LorvitorA1sOnlineDevice : LorvitorOnlineDevice
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(LorvitorA1sOnlineDevice));

        /// <summary>
        /// Keyed by BLE channel number; the first registration for a number is kept, and nothing in
        /// this class removes entries.
        /// </summary>
        private Dictionary<uint, (string dataFormat, int id)> bleChannelInfo = new Dictionary<uint, (string dataFormat, int id)>();
        /// <summary>
        /// One regulator per irregular channel id; a later info event for the same id keeps the
        /// existing regulator.
        /// </summary>
        private readonly Dictionary<int, IrregularSamplingRateRegulator> intermittentSignalRegulator = new Dictionary<int, IrregularSamplingRateRegulator>();

        public LorvitorA1sOnlineDevice() : base()
        {


        }

        public override string Name => Strings.LorvitorA1S;
        public override string TypeID => DeviceConstants.Device_TypeID_LorvitorA1S;

        protected override int OptimalBluetoothPayloadSize
        {
            get
            {
                return 2000;
            }
        }

        /// <summary>
        /// The three flags are read before RemoveDefaultChannelsFromTemplate runs, so the pressure
        /// and audio choice reflects the template as it arrived.
        /// </summary>
        protected override void ConvertTemplateToDeviceCompatibility()
        {
            bool hasNP = RecordingTemplate.Channels.FindByName("NASALPRESSURE") != null;
            bool hasMP = RecordingTemplate.Channels.FindByName("MASKPRESSURE") != null;
            bool hasMIC = RecordingTemplate.Channels.FindByName("MIC") != null;

            // remove the high level script generated channels 
            // that will be replaced by pressure
            LorvitorA1sUtilities.RemoveDefaultChannelsFromTemplate(RecordingTemplate);
            RecordingTemplate.Channels.AddRange(LorvitorA1sUtilities.GetCoreChannels());

            // Both pressures give one combined raw pressure channel, and only one gives its
            // matching raw channel. Neither adds no pressure channel, so exactly zero or one of
            // these three branches runs.
            if (hasNP && hasMP)
                RecordingTemplate.Channels.Add(BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetRawPressureChannel());

            if (hasNP && !hasMP)
                RecordingTemplate.Channels.Add(BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetRawNasalPressureChannel());

            if (!hasNP && hasMP)
                RecordingTemplate.Channels.Add(BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetRawMaskPressureChannel());

            if (hasMIC)
                RecordingTemplate.Channels.Add(BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetAudioChannel());
        }

        /// <summary>
        /// Handlers are attached before the manager is returned, so no event raised after
        /// construction is missed.
        /// </summary>
        protected override LorvitorDeviceDataManager InitializeDataManager()
        {
            LorvitorDeviceDataManager a1sDataManager = new LorvitorDeviceDataManager();

            a1sDataManager.BLEChannelInfoReceived += BLEChannelInfoReceived;
            a1sDataManager.BLEDataReceived += BLEDataReceived;
            a1sDataManager.BLETimeStampReceived += BLETimeStampReceived;
            a1sDataManager.IrregularlySampledChannelInfoReceived += IrregularlySampledChannelInfoReceived;
            a1sDataManager.IrregularlySampledDataReceived += IrregularlySampledDataReceived;
            return a1sDataManager;
        }

        private void BLEChannelInfoReceived(object sender, BLEChannelInfoArgs e)
        {
            // Only channel type "1" is registered; a repeated channel number keeps its first
            // mapping.
            if (e.ChannelType != "1" || bleChannelInfo.ContainsKey(e.ChannelNumber)) return;

            // The id stored is that of the first LightropiDevice child. Without one the channel
            // stays unregistered, and its data is later dropped with a debug log.
            IDevice device = _childDevices.FirstOrDefault(x => x is LightropiDevice);
            if (device == null)
            {
                log.Debug("Intended to lookup LightropiDevice object but not found.");
                return;
            }
            
            bleChannelInfo.Add(e.ChannelNumber, (e.DataFormat, device.ID));
        }
        private void BLEDataReceived(object sender, BLEDataArgs e)
        {
            // Null arguments or null payloads are ignored.
            if (e?.Data == null) return;

            // Cast so the id matches the uint keys filled by BLEChannelInfoReceived.
            uint channelId = (uint)e.ChannelId;
            if (!bleChannelInfo.ContainsKey(channelId))
            {
                log.Debug("Cannot match A1s BLEChannelInfoArgs from BLEDataArgs.");
                return;
            }

            (string dataFormat, int id) = bleChannelInfo[channelId];
            // The package carries the child device id and format so upper-layer consumers can
            // route and decode it.
            SerializedPackage serialized = new SerializedPackage(id, dataFormat, e.Data);

            // Relay the parsed data info to upper layer, supplied as consumers of A1s Motherboard
            OnRelayData(new EventArgs<SerializedPackage>(serialized));
        }
        /// <summary>
        /// Same lookup as BLEDataReceived, but the relayed package carries the timestamp instead of
        /// sample bytes.
        /// </summary>
        private void BLETimeStampReceived(object sender, BLETimeStampArgs e)
        {
            if (e == null) return;

            uint channelId = (uint)e.ChannelId;
            if (!bleChannelInfo.ContainsKey(channelId))
            {
                log.Debug("Cannot match A1s BLEChannelInfoArgs from BLEDataArgs.");
                return;
            }

            (string dataFormat, int id) = bleChannelInfo[channelId];
            SerializedPackage serialized = new SerializedPackage(id, dataFormat, e.TimeStamp);
            OnRelayData(new EventArgs<SerializedPackage>(serialized));
        }

        /// <summary>
        /// The regulator and its peak-remover choice are fixed by the first info event for a
        /// channel.
        /// </summary>
        private void IrregularlySampledChannelInfoReceived(object sender, IrregularlySampledChannelInfoArgs e)
        {
            int channelId = e.LorvitorPacketChannelInfo.ChannelId;
            if (intermittentSignalRegulator.ContainsKey(channelId)) return;

            // Whether pressure spikes are filtered depends on this device's TypeID and Version.
            bool applyPressurePeakRemover = DeviceUtilities.DeviceShouldApplyPressurePeakRemover(TypeID, Version);
            log.Debug($"A1s pressure peak remover: {applyPressurePeakRemover}, software version {Version}, required version {DeviceUtilities.A1sSpikeFreePressureSignalHardwareVersion}");
            // The regulator writes through the base class's _writer.
            IrregularSamplingRateRegulator regulator = new IrregularSamplingRateRegulator(_writer, e.LorvitorPacketChannelInfo, applyPressurePeakRemover);
            intermittentSignalRegulator[channelId] = regulator;
        }
        private void IrregularlySampledDataReceived(object sender, IrregularlySampledDataArgs e)
        {
            // Data for a channel with no regulator yet is dropped without a log.
            if (intermittentSignalRegulator.TryGetValue(e.ChannelId, out IrregularSamplingRateRegulator regulator))
            {
                regulator.ProcessPackets(e.Data, e.TimeStamp);
            }
        }

        /// <summary>
        /// Throws when no template is set. ToDictionary throws if two channels share a label.
        /// </summary>
        protected override byte[] PrepareSetupIni()
        {
            if (RecordingTemplate == null)
                throw new ArgumentNullException();

            var signalLabels = RecordingTemplate.Channels.ToDictionary(x => x.Label, x => x.Type.ToString());
            SignalType.AddSignalLabels(signalLabels);

            // The generated id is stored on the template, so later calls reuse it.
            if (String.IsNullOrEmpty(RecordingTemplate.RecordingID))
            {
                RecordingTemplate.RecordingID = Guid.NewGuid().ToString();
                log.InfoFormat("Assigned RecordingId: {0}", RecordingTemplate.RecordingID);
            }

            SetupParser parser = new SetupParser();
            string setupIni = parser.FromTemplate(RecordingTemplate, SetupParserVersion.V4);

            log.InfoFormat("Setup ini: {0}", setupIni);
            // Encoding.ASCII turns any non-ASCII character into '?'.
            return Encoding.ASCII.GetBytes(setupIni);
        }
    }
}

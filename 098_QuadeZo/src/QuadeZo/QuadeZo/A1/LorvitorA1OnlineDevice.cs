/*
 * Live-connected A1 device built on LorvitorOnlineDevice. Before upload it adapts the recording
 * template by adding a raw nasal pressure channel when needed, dropping ESR and normalizing the
 * battery type. It serializes the template into setup-ini bytes and relays serial packets from
 * paired SPP child devices to listeners. Both template steps change RecordingTemplate in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using log4net;
using QuadeZo.QuadeZo.Common;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.DeviceSupport.Common;
using BraneRix.DataEngine.DeviceSupport.Common.Events;
using Lorvitor.CommonStrings;

namespace QuadeZo.QuadeZo.A1
{
    public class LorvitorA1OnlineDevice : LorvitorOnlineDevice
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(LorvitorA1OnlineDevice));

        public override string Name => Strings.LorvitorA1;

        public override string TypeID => LorvitorDeviceType.WOZA1;

        #region Properties

        protected override int OptimalBluetoothPayloadSize
        {
            get
            {
                // Fixed for this model, overriding the base class value.
                return 330;
            }
        }
        #endregion Properties

        protected override void ConvertTemplateToDeviceCompatibility()
        {
            // A flow channel is present if NOFLOW or NASPRES exists. A raw source is present if
            // RNIN or PULSEOX exists. Example: NOFLOW with PULSEOX adds nothing, and NOFLOW alone
            // adds the raw channel.
            var noflowExists = RecordingTemplate.Channels.FindByName("NOFLOW") != null || RecordingTemplate.Channels.FindByName("NASPRES") != null;
            var rawElratroExists = RecordingTemplate.Channels.FindByName("RNIN") != null || RecordingTemplate.Channels.FindByName("PULSEOX") != null;
            if (noflowExists && !rawElratroExists)
            {
                RecordingTemplate.Channels.Add(SignalUtilities.GetRawNasalPressureChannel());
            }
            // Only the first ESR channel FindByName returns is removed.
            var rriEsrChannel = RecordingTemplate.Channels.FindByName("ESR");
            if (rriEsrChannel != null)
            {
                RecordingTemplate.Channels.Remove(rriEsrChannel);
            }
            A1Utilities.AdjustBatteryType(RecordingTemplate);
        }

        protected override BraneRix.DataEngine.DeviceSupport.Common.LorvitorDeviceDataManager InitializeDataManager()
        {
            var manager = new LorvitorDeviceDataManager();

            // Each new manager gets the handler, so serial packets from it reach
            // OnSerialDataReceived.
            manager.SerialDataReceived += OnSerialDataReceived;

            return manager;
        }

        private void OnSerialDataReceived(object sender, SerialDataArgs e)
        {
            if (e?.PacketInfo == null)
            {
                return;
            }
            // The packet name selects an SPP template, whose DeviceSerial must match a child
            // device's ID as text. Packets failing either lookup are logged at info level and
            // dropped.
            var sppTemplate = RecordingTemplate.SPPChannels.Find(e.PacketInfo.Name);
            if (sppTemplate == null)
            {
                _log.InfoFormat("Spp device template not found: type={0}", e.PacketInfo.Name);
                return;
            }

            var device = _childDevices.FirstOrDefault(a => a.ID.ToString() == sppTemplate.DeviceSerial);
            if (device == null)
            {
                _log.InfoFormat("Spp device not found by serial {0}", sppTemplate.DeviceSerial);
                return;
            }

            var buffer = e.Data;
            // The packet is wrapped with the child device's ID and the original timestamp before
            // relaying.
            var data = new EventArgs<SerializedPackage>(new SerializedPackage(device.ID, buffer, e.TimeStamp));
            OnRelayData(data);
        }

        #region Overrides

        protected override byte[] PrepareSetupIni()
        {
            if (RecordingTemplate == null)
            {
                throw new ArgumentNullException();
            }
            // Channel names become dictionary keys, so two channels with the same name make
            // ToDictionary throw. Labels are registered before the battery channel is removed
            // below.
            SignalType.AddSignalLabels(RecordingTemplate.Channels.ToDictionary(channel => channel.Name, channel => channel.Label));
            // For device type b3, in any case, the battery voltage channel is left out of the
            // setup.
            if (string.Equals("b3", DeviceInfo.DeviceType, StringComparison.OrdinalIgnoreCase))
            {
                RecordingTemplate.Channels.RemoveByName(SignalType.BatteryVoltage);
            }
            if (string.IsNullOrEmpty(RecordingTemplate.RecordingID))
            {
                // The generated id is written into the template itself, so later reads of
                // RecordingID see the same value.
                RecordingTemplate.RecordingID = Guid.NewGuid().ToString();
                _log.InfoFormat("Prepared new template for upload with RecordingID {0}", RecordingTemplate.RecordingID);
            }
            var template = new SetupParser().FromTemplate(RecordingTemplate, SetupParserVersion.WavesetupV2);
            _log.InfoFormat("Prepared setup ini: {0}", template);
            // ASCII encoding turns any non-ASCII character in the ini text into '?'.
            return Encoding.ASCII.GetBytes(template);
        }
        #endregion Overrides
    }
}

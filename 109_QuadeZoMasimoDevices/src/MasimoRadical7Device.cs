/*
 * Receives raw serial packages, hands their bytes to a Radical7SerialParser and writes each
 * decoded packet as three sample-and-hold samples (saturation, pulse and pulsation index) through
 * an IRecordingWriter. SetWriter must run before Parse or ReStart, because it creates the parser
 * and registers the channels, filling channelIndexes by signal-type full name for WritePacket to
 * look up. The first Parse that yields a packet while the status is not Online sets it to Online
 * and raises StatusChanged. ReStart resets the parser's buffered text and clock offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;

namespace QuadeZo.MasimoDevices
{
    public class MasimoRadical7Device : DeviceBase, IOnlineDevice
    {
        private OnlineStatus status;
        private IRecordingWriter writer;
        private Radical7SerialParser parser;
        private string statusMessage;
        /// <summary>
        /// Maps a signal type's full name to the channel index returned by writer.WriteChannelInfo;
        /// a type that was never registered makes WritePacket throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, int> channelIndexes = new Dictionary<string, int>();
        private readonly string saturationType = SignalTypes.Saturation.FullType;
        private readonly string pulseType = SignalTypes.Pulse.FullType;
        private readonly string pulsationIndexType = SignalTypes.PulsationIndex_SpO2.FullType;

        public MasimoRadical7Device()
        {
        }

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

        public override string Name
        {
            get { return StringResolver.ResolveString(-1607956967); }
        }

        public override string TypeID
        {
            get { return StringResolver.ResolveString(-1607956986); }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Oximeter; }
        }

        public OnlineStatus Status
        {
            get { return status; }
            // Setting the status this way also clears StatusMessage to an empty string.
            set { SetStatus(value, string.Empty); }
        }

        public string StatusMessage
        {
            get { return statusMessage; }
            set { statusMessage = value; }
        }

        public bool RequiresInitialization
        {
            get { return false; }
        }

        public bool IsInitialized
        {
            get { return true; }
        }

        TimeSpan? IOnlineDevice.DataTimeout
        {
            get { return base.DataTimeout; }
        }

        /// <summary>
        /// A new parser is created on every call, so any partial line buffered by the previous
        /// parser is dropped; a second call re-registers the same keys, and Dictionary.Add then
        /// throws ArgumentException.
        /// </summary>
        public void SetWriter(IRecordingWriter writer)
        {
            this.writer = writer;
            parser = new Radical7SerialParser();
            RegisterChannels();
        }

        public void Initialize()
        {
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void ReStart()
        {
            // Depends on SetWriter having created the parser; before that, parser is null.
            parser.Reset();
        }

        public void Parse(SerializedPackage package)
        {
            // DeviceClock.Now is used for lines that carry no readable time and to fix the
            // parser's device-to-host offset.
            List<Radical7Packet> packets = parser.Parse(0, package.Data, DeviceClock.Now);
            packets.ForEach(WritePacket);
            // Only raises the status to Online; nothing in Parse sets it back.
            if (status != OnlineStatus.Online && packets.Count > 0)
            {
                SetStatus(OnlineStatus.Online, string.Empty);
            }
        }

        public void Parse(JsonSerializedPackage package)
        {
        }

        public void SetStatus(OnlineStatus value, string message)
        {
            // The message is stored even when the status does not change, but the event fires only
            // on a real change.
            StatusMessage = message;
            if (status != value)
            {
                OnlineStatus oldStatus = status;
                status = value;
                // Copying the handler to a local keeps a concurrent unsubscribe from nulling it
                // between the check and the call.
                EventHandler<OnlineStatusChangeEventArgs> handler = StatusChanged;
                if (handler != null)
                {
                    handler(this, new OnlineStatusChangeEventArgs(this, message, oldStatus, status, -1));
                }
            }
        }

        /// <summary>
        /// Each packet produces one sample on each of the three channels, all with the packet's
        /// timestamp.
        /// </summary>
        private void WritePacket(Radical7Packet packet)
        {
            WriteSample(channelIndexes[saturationType], packet.SpO2, packet.TimeStamp);
            WriteSample(channelIndexes[pulseType], packet.BPM, packet.TimeStamp);
            WriteSample(channelIndexes[pulsationIndexType], packet.PI, packet.TimeStamp);
        }

        private void WriteSample(int channel, double value, DateTime time)
        {
            // Lets the writer decide when a session break is due before the sample is written.
            if (writer.NeedsNewSession(channel))
            {
                writer.CreateNewSession(channel, time, false);
            }
            writer.WriteSampleAndHoldData(channel, value, time);
        }

        private void RegisterChannels()
        {
            // The template is built from this device's TypeID and serial, so channel sources carry
            // both.
            MasimoUtilities.CreateRecordingTemplate(TypeID, Serial).Channels.ToList().ForEach(RegisterChannel);
        }

        private void RegisterChannel(ChannelTemplate template)
        {
            RegisterChannel(template.Type.FullType, template);
        }

        private void RegisterChannel(string key, ChannelTemplate template)
        {
            // Every channel gets the same 30-second new-session and 5-second append intervals; a
            // null template is skipped and receives no index.
            SampleAndHoldInfo info = new SampleAndHoldInfo
            {
                NewSessionInterval = TimeSpan.FromSeconds(30d),
                NewSessionAppendInterval = TimeSpan.FromSeconds(5d)
            };
            if (template != null)
            {
                int index = writer.WriteChannelInfo(template, true, info);
                channelIndexes.Add(key, index);
            }
        }
    }
}

/*
 * Turns a stream of device packets into recorded device events and markers on a background thread.
 * AddPacket keeps only the packet types this class handles, queues them and signals the worker.
 * ProcessThread drains the queue and sends each packet to a handler by type. The handlers keep
 * state that later packets need: serial port and channel info, the latest settings timestamp and
 * the last reported battery level. Results go through RecordingWriter, which must be set before
 * packets arrive or their events are dropped. StartProcessor must run before queued packets are
 * processed, and StopProcessor or Dispose ends the worker.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.DeviceSupport.Common;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;

namespace QuadeZo.QuadeZo.Common
{
    public class LorvitorOnlineDeviceEventManager : IDisposable
    {
        #region Static

        private static readonly ILog Log = LogManager.GetLogger(typeof (LorvitorOnlineDevice));

        #endregion

        #region Fields

        /// <summary>
        /// Volatile because the caller's thread writes it and the processor thread reads it as its
        /// loop condition.
        /// </summary>
        private volatile bool _keepRunning;

        private Thread _processorThread;
        /// <summary>
        /// Last battery level that produced a Battery event. It starts at 1000, so the first
        /// reported level below 991 raises an event at once.
        /// </summary>
        private uint _current_battery = 1000;

        /// <summary>
        /// DateTime.MinValue means no Timestamp packet has arrived yet; Connect and Disconnect
        /// packets are ignored until one does.
        /// </summary>
        private DateTime _settings_timestamp = DateTime.MinValue;
        
        /// <summary>
        /// Keyed by channel id and filled only on the processor thread; the first packet for a
        /// channel wins and later duplicates are ignored.
        /// </summary>
        private readonly Dictionary<int, LorvitorPacketSerialPortInfo> _serial_ports = new Dictionary<int, LorvitorPacketSerialPortInfo>();
        private readonly Dictionary<int, LorvitorPacketChannelInfo> _ch_info = new Dictionary<int, LorvitorPacketChannelInfo>();
        /// <summary>
        /// Replaced on every StartProcessor call, so packets queued before a restart are left in
        /// the discarded collection.
        /// </summary>
        private BlockingCollection<LorvitorPacket> _packetQueue = new BlockingCollection<LorvitorPacket>();

        /// <summary>
        /// Wakes the worker early from its one-second wait when a packet is added or a stop is
        /// requested.
        /// </summary>
        private readonly AutoResetEvent _newpacketEvent = new AutoResetEvent(false);

        #endregion

        #region Constructors

        public LorvitorOnlineDeviceEventManager() { }

        #endregion

        #region Properties

        public IRecordingWriter RecordingWriter { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Packet types outside the listed set are dropped silently; every type the list accepts
        /// has a case in Process.
        /// </summary>
        public void AddPacket(LorvitorPacket packet)
        {
            if (packet.PacketType.In(LorvitorPacketTypes.LorvitorPacket_DeviceState, 
                LorvitorPacketTypes.LorvitorPacket_Timestamp,
                LorvitorPacketTypes.LorvitorPacket_Connect, 
                LorvitorPacketTypes.LorvitorPacket_Disconnect, 
                LorvitorPacketTypes.LorvitorPacket_SerialPortInfo,
                LorvitorPacketTypes.LorvitorPacket_Event,
                LorvitorPacketTypes.LorvitorPacket_BinaryLargeObject,
                LorvitorPacketTypes.LorvitorPacket_AmplifierConfiguration,
                LorvitorPacketTypes.LorvitorPacket_ChannelInfo))
            {
                _packetQueue.Add(packet);
                // The worker only reaches its wait after the queue is empty. Setting the event
                // lets it resume at once rather than after the full second.
                _newpacketEvent.Set();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The BinaryLargeObject case is passed straight to DataPacketUtils together with the
        /// current RecordingWriter, which may be null.
        /// </summary>
        private void Process(LorvitorPacket p)
        {
            switch (p.PacketType)
            {
                case LorvitorPacketTypes.LorvitorPacket_DeviceState: HandleDeviceState(p); break;
                case LorvitorPacketTypes.LorvitorPacket_Timestamp: HandleTimestamp(p); break;
                case LorvitorPacketTypes.LorvitorPacket_Connect: HandleConnect(p); break;
                case LorvitorPacketTypes.LorvitorPacket_Disconnect: HandleDisconnect(p); break;
                case LorvitorPacketTypes.LorvitorPacket_Event: HandleEvent(p); break;
                case LorvitorPacketTypes.LorvitorPacket_SerialPortInfo: HandleSerialPort(p); break;
                case LorvitorPacketTypes.LorvitorPacket_BinaryLargeObject:
                    BraneRix.DataEngine.DeviceSupport.Common.DataPacketUtils.ProcessBinaryLargeObject(RecordingWriter, p); break;
                case LorvitorPacketTypes.LorvitorPacket_AmplifierConfiguration: HandleAmplifierConfig(p); break;
                case LorvitorPacketTypes.LorvitorPacket_ChannelInfo: HandleChannelInfo(p); break;
            }
        }

        public void StartProcessor()
        {
            Log.Info("Starting online event processor.");

            // A running worker is stopped first, so only one processor thread exists at a time.
            if (_processorThread != null
                && _processorThread.IsAlive)
            {
                StopProcessor();
            }

            _keepRunning = true;
            _packetQueue = new BlockingCollection<LorvitorPacket>();
            _processorThread = new Thread(ProcessThread);
            _processorThread.Start();
        }

        public void StopProcessor()
        {
            Log.Info("Stopping online event processor.");

            _keepRunning = false;
            _newpacketEvent.Set();

            if (_processorThread != null
                && _processorThread.IsAlive)
            {
                // Waits one second for a clean exit. After that the thread is aborted and the
                // reference is cleared. On a clean join the dead thread stays referenced, which
                // StartProcessor tolerates because it checks IsAlive.
                if (!_processorThread.Join(1000))
                {
                    _processorThread.Abort();
                    _processorThread = null;
                }
            }
        }

        private void ProcessThread()
        {
            try
            {
                while (_keepRunning)
                {
                    LorvitorPacket packet;
                    // Takes packets with a 10 ms timeout until the queue stays empty for that
                    // long, then falls through to the event wait.
                    while (_packetQueue.TryTake(out packet, 10))
                    {
                        try
                        {
                            Process(packet);
                        }
                        catch (ThreadAbortException)
                        {
                            // An abort is rethrown so it reaches the outer handler and ends the
                            // loop instead of being logged as a per-packet error.
                            throw;
                        }
                        catch (Exception e)
                        {
                            // Any other failure affects only this packet; the loop goes on with
                            // the next one.
                            Log.Error("Process Thread", e);
                        }
                    }

                    // The result is ignored. Either a signal or the one-second timeout loops back
                    // to recheck _keepRunning and drain the queue.
                    _newpacketEvent.WaitOne(1000);
                }
            }
            catch (ThreadAbortException)
            {
                Log.Info("Thread ended.");
            }
            catch (Exception e)
            {
                Log.Error("Process Thread", e);
            }
        }

        #region Serial Port & Connect/Disconnect Processing

        private void HandleChannelInfo(LorvitorPacket pkt)
        {
            LorvitorPacketChannelInfo channelInfo = pkt as LorvitorPacketChannelInfo;
            // A failed cast or an already known ChannelId leaves the map unchanged.
            if (channelInfo == null || _ch_info.ContainsKey(channelInfo.ChannelId))
                return;

            _ch_info.Add(channelInfo.ChannelId, channelInfo);
        }

        /// <summary>
        /// Update the internal list of serial ports.
        /// </summary>
        private void HandleSerialPort(LorvitorPacket pkt)
        {
            LorvitorPacketSerialPortInfo serialPacket = pkt as LorvitorPacketSerialPortInfo;
            if (serialPacket == null || _serial_ports.ContainsKey((int)serialPacket.ChannelId))
            {
                return;
            }

            _serial_ports.Add((int)serialPacket.ChannelId, serialPacket);
        }

        private void HandleEvent(LorvitorPacket pkt)
        {
            LorvitorPacketEvent evt = pkt as LorvitorPacketEvent;
            if (evt == null)
            {
                return;
            }

            // The numeric event code is cast to DeviceEventType, and its name becomes the recorded
            // event text.
            Create_Device_Event(FromDeviceMicroseconds(evt.Timestamp), ((DeviceEventType)evt.EventType).ToString(), evt.Message);
        }

        private void HandleDeviceState(LorvitorPacket pkt)
        {
            LorvitorPacketDeviceState state = pkt as LorvitorPacketDeviceState;
            if (state == null)
            {
                return;
            }

            // Debug output only. It logs the device time and how many seconds DeviceClock.Now is
            // ahead of it, using the Unix-microsecond conversion rather than
            // FromDeviceMicroseconds.
            Log.DebugFormat("Packet Latency: {0} uS System offset {1} uS",
                DateTimeUtils.ConvertUnixMicrosecondDateTimeToDateTime(state.DeviceTime),
                (DeviceClock.Now - DateTimeUtils.ConvertUnixMicrosecondDateTimeToDateTime(state.DeviceTime)).TotalSeconds);

            // Reports only changes of at least 10 units. For example, levels 85, 80 and 75 after
            // the initial 1000 give events for 85 (change 915) and 75 (change 10 from 85), but not
            // for 80 (change 5).
            if (Math.Abs((long)_current_battery - state.BatteryLevel) > 9)
            {
                Create_Device_Event(FromDeviceMicroseconds(state.DeviceTime), DeviceEventType.Battery.ToString(), state.BatteryLevel.ToString() + " M");
                _current_battery = state.BatteryLevel;
            }

            // Each test needs every bit of the flag to be set, not just any of them. One combined
            // Impedance event covers whichever of the three flags are present.
            if ((state.State & (uint)QuadeZotateFlags.Impedance_KillSwitches) == (uint)QuadeZotateFlags.Impedance_KillSwitches
                || (state.State & (uint)QuadeZotateFlags.Impedance_KillSwitches2) == (uint)QuadeZotateFlags.Impedance_KillSwitches2
                || (state.State & (uint)QuadeZotateFlags.Impedance_KillSwitches3) == (uint)QuadeZotateFlags.Impedance_KillSwitches3)
            {
                HandleImpedanceEvent(state);
            }

            if ((state.State & (uint)QuadeZotateFlags.LowPower) ==
                (uint)QuadeZotateFlags.LowPower)
            {
                Create_Device_Event(FromDeviceMicroseconds(state.DeviceTime), DeviceEventType.LowPower.ToString(), string.Empty);
            }

            if ((state.State & (uint)QuadeZotateFlags.Overheat) ==
                (uint)QuadeZotateFlags.Overheat)
            {
                Create_Device_Event(FromDeviceMicroseconds(state.DeviceTime), DeviceEventType.Overheat.ToString(), string.Empty);
            }
        }

        private void HandleImpedanceEvent(LorvitorPacketDeviceState state)
        {
            StringBuilder message = new StringBuilder();

            if ((state.State & (uint)QuadeZotateFlags.Impedance_KillSwitches) ==
                (uint)QuadeZotateFlags.Impedance_KillSwitches)
            {
                // Matching flags append their strings in a fixed order. Trailing commas are
                // trimmed from the joined text before it is recorded.
                message.Append(Lorvitor.CommonStrings.Strings.ImpedanceKillSignalLeak);
            }

            if ((state.State & (uint)QuadeZotateFlags.Impedance_KillSwitches2) ==
                (uint)QuadeZotateFlags.Impedance_KillSwitches2)
            {
                message.Append(Lorvitor.CommonStrings.Strings.ImpedanceKillRef1);
            }

            if ((state.State & (uint)QuadeZotateFlags.Impedance_KillSwitches3) ==
                (uint)QuadeZotateFlags.Impedance_KillSwitches3)
            {
                message.Append(Lorvitor.CommonStrings.Strings.ImpedanceKillRef2);
            }

            Create_Device_Event(FromDeviceMicroseconds(state.DeviceTime), DeviceEventType.Impedance.ToString(), message.ToString().TrimEnd(','));
        }

        private void HandleTimestamp(LorvitorPacket pkt)
        {
            LorvitorPacketTimestamp ts = pkt as LorvitorPacketTimestamp;
            if (ts != null)
            {
                // Only the latest value is kept. Connect and Disconnect events use this time
                // instead of a time from their own packets.
                _settings_timestamp = FromDeviceMicroseconds(ts.Time);
            }
        }

        private void HandleConnect(LorvitorPacket pkt)
        {
            LorvitorPacketConnected evt = pkt as LorvitorPacketConnected;
            if (evt == null || _settings_timestamp == DateTime.MinValue)
                return;

            // The connect is recorded only if SerialPortInfo for the source channel arrived
            // earlier; the event message is that port's DeviceType.
            if (!_serial_ports.ContainsKey(evt.ChannelIdFrom))
                return;


            Create_Device_Event(_settings_timestamp,
                DeviceEventType.Connect.ToString(),
                _serial_ports[evt.ChannelIdFrom].DeviceType);
        }

        private void HandleDisconnect(LorvitorPacket pkt)
        {
            LorvitorPacketDisconnected evt = pkt as LorvitorPacketDisconnected;
            if (evt == null || _settings_timestamp == DateTime.MinValue)
                return;

            // Same rules as HandleConnect: both a settings timestamp and known serial port info
            // for the source channel are required.
            if (!_serial_ports.ContainsKey(evt.ChannelIdFrom))
                return;


            Create_Device_Event(_settings_timestamp,
                DeviceEventType.Disconnect.ToString(),
                _serial_ports[evt.ChannelIdFrom].DeviceType);
        }

        private void Create_Device_Event(DateTime ts, string deviceEvent, string message)
        {
            // Without a writer the event is discarded, not buffered.
            if (RecordingWriter == null)
            {
                return;
            }

            PropertyBag p = new PropertyBag();
            p["Event"] = deviceEvent;
            p["Message"] = message;

            RecordingWriter.WriteEvent(DeviceEvent.ToMarker(ts, p));
        }

        #endregion

        private void HandleAmplifierConfig(LorvitorPacket pkt)
        {
            // Packets of type AmplifierConfiguration are handled only if they are
            // LorvitorPacketChannelReferences; anything else returns here.
            LorvitorPacketChannelReferences refPkt = pkt as LorvitorPacketChannelReferences;
            if (refPkt == null || RecordingWriter == null)
                return;

            string on = string.Empty;
            string off = string.Empty;
            DateTime dt = DateTime.MinValue;
            foreach (var r in refPkt.References)
            {
                // References to channels with no earlier ChannelInfo are skipped, so the channel
                // must be described before its reference change.
                if (_ch_info.ContainsKey(r.ChannelId))
                {
                    LorvitorPacketChannelInfo chInfo = _ch_info[r.ChannelId];
                    if (dt == DateTime.MinValue)
                    {
                        // The marker time is the writer's current time for the first known channel
                        // in the packet, not a device timestamp.
                        dt = RecordingWriter.GetChannelCurrentTime(r.ChannelId);
                    }

                    // Only OnOff == 1 counts as on; every other value lists the channel under off.
                    if (r.OnOff == 1)
                    {
                        on += "," + chInfo.Label + ":Ref";
                    }
                    else
                    {
                        off += "," + chInfo.Label + ":Ref";
                    }
                }
            }

            // No known channel in the packet means no marker is written.
            if (dt == DateTime.MinValue)
            {
                return;
            }

            // The marker spans one second, starting at the channel time found above.
            Marker marker = new Marker(new Period(dt, dt.AddSeconds(1)), FullTypes.Technician.Rereference);
            marker.Properties.Add("Description", string.Format(Strings.ReferenceUpdateDescription, off.TrimEnd(','), on.TrimEnd(',')));
            marker.Properties.Add("Tags", string.Empty);
            marker.Properties.Add("Notes", string.Empty);

            RecordingWriter.WriteEvent(marker);

        }

        private static DateTime FromDeviceMicroseconds(ulong microseconds)
        {
            // Device time counts microseconds from Device_TimeOffset. For example, 1,500,000
            // becomes 1.5 seconds after that offset.
            return LorvitorDeviceConstants.Device_TimeOffset.AddSeconds(microseconds * 1e-06);
        }

        #endregion

        #region IDisposable Support

        public void Dispose()
        {
            // Dispose only stops the worker thread.
            StopProcessor();
        }

        #endregion
    }
}

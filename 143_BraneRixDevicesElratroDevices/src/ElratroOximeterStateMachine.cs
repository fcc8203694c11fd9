/*
 * Converts decoded oximeter packets into timestamped channel samples and device events. Process
 * anchors a local start time on the wall-clock time of the first batch. Each packet then advances
 * a packet counter, and a sample's timestamp is the start time plus the packet count divided by
 * the sample rate. The device's 14-bit time counter is compared between packets to detect losses:
 * a single missing packet is filled with duplicates, while larger gaps halt output until
 * consecutive packets return, and then the count is corrected and new sessions are opened. Reset
 * clears all of this and raises StateMacineReset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.Devices.ElratroDevices
{
    public class ElratroOximeterStateMachine
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (ElratroOximeterStateMachine));

        public event EventHandler<ElratroDeviceEventsAddedArgs> EventAdded;
        public event EventHandler StateMacineReset;

        public class ElratroDeviceEventsAddedArgs : EventArgs
        {
            public ElratroDeviceEventsAddedArgs(MarkerType eventType, DeviceEventType deviceEventType, DateTime timeStamp, string comment)
            {
                EventType = eventType;
                DeviceEventType = deviceEventType;
                TimeStamp = timeStamp;
                Comment = comment;
            }

            public MarkerType EventType { get; set; }
            public DeviceEventType DeviceEventType { get; set; }
            public DateTime TimeStamp { get; set; }
            public string Comment { get; set; }
        }

        private DateTime mTimeOfLastSample;
        private bool mFirstSample;
        private uint mStartTimeCounter;
        private bool mBatteryLowEventSent;
        /// <summary>
        /// Counts consecutive low-battery packets, so a single glitch cannot raise the event.
        /// </summary>
        private uint mBatteryLowTransitionCount;
        private bool mSensorDisconnectSent;
        private bool mSensorFaultSent;
        private DateTime mLastSampleTimestamp;
        private long mPacketCount;
        private DateTime mLocalStartTimestamp;
        /// <summary>
        /// Seconds between pulse samples, 4/12, giving a fallback rate of 3 samples per second when
        /// no SpO2 channel is mapped.
        /// </summary>
        private readonly double mPulseEventInterval;
        private readonly IRecordingWriter mWriter;
        private readonly Dictionary<int, int> mMapping;
        /// <summary>
        /// Counter of the last packet seen, whether used or skipped; packet gaps are measured from
        /// it.
        /// </summary>
        private uint mPreviousTimeCounter;
        private uint mFirmwareVersion;
        /// <summary>
        /// True while packets are skipped after a gap of more than two, until two consecutive
        /// counters arrive.
        /// </summary>
        private bool mMissedSample;
        /// <summary>
        /// Counter of the last packet actually written; it is used to count how many samples a gap
        /// covered.
        /// </summary>
        private uint mLastPacketTimeCounter;

        public uint FirmwareVersion
        {
            get { return mFirmwareVersion; }
        }

        public ElratroOximeterStateMachine(IRecordingWriter writer, Dictionary<int, int> mapping)
        {
            mWriter = writer;
            mMapping = mapping;
            mPulseEventInterval = 4.0 / 12.0;
            // No handler is attached yet while the constructor runs, so this first reset reaches
            // no subscriber.
            Reset();
        }

        public void Reset()
        {
            mFirstSample = true;
            mLastSampleTimestamp = DateTime.MinValue;
            mLocalStartTimestamp = DateTime.MinValue;
            mPacketCount = 0;
            mBatteryLowTransitionCount = 0;
            mBatteryLowEventSent = false;
            mSensorDisconnectSent = false;
            mSensorFaultSent = false;
            mPreviousTimeCounter = 0;
            mMissedSample = false;
            mLastPacketTimeCounter = 0;
            StateMacineReset?.Invoke(this, EventArgs.Empty);
        }

        public void Process(List<Elratro3150Packet> packets, DateTime timeStamp, int unprocessedFramesInParser)
        {
            var tempTimestamp = timeStamp;
            // A wall-clock jump of more than 300 s since the last sample resets the state, which
            // also resets the parser and starts the timeline again.
            if (mLastSampleTimestamp != DateTime.MinValue)
            {
                if ((timeStamp - mLastSampleTimestamp).TotalSeconds > 300)
                {
                    log.Info( "Detected large time jump in ElratroOximeterStateMachine.Process, resetting");
                    Reset();
                }
            }


            if (mLocalStartTimestamp == DateTime.MinValue)
            {
                // Backs the start time off by the duration of every frame in this batch, counting
                // the complete packets plus those still in the parser: 2 packets and 10 leftover
                // frames cover 60 frames / FrameRate seconds.
                var totalTime = (packets.Count*25 + unprocessedFramesInParser)/ElratroUtilities.FrameRate;
                // Setting the start time based on the timestamp of the first packet minus the total amount of
                // seconds of the packets (the seconds of the first packet will be added later on).
                mLocalStartTimestamp = timeStamp.AddSeconds(-totalTime);
            }

            if (packets.Count > 0)
            {
                // The wall-clock time at which the last complete packet ended, found by removing
                // the leftover frames' duration from the arrival time.
                var lastPacketTime = tempTimestamp.AddSeconds(-(unprocessedFramesInParser / ElratroUtilities.FrameRate));
                foreach (var packet in packets)
                {

                    if (mFirstSample)
                    {
                        mTimeOfLastSample = mLocalStartTimestamp;
                        mPacketCount = 0;
                        mStartTimeCounter = packet.TimeCounter;
                    }
                    ProcessPacket(packet, lastPacketTime);
                    // This is updated for skipped packets too, so each difference is measured
                    // against the packet just before.
                    mPreviousTimeCounter = packet.TimeCounter;


                    mFirmwareVersion = packet.FirmwareVersion;
                }

                tempTimestamp = tempTimestamp.AddSeconds(-(unprocessedFramesInParser / ElratroUtilities.FrameRate));

                foreach (var srate in mMapping)
                {
                    // Each mapped channel receives this end-of-batch time as a timing reference.
                    mWriter.AddTimestamp(tempTimestamp, srate.Value);
                }
            }


        }

        /// <summary>
        /// Decides from the time-counter step whether to write, pad or skip this packet, then
        /// writes SpO2, SpO2_BB, pulse and pleth at a timestamp derived from the packet count and
        /// raises any status events. The first packet after a reset opens a session on every
        /// channel at the local start time.
        /// </summary>
        private void ProcessPacket(Elratro3150Packet packet, DateTime lastPacketTime)
        {
            // Start Lorvitor Session
            if (mFirstSample)
            {
                mStartTimeCounter = packet.TimeCounter;

                foreach (var srate in mMapping)
                {
                    mWriter.CreateNewSession(srate.Value, mLocalStartTimestamp);
                }

            }

            // Check for a missed package
            var difference = TimeDifference(mPreviousTimeCounter, packet.TimeCounter);

            // While recovering, every packet is dropped until two consecutive counters arrive.
            if (mMissedSample && difference != 1)
            {
                return;
            }

            if (difference > 2 && !mFirstSample)
            {
                mMissedSample = true;
                log.DebugFormat("Packetcount {0}, Trying to fix first package.", difference);
                return;
            }
            // A step of 2 means exactly one packet was lost. The count advances by 2, each value
            // is written twice, and the pleth gap is filled with a flat run of the packet's first
            // sample before its real samples.
            if (difference == 2 && !mFirstSample)
            {
                // Add dummy samples, since we missed one sample, before sending data.

                // Send two dummy samples, just to be sure
                mPacketCount += 2;
                mLastPacketTimeCounter = packet.TimeCounter;
                mLastSampleTimestamp = mLocalStartTimestamp.AddSeconds(mPacketCount/GetCurrentSampleRate());
                Process_SpO2(packet.SpO2, mLastSampleTimestamp);
                Process_SpO2(packet.SpO2, mLastSampleTimestamp);
                Process_BB(packet.SpO2_BB, mLastSampleTimestamp);
                Process_BB(packet.SpO2_BB, mLastSampleTimestamp);
                Process_Pulse(packet.Pulse, mLastSampleTimestamp);
                Process_Pulse(packet.Pulse, mLastSampleTimestamp);

                if (packet.Pleth.Length > 0)
                {
                    Process(Enumerable.Repeat(packet.Pleth[0], packet.Pleth.Length).ToArray(), mLastSampleTimestamp);
                    Process(packet.Pleth, mLastSampleTimestamp);
                }

                Process(packet);
                
                return;
            }

            // Recovery: numSamples is the counter distance from the last written packet. From 100,
            // with 103 skipped and then 104 arriving, numSamples is 4 and the count grows by 3,
            // because the else branch's increment is not applied here.
            if (mMissedSample && difference == 1)
            {
                // We have found the missing sample

                // Correct last Packetcount issues
                var numSamples = TimeDifference(mLastPacketTimeCounter, packet.TimeCounter);
                mPacketCount += numSamples - 1;

                // Correct last timestamp issues
                var correctedLastPacketTime = mLocalStartTimestamp.AddSeconds(mPacketCount/GetSampleRate());

                log.Debug($"{mLastPacketTimeCounter} -> {packet.TimeCounter}, previous: {mPreviousTimeCounter}, start: {mLocalStartTimestamp}");
                log.Debug($"samples: {numSamples}, corrected: {correctedLastPacketTime}, total: {mPacketCount}");

                // When the corrected time is more than 20 s away from the wall-clock estimate, the
                // timeline is re-anchored there and the count restarts at 0.
                if (Math.Abs((correctedLastPacketTime - lastPacketTime).TotalSeconds) > 20)
                {
                    log.Debug( $"{lastPacketTime}, {difference}");
                    correctedLastPacketTime = lastPacketTime;

                    mPacketCount = 0;
                    mLocalStartTimestamp = correctedLastPacketTime;
                }


                foreach (var srate in mMapping)
                {
                    mWriter.CreateNewSession(srate.Value, correctedLastPacketTime);
                }
                mMissedSample = false;
            }
            else
            {
                mPacketCount ++;
            }
            
            mLastPacketTimeCounter = packet.TimeCounter;
            // Sample time is the start time plus count / rate: at 3 samples per second, a count of
            // 6 lands 2 s after the start.
            mLastSampleTimestamp = mLocalStartTimestamp.AddSeconds(mPacketCount / GetCurrentSampleRate());
            Process_SpO2(packet.SpO2, mLastSampleTimestamp);
            Process_BB(packet.SpO2_BB, mLastSampleTimestamp);
            Process_Pulse(packet.Pulse, mLastSampleTimestamp);
            Process(packet.Pleth, mLastSampleTimestamp);

            Process(packet);
            
            mFirstSample = false;
        }

        /// <summary>
        /// https://stackoverflow.com/questions/3654943/check-if-an-integer-comes-after-another-integer-considering-rollover
        /// </summary>
        private uint TimeDifference(uint now, uint other)
        {
            // Treats the counter as wrapping: from now 16380 to other 2 this gives 2 + (16383 -
            // 16380) = 5. Without wrapping it is a plain subtraction, so equal counters give 0.
            if (now > other)
            {
                return other + (16383u - now);
            }
            else
            {
                return other - now;
            }
        }

        /// <summary>
        /// Used only for the recovery correction; regular timestamps use GetCurrentSampleRate. Both
        /// read the rate of the SpO2 channel, index 0, when it is mapped.
        /// </summary>
        private double GetSampleRate()
        {
            if (mMapping.ContainsKey(0))
            {
                return mWriter.GetSamplingRate(mMapping[0]);
            }
            else
            {
                return 1 / mPulseEventInterval;
            }
        }

        private double GetCurrentSampleRate()
        {
            if (mMapping.ContainsKey(0))
            {
                return mWriter.GetChannelCurrentSamplingRate(mMapping[0]);
            }
            else
            {
                return 1 / mPulseEventInterval;
            }
        }


        private void Process(double[] data, DateTime timestamp)
        {
            Process(3, data, timestamp);
        }

        private void Process_SpO2(uint spo2, DateTime timestamp)
        {
            // Values above 100 are written as 0; a pulse above 400 is handled the same way.
            spo2 = spo2 > 100 ? 0 : spo2;
            Process(0, new double[] { spo2 }, timestamp);
        }

        private void Process_BB(uint spo2_bb, DateTime timestamp)
        {
            spo2_bb = spo2_bb > 100 ? 0 : spo2_bb;
            Process(1, new double[] { spo2_bb }, timestamp);
        }

        private void Process_Pulse(uint pulse, DateTime timestamp)
        {
            pulse = pulse > 400 ? 0 : pulse;
            Process(2, new double[] { pulse }, timestamp);
        }

        /// <summary>
        /// Writes only to mapped channels, and opens a session at this sample's time when the
        /// writer reports that one is needed.
        /// </summary>
        private void Process(int channelIndex, double[] data, DateTime timestamp)
        {
            if (mMapping.ContainsKey(channelIndex))
            {
                var id = mMapping[channelIndex];
                if (mWriter.NeedsNewSession(id))
                {
                    mWriter.CreateNewSession(id, timestamp);
                }
                mWriter.WriteChannelData(id, data);
            }
        }

        private void Process(Elratro3150Packet packet)
        {
            // Battery Low
            if (packet.BatteryLow && !mBatteryLowEventSent)
            {
                // make sure that battery low was not a glitch by counting the number of times this value
                // changes in succession
                mBatteryLowTransitionCount++;
                // The event fires on the 11th consecutive low packet. Any packet that is not low,
                // or any packet after the event was sent, sets the counter back to 0.
                if (mBatteryLowTransitionCount > 10)
                {
                    AddDeviceEvent(FullTypes.Device.Warning, DeviceEventType.OximeterBatteryLow, Strings.BatteryLow, mLastSampleTimestamp);
                    mBatteryLowTransitionCount = 0;
                    mBatteryLowEventSent = true;
                }
            }
            else
            {
                mBatteryLowTransitionCount = 0;
            }

            // Sensor Disconnected
            if (packet.SensorDisconnected && !mSensorDisconnectSent)
            {
                // This warning is sent once per reset, and the sensor fault check below raises the
                // same event type and text.
                AddDeviceEvent(FullTypes.Device.Warning, DeviceEventType.OximeterProbeNotOnFinger, Strings.ProbeNotOnFinger, mLastSampleTimestamp);
                mSensorDisconnectSent = true;
            }

            // Sensor Fault
            if (packet.SensorFault && !mSensorFaultSent)
            {
                AddDeviceEvent(FullTypes.Device.Warning, DeviceEventType.OximeterProbeNotOnFinger, Strings.ProbeNotOnFinger, mLastSampleTimestamp);
                mSensorFaultSent = true;
            }
        }

        private void AddDeviceEvent(MarkerType type, DeviceEventType eventType, string commentEntry, DateTime timestamp)
        {
            EventAdded?.Invoke(this, new ElratroDeviceEventsAddedArgs(type, eventType, timestamp, commentEntry));
        }

    }
}

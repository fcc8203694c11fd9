/*
 * Turns a raw byte stream from the RespSense sensor into channel samples and device events for an
 * IRecordingWriter. Construction registers three channels with the writer and maps packet ids
 * 240–242 to their channel ids. Each ProcessPackage call appends bytes to a buffer,
 * ProcessStreamInternal cuts checksum-checked frames out of it into a queue, and WriteQueue drains
 * the queue, writing samples for mapped ids and events for ids 248 and 243. Unused bytes carry
 * over to the next call unless more than 20 remain. No locking guards the buffer, queue or event
 * trackers.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using System.Linq;
using Lorvitor.CommonStrings;

namespace BraneRix.Devices.ElratroDevices
{
    public class ElratroRespSenseSerialDecoder : IQuadeZoerialDeviceDecoder
    {
        /// <summary>
        /// Packet ids are read from byte 2 of a frame; these three map to the channels registered
        /// in Initialize.
        /// </summary>
        const int CO2_PID = 240;
        const int ResRate_PID = 241;
        const int Waveform_PID = 242;
        private readonly string m_DeviceId;
        private readonly string m_DeviceSerial;
        /// <summary>
        /// Holds bytes not yet framed, including a partial frame left over from the previous
        /// package.
        /// </summary>
        private readonly List<byte> m_PacketBuffer = new List<byte>(100);
        private readonly Dictionary<int, int> m_PidsToChannelIdMappings = new Dictionary<int, int>();
        /// <summary>
        /// The timestamp of the latest package; every frame found during that call is stamped with
        /// it.
        /// </summary>
        private DateTime m_PacketTimeStamp = DateTime.MinValue;
        private readonly Queue<QueuedPacket> m_CompleteFrameQueue = new Queue<QueuedPacket>();
        /// <summary>
        /// The last tag seen for id 243 and for id 248, kept apart and used to suppress repeated
        /// events; both start at 0.
        /// </summary>
        private int m_LastInfoEventId;
        private int m_LastWarningEventId;
        private readonly IRecordingWriter m_Writer;

        public ElratroRespSenseSerialDecoder(Lorvitor.ComponentModel.IRecordingWriter writer, string deviceId, string deviceSerial)
        {
            this.m_DeviceId = deviceId;
            this.m_DeviceSerial = deviceSerial;
            this.m_Writer = writer;
            Initialize();
        }

        public string DeviceID
        {
            get
            {
                return this.m_DeviceId;
            }
        }

        public string Name
        {
            get
            {
                return "Elratro Respiratory Sense Serial Decoder";
            }
        }

        public void Initialize()
        {
            // Each lookup below must find its label in this template, or First throws
            // InvalidOperationException. Calling Initialize again registers nothing new, because
            // EnsureChannelCreated skips ids already mapped.
            var recordingTemplate = ElratroUtilities.CreateCapnographyRecording(this.m_DeviceId, this.m_DeviceSerial);

            EnsureChannelCreated(CO2_PID, recordingTemplate.Channels.First(a => a.Label == "CO2"));
            EnsureChannelCreated(ResRate_PID, recordingTemplate.Channels.First(a => a.Label == Strings.Label_Resp_Rate + "CO2"));
            EnsureChannelCreated(Waveform_PID, recordingTemplate.Channels.First(a => a.Label == Strings.Label_CO2Waveform + "CO2"));
        }

        private void EnsureChannelCreated(int pid, ChannelTemplate channelTemplate)
        {
            // Only the first call for an id asks the writer for a channel; the channel id the
            // writer returns is what later writes use.
            if (m_PidsToChannelIdMappings.ContainsKey(pid))
            {
                return;
            }

            // The channel is registered as sample-and-hold with a 20 s new-session interval and a
            // 1 s append interval.
            var sampleHoldInfo = new SampleAndHoldInfo
                {
                    NewSessionInterval = TimeSpan.FromSeconds(20),
                    NewSessionAppendInterval = TimeSpan.FromSeconds(1)
                };
            var channelId = m_Writer.WriteChannelInfo(channelTemplate, true, sampleHoldInfo);
            m_PidsToChannelIdMappings.Add(pid, channelId);
        }

        /// <summary>
        /// packageID is not read. A MinValue timestamp drops the whole package before buffering, so
        /// its bytes never join the stream.
        /// </summary>
        public void ProcessPackage(int packageID, byte[] data, DateTime timeStamp)
        {
            if (timeStamp == System.DateTime.MinValue)
            {
                return;
            }
            this.m_PacketBuffer.AddRange(data);
            this.m_PacketTimeStamp = timeStamp;
            ProcessStreamInternal();
            // Runs after parsing so frames are written in the order they were found.
            this.WriteQueue();
            // More than 20 unconsumed bytes, such as noise with no valid frame, are discarded so
            // the buffer stays bounded.
            if (this.m_PacketBuffer.Count > 20)
            {
                this.m_PacketBuffer.Clear();
            }
        }

        private void WriteQueue()
        {
            if (this.m_CompleteFrameQueue.Count == 0)
            {
                return;
            }
            // A mapped id writes a sample, 248 writes alarm events and 243 writes info events; any
            // other id is dequeued and dropped.
            while (this.m_CompleteFrameQueue.Count > 0)
            {
                QueuedPacket frame = this.m_CompleteFrameQueue.Dequeue();
                int pid = (int)frame.Packet[2];
                if (this.m_PidsToChannelIdMappings.ContainsKey(pid))
                {
                    this.WriteSampleData(frame, pid);
                }
                else if (pid == 248)
                {
                    this.HandleContinuousParamterEvents(frame);
                }
                else if (pid == 243)
                {
                    this.HandleInfoEvents(frame);
                }
            }
        }

        private void HandleInfoEvents(QueuedPacket frame)
        {
            var tag = (int)frame.Packet[3];
            // An event is written only when the tag differs from the previous 243 tag. Tags
            // without a case still become the last tag, so 66, 66 gives one event but 66, 0, 66
            // gives two.
            if (tag != this.m_LastInfoEventId)
            {
                switch (tag)
                {
                    case 66:
                        this.AddWarningEvent("PatientDisconnected", frame);
                        break;
                    case 77:
                        this.AddWarningEvent("SensorDisconnected", frame);
                        break;
                    case 88:
                        this.AddInformativeEvent("PowerFailureInProgress", frame);
                        break;
                    case 165:
                        this.AddWarningEvent("SystemPaused", frame);
                        break;
                    case 176:
                        this.AddInformativeEvent("SystemError", frame);
                        break;
                }
                this.m_LastInfoEventId = tag;
            }
        }

        private void HandleContinuousParamterEvents(QueuedPacket frame)
        {
            var tag = (int)frame.Packet[3];
            // Same repeat suppression as HandleInfoEvents, with its own tracker for id 248.
            if (tag != this.m_LastWarningEventId)
            {
                switch (tag)
                {
                    case 110:
                        this.AddWarningEvent("HighRespirationRateAlarm", frame);
                        break;
                    case 121:
                        this.AddWarningEvent("LowRespirationRateAlarm", frame);
                        break;
                }
                this.m_LastWarningEventId = tag;
            }
        }

        private void AddInformativeEvent(string message, QueuedPacket frame)
        {
            this.AddEvent(FullTypes.Device.Info, message, frame);
        }

        private void AddWarningEvent(string message, QueuedPacket frame)
        {
            this.AddEvent(FullTypes.Device.Warning, message, frame);
        }

        /// <summary>
        /// Writes a one-second marker starting at the frame timestamp, typed as EtCO2. EventID
        /// holds the tag in decimal and EventMessage holds the text. Nothing is written when the
        /// writer or frame is null.
        /// </summary>
        private void AddEvent(MarkerType eventType, string message, QueuedPacket frame)
        {
            if (this.m_Writer == null || frame == null)
            {
                return;
            }
            var markerProperties = new MarkerProperties();
            markerProperties.Add("EventID", Strings.EventID, frame.Packet[3].ToString());
            markerProperties.Add("EventMessage", Strings.EventMessage, message);
            this.m_Writer.WriteEvent(new Marker(new Period(frame.TimeStamp, frame.TimeStamp.AddSeconds(1.0)), eventType, SignalTypes.EtCO2, markerProperties));
        }

        private void WriteSampleData(QueuedPacket frame, int pid)
        {
            if (!this.m_PidsToChannelIdMappings.ContainsKey(pid) || frame == null || frame.Packet.Length <= 3) return;
            var channelId = this.m_PidsToChannelIdMappings[pid];
            // The raw byte 3 (0–255) is written without scaling here.
            double value = frame.Packet[3];
            // A new session is opened only when the writer reports one is needed, before the
            // sample is written.
            if (this.m_Writer.NeedsNewSession(channelId))
            {
                this.m_Writer.CreateNewSession(channelId, frame.TimeStamp, false);
            }
            this.m_Writer.WriteSampleAndHoldData(channelId, value, frame.TimeStamp);
        }

        /// <summary>
        /// A frame is a 255 marker, an id at +2, a value at +3 and a big-endian checksum at +4 and
        /// +5 that equals the sum of +2 and +3. Example: 255, b, 240, 32, 1, 16 gives stored (1
        /// &lt;&lt; 8) + 16 = 272 = 240 + 32, so a CO2 value of 32 is queued. Only the first five
        /// bytes are copied, and a marker whose checksum fails is skipped one byte at a time.
        /// </summary>
        private void ProcessStreamInternal()
        {
            if (this.m_PacketBuffer.Count < 5)
            {
                return;
            }
            int lastFrameEnd = -1;
            // Scanning needs six bytes from a marker; the inner break stops at a marker too close
            // to the end, leaving it buffered for the next package.
            for (int i = 0; i < this.m_PacketBuffer.Count - 4; i++)
            {
                if (this.m_PacketBuffer[i] == 255)
                {
                    int frameStart = i;
                    if (this.m_PacketBuffer.Count <= frameStart + 5)
                    {
                        break;
                    }
                    int storedChecksum = ((int)this.m_PacketBuffer[frameStart + 4] << 8) + (int)this.m_PacketBuffer[frameStart + 5];
                    int computedChecksum = (int)this.m_PacketBuffer[frameStart + 2] + (int)this.m_PacketBuffer[frameStart + 3];
                    if (storedChecksum == computedChecksum)
                    {
                        byte[] frame = new byte[5];
                        this.m_PacketBuffer.CopyTo(frameStart, frame, 0, 5);
                        this.m_CompleteFrameQueue.Enqueue(new QueuedPacket
                        {
                            TimeStamp = this.m_PacketTimeStamp,
                            Packet = frame
                        });
                        // Together with the loop's i++, this skips six bytes from the marker. lastFrameEnd
                        // ends up pointing past the frame, and RemoveRange drops everything up to
                        // it.
                        i += 5;
                        lastFrameEnd = i;
                    }
                }
            }
            // Bytes are only dropped once a frame has been found; lastFrameEnd is never 0 when set, so this
            // test is equivalent.
            if (lastFrameEnd > 0)
            {
                // Example: a frame at index 3 sets lastFrameEnd to 8, so indexes 0–8 are removed,
                // which covers any junk before the marker as well.
                this.m_PacketBuffer.RemoveRange(0, lastFrameEnd + 1);
            }
        }

        private sealed class QueuedPacket
        {
            public DateTime TimeStamp;
            public byte[] Packet;
        }

        public void Connected()
        {
        }

        public void Disconnected()
        {
        }

        public List<int> GetChannelIds()
        {
            // Returns a new list, so callers cannot change the mapping through it.
            return m_PidsToChannelIdMappings.Values.ToList();
        }
    }
}

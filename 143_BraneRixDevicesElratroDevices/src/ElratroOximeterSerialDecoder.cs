/*
 * Decodes one serial oximeter device for the recording pipeline. Each received package goes
 * through the shared Elratro3150Parser, and any complete packets go to
 * ElratroOximeterStateMachine. The state machine writes samples into channels through the writer
 * and the shared mMapping dictionary. Events from the state machine become device markers in the
 * recording, and its reset also resets the parser. Channels are registered with the writer once,
 * after the first package has been handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.DataEngine.DeviceSupport;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.ElratroDevices
{
    public class ElratroOximeterSerialDecoder : IQuadeZoerialDeviceDecoder
    {
        private readonly IDevice mDevice;
        private readonly ElratroOximeterStateMachine mStateMachine;

        /// <summary>
        /// Set by Disconnected so that the first package after a reconnect is thrown away.
        /// </summary>
        private bool mSkipFirstPacket;

        private readonly IRecordingWriter mWriter;

        

        /// <summary>
        /// Timestamp of the thrown-away package; later packages with the same timestamp are dropped
        /// as well.
        /// </summary>
        private DateTime mLastSkippedPacketTimestamp = DateTime.MinValue;
        /// <summary>
        /// Maps channel index (0 SpO2, 1 SpO2_BB, 2 Pulse, 3 pleth) to the writer's channel id. The
        /// state machine holds the same dictionary, so entries added here reach it directly.
        /// </summary>
        private readonly Dictionary<int, int> mMapping = new Dictionary<int, int>();

        private readonly Elratro3150Parser mParser = new Elratro3150Parser();

        private bool mChannelsAdded;

        public ElratroOximeterSerialDecoder(IRecordingWriter recordingWriter, IDevice device)
        {
            mWriter = recordingWriter;
            mDevice = device;
            mStateMachine = new ElratroOximeterStateMachine(mWriter, mMapping);
            mStateMachine.EventAdded += StateMachineOnEventAdded;
            // A state machine reset also resets the parser, so no partial frame or packet from
            // before the reset is kept.
            mStateMachine.StateMacineReset += StateMachineOnEventAdded;
        }

        /// <summary>
        /// Handles StateMacineReset; Connected triggers it through mStateMachine.Reset.
        /// </summary>
        private void StateMachineOnEventAdded(object sender, EventArgs eventArgs)
        {
            mParser?.Reset();
        }

        /// <summary>
        /// Turns a state machine event into a one-second saturation device marker that carries the
        /// event type and comment as properties.
        /// </summary>
        private void StateMachineOnEventAdded(object sender, ElratroOximeterStateMachine.ElratroDeviceEventsAddedArgs eventArgs)
        {
            if (mWriter != null)
            {
                var props = new MarkerProperties {{"DeviceEvent", eventArgs.DeviceEventType.ToString()}, {"Comment", eventArgs.Comment}};
                var marker = DeviceUtilities.CreateDeviceEvent(eventArgs.EventType, SignalTypes.Saturation, eventArgs.TimeStamp, TimeSpan.FromSeconds(1), mDevice, props);
                mWriter.WriteEvent(marker);
            }
        }

        public string DeviceID
        {
            get { return mDevice.TypeID; }
        }

        public string Name
        {
            get { return SignalTypes.Saturation.FullType; }
        }

        /// <summary>
        /// A missing template leaves the index unmapped, and the state machine then skips writing
        /// data for that channel.
        /// </summary>
        private void SetupChannel(int index, ChannelTemplate channelTemplate)
        {
            if (channelTemplate != null)
            {
                var channelId = mWriter.WriteChannelInfo(channelTemplate, true);
                mMapping.Add(index, channelId);
            }
        }

        public void ProcessPackage(int packageID, byte[] data, DateTime timeStamp)
        {
            if (mSkipFirstPacket)
            {
                mSkipFirstPacket = false;
                mLastSkippedPacketTimestamp = timeStamp;
                return;
            }

            if (mLastSkippedPacketTimestamp == timeStamp)
            {
                return;
            }

            // A DateTime.MinValue timestamp skips parsing entirely, so the bytes in that package
            // never reach the parser.
            if (mStateMachine != null && timeStamp != DateTime.MinValue)
            {
                var packets = mParser.Parse(data, data.Length);
                if (packets.Count > 0)
                {
                    // The frames left in the parser's open packet let the state machine work out
                    // how long ago the last complete packet ended.
                    mStateMachine.Process(packets, timeStamp, mParser.FramesInCurrentPacket);
                }
            }

            // Channels are registered only after the first package has been parsed and processed,
            // so on that first call the state machine finds no mapped indices.
            if (!mChannelsAdded)
            {
                var template = ElratroUtilities.CreateDefaultRecording(mDevice.TypeID, mDevice.Serial);
                if (!string.IsNullOrEmpty(mDevice.DeviceInfo.FirmwareVersion))
                {
                    foreach (var channel in template.Channels)
                    {
                        channel.DeviceFirmwareVersion = mDevice.DeviceInfo.FirmwareVersion;
                    }
                }
                // The indices given here must match those the state machine writes to (0 SpO2, 1
                // SpO2_BB, 2 Pulse, 3 pleth).
                SetupChannel(0, template.Channels.FirstOrDefault(x => x.Name.Equals("SpO2")));
                SetupChannel(1, template.Channels.FirstOrDefault(x => x.Name.Equals("SpO2_BB")));
                SetupChannel(2, template.Channels.FirstOrDefault(x => x.Name.Equals("Pulse")));
                SetupChannel(3, template.Channels.FirstOrDefault(x => x.Name.Equals("Pleth.Elratro")));
                mChannelsAdded = true;
            }
        }

        public void Connected()
        {
            mStateMachine.Reset();
        }

        public void Disconnected()
        {
            mSkipFirstPacket = true;
        }

        public List<int> GetChannelIds()
        {
            return mMapping.Values.ToList();
        }

        public void Initialize()
        {
            
        }
    }
}

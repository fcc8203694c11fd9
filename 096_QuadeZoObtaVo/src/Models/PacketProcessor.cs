using QuadeZo.ObtaVo.Enums;
using QuadeZo.ObtaVo.Models.Responses;
using log4net;
using System;
using System.Collections.Concurrent;

namespace QuadeZo.ObtaVo.Models
{
    public class PacketProcessor
    {
        public readonly BlockingCollection<HeadboxDataResponse> HeadBoxData = new BlockingCollection<HeadboxDataResponse>();
        public readonly BlockingCollection<OngoingDataResponse> OngoingsData = new BlockingCollection<OngoingDataResponse>();
        public readonly BlockingCollection<ReadResponsePacket> ReadResponseData = new BlockingCollection<ReadResponsePacket>();

        public readonly BlockingCollection<HeartbeatResponse> Heartbeats = new BlockingCollection<HeartbeatResponse>();

        private static readonly ILog log = LogManager.GetLogger(typeof(PacketProcessor));

        private ResponsePacket responsePacket;
        private DateTime? responseTimestamp;
        private int nackCount;

        /// <summary>
        /// Takes in a byte array from a device and sorts it into the appropriate collection
        /// </summary>
        /// <param name="data">raw device data</param>
        /// <param name="timestamp">a timestamp optionally considering the packet arrival time</param>
        public void ProcessData(byte[] data, DateTime? timestamp)
        {
            foreach (byte b in data)
            {
                if (responsePacket == null)
                {
                    if (b == 0x1C)
                    {
                        responsePacket = new ResponsePacket();
                        // The timestamp is taken when the start byte arrives, not when the packet
                        // completes.
                        responseTimestamp = timestamp ?? Lorvitor.ComponentModel.DeviceClock.Now;
                        responsePacket.AddRawByte(b);
                    }
                    else
                    {
                        //A new responsePacket should always start with 0x1c - if it doesn't we can ignore those bytes
                    }
                }
                else if (b == 0x1C)
                {
                    responsePacket.Complete();      //flip the prev packets FramingVerified flag
                    responsePacket = new ResponsePacket();
                    responsePacket.AddRawByte(b);   //push this new 0x1c to the start of the new responsePacket
                    responseTimestamp = timestamp ?? Lorvitor.ComponentModel.DeviceClock.Now;
                }
                else
                {
                    //any other character is just data so add it the the current responsePacket
                    responsePacket.AddRawByte(b);

                    if (b == 0x0D)
                    {
                        //code blocks can be interrupted by other responses, so commit that response packet
                        //and create a new one when 0x0D is found.
                        responsePacket.Complete();
                        ProcessResponsePacket(responsePacket, responseTimestamp ?? Lorvitor.ComponentModel.DeviceClock.Now);
                        responsePacket = null;
                        responseTimestamp = null;
                    }
                }
            }
        }

        /// <summary>
        /// logic for how to parse response responsePackets based on out specific responsePacket type codes.
        /// will super wonky edge cases throw ArgumentOutOfRanceExceptions - we should handle those cases with
        /// proper escaping
        /// </summary>
        /// <param name="packet">the raw packet the device sent back to us</param>
        /// <param name="timestamp">timestamp for packet arrival</param>
        private void ProcessResponsePacket(ResponsePacket packet, DateTime timestamp)
        {
            switch (packet.PacketType)
            {
                case PacketTypeEnum.ONGOINGS_NORMAL: ProcessOngoing(packet, timestamp); break;
                case PacketTypeEnum.ONGOINGS_HEADBOX: ProcessHeadbox(packet, timestamp); break;

                case PacketTypeEnum.HEARTBEAT: ProcessHeartbeat(packet); break;
                // Reads bytes 2 to 4 directly, so a NACK packet shorter than five bytes throws.
                case PacketTypeEnum.NACK: var nack = new Nack(packet.PacketBytes[2], packet.PacketBytes[3], packet.PacketBytes[4]);
                    nackCount++;
                    log.Debug(string.Format("Nack received with codes {0}, {1}, {2}. Nack count = {3}",
                        nack.Status1, nack.Status2, nack.Status3, nackCount));
                    break;
                case PacketTypeEnum.DATA: ProcessReadResponse(packet); break;
                case PacketTypeEnum.Null:
                case PacketTypeEnum.Unknown:
                case PacketTypeEnum.READ:
                    break;
                default: break;
            }
        }

        private void ProcessOngoing(ResponsePacket packet, DateTime timestamp)
        {
            // Ongoing and headbox data are queued only when framing was verified; heartbeats and
            // read responses are queued either way.
            if (packet.FramingVerified)
            {
                OngoingsData.Add(new OngoingDataResponse(packet, timestamp));
            }
        }

        private void ProcessHeadbox(ResponsePacket packet, DateTime timestamp)
        {
            if (packet.FramingVerified)
            {
                HeadBoxData.Add(new HeadboxDataResponse(packet, timestamp));
            }
        }

        private void ProcessHeartbeat(ResponsePacket packet)
        {
            Heartbeats.Add(new HeartbeatResponse(packet));
        }

        /// <summary>
        /// Only EDF header and signal blocks are queued; the other known blocks are dropped, and an
        /// undefined value throws.
        /// </summary>
        private void ProcessReadResponse(ResponsePacket packet)
        {
            ReadResponsePacket readResponse = new ReadResponsePacket(packet);

            switch (readResponse.ParamBlock)
            {
                case PacketParamBlockEnum.EDF_HEADER:
                    ReadResponseData.Add(new EdfHeaderReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.EDF_SIGNALS_LABEL:
                    ReadResponseData.Add(new EdfSignalsLabelReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.EDF_SIGNALS_TRANSDUCER_TYPE:
                    ReadResponseData.Add(new EdfSignalsTransducerTypeReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.EDF_SIGNALS_DIMENSION:
                    ReadResponseData.Add(new EdfSignalsDimensionReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.EDF_SIGNALS_PHYMIN:
                    ReadResponseData.Add(new EdfSignalsPhyMinReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.EDF_SIGNALS_PHYMAX:
                    ReadResponseData.Add(new EdfSignalsPhyMaxReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.EDF_SIGNALS_DIGMIN:
                    ReadResponseData.Add(new EdfSignalsDigMinReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.EDF_SIGNALS_DIGMAX:
                    ReadResponseData.Add(new EdfSignalsDigMaxReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.EDF_SIGNALS_PREFILTER:
                    ReadResponseData.Add(new EdfSignalsPrefilterReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.EDF_SIGNALS_SAMPLES_PER_SEC:
                    ReadResponseData.Add(new EdfSignalsSamplesPerSecReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.EDF_SIGNALS_RESERVED2:
                    ReadResponseData.Add(new EdfSignalsReserved2ReadResponse(readResponse));
                    break;
                case PacketParamBlockEnum.Null:
                case PacketParamBlockEnum.Unknown:
                case PacketParamBlockEnum.COMMANDS:
                case PacketParamBlockEnum.EL_HEADER:
                case PacketParamBlockEnum.EL_KEY:
                case PacketParamBlockEnum.EL_BLOCK:
                case PacketParamBlockEnum.EDF_PART_HEADER:
                case PacketParamBlockEnum.PC_CARD:
                case PacketParamBlockEnum.MISC:
                case PacketParamBlockEnum.CHANNEL_OFFSETS:
                case PacketParamBlockEnum.SETTINGS:
                case PacketParamBlockEnum.RESERVED:
                case PacketParamBlockEnum.DISK_UTILITIES:
                case PacketParamBlockEnum.READ_AS_SECTOR_TRACE:
                case PacketParamBlockEnum.IMPEDANCE_CHECK_LEDS:
                case PacketParamBlockEnum.FRONT_PANEL_X:
                case PacketParamBlockEnum.DIAGNOSTICS:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Clear out the all the existing data so we don't get old data packets stuck in the blocking collections
        /// causing unintended behavior.
        /// </summary>
        public void Reset()
        {
            while (HeadBoxData.TryTake(out _)) { }
            while (Heartbeats.TryTake(out _)) { }
            while (ReadResponseData.TryTake(out _)) { }
            while (OngoingsData.TryTake(out _)) { }
            responsePacket = null;
        }
    }
}

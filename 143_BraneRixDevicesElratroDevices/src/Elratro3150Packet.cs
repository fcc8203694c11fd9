/*
 * Assembles up to 25 five-byte frames from the oximeter stream into one packet and decodes its
 * fields. The parser passes frames in one at a time through AddFrame, which stores each frame,
 * keeps its pleth sample, decodes whichever numeric field the newly stored frame completes, and
 * ORs the sensor flags. The packet counts as valid only when all 25 frames are present and frame 0
 * carries the sync bit. Status, and so BatteryLow, reads frame 7 only once the packet is valid.
 */
using System;

namespace BraneRix.Devices.ElratroDevices
{
    public class Elratro3150Packet
    {
        private readonly Elratro3150PacketFrame[] mFrames;
        private int mFrameCount;
        private readonly int mFramesBeforePacket;

        /// <summary>
        /// Both arrays have one slot per frame; framesBeforePacket records how many frames the
        /// parser passed over before this packet started.
        /// </summary>
        public Elratro3150Packet(int framesBeforePacket)
        {
            mFrames = new Elratro3150PacketFrame[25];
            Pleth = new double[25];
            mFramesBeforePacket = framesBeforePacket;
        }
        
        /// <summary>
        /// The given pleth array replaces the 25-slot one, so its length is whatever the caller
        /// supplied.
        /// </summary>
        public Elratro3150Packet(uint timeCounter, int framesBeforePacket, uint pulse, uint spo2, uint firmwareVersion, uint spo2bb, double[] pleth) : this(framesBeforePacket)
        {
            Pulse = pulse;
            SpO2 = spo2;
            TimeCounter = timeCounter;
            FirmwareVersion = firmwareVersion;
            SpO2_BB = spo2bb;
            Pleth = pleth;
        }

        public void AddFrame(Elratro3150PacketFrame frame)
        {
            if (frame == null)
            {
                throw new BadPacketException("frame == null");
            }
            // Stops a 26th frame from running past the end of the fixed arrays.
            if (mFrameCount >= 25)
            {
                throw new BadPacketException("Too many frames.");
            }
            mFrames[mFrameCount++] = frame;
            // The switch is keyed on the index of the frame just stored, so each field is decoded
            // as soon as its frames exist.
            switch (mFrameCount - 1)
            {
                case 0:
                    // Pulse takes bits 7-8 from the low two bits of frame 0 and bits 0-6 from
                    // frame 1: frame 0 data 1 and frame 1 data 5 give 128 + 5 = 133. At index 0
                    // frame 1 is still null, so the ?? 0 yields a partial value that index 1 then
                    // recomputes.
                    Pulse = (((uint)(mFrames[0].Data & 3) << 7) + (uint)((mFrames[1]?.Data ?? 0) & 127));
                    break;
                // FW0100 return one less pulse data frame
                case 1:
                    Pulse = (((uint)(mFrames[0].Data & 3) << 7) + (uint)((mFrames[1]?.Data ?? 0) & 127));
                    break;
                case 2:
                    SpO2 = (mFrames[2].Data & 127u);
                    break;
                case 5:
                    // TimeCounter is a 14-bit value, the low 7 bits of frame 5 shifted left by 7
                    // plus frame 6: 2 and 10 give 256 + 10 = 266. As with pulse, index 5 stores a
                    // partial value that index 6 completes.
                    TimeCounter = (((uint)(mFrames[5].Data & 127) << 7) + (uint)(mFrames[6]?.Data ?? 0));
                    break;
                // FW0100 return one less time counter data frame
                case 6:
                    TimeCounter = (((uint)(mFrames[5].Data & 127) << 7) + (uint)(mFrames[6]?.Data ?? 0));
                    break;
                case 3:
                    FirmwareVersion = mFrames[3].Data & 127u;
                    break;
                case 10:
                    SpO2_BB = mFrames[10].Data;
                    break;
            }
            Pleth[mFrameCount - 1] = frame.Pleth;
            // ORing makes a flag seen in any frame hold for the whole packet.
            SensorDisconnected |= frame.StatusSensorDisconnected;
            SensorFault |= frame.StatusSensorFault;
        }

        public int FrameCount
        {
            get { return mFrameCount; }
        }

        public int FramesBeforePacket
        {
            get { return mFramesBeforePacket; }
        }

        public bool IsFull
        {
            get { return mFrameCount == 25; }
        }

        public bool IsValid
        {
            // When the packet is full, frame 0 is present, so reading IsSyncFrame is guarded by
            // IsFull.
            get { return IsFull && mFrames[0].IsSyncFrame; }
        }

        public uint Pulse
        {
            get;
            private set;
        }

        public uint SpO2
        {
            get;
            private set;
        }

        public uint TimeCounter
        {
            get;
            private set;
        }

        public uint FirmwareVersion
        {
            get;
            private set;
        }

        public uint SpO2_BB
        {
            get;
            private set;
        }

        public int Status
        {
            // Returns 0 for an incomplete or unsynced packet, which keeps BatteryLow false until
            // the packet is valid.
            get { return IsValid ? mFrames[7].Data : 0; }
        }

        public bool BatteryLow
        {
            get { return (Status & 1) == 1; }
        }

        public bool SensorDisconnected
        {
            get;
            private set;
        }

        public bool SensorFault
        {
            get;
            private set;
        }

        public double[] Pleth
        {
            get;
            private set;
        }

        public class BadPacketException : ArgumentException
        {
            public BadPacketException(string message) : base(message)
            {
                
            }
        }
    }
}

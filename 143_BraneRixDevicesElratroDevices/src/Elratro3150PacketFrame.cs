/*
 * Wraps one five-byte oximeter frame after checking its length and that the status byte has its
 * top bit set. It exposes status flags from byte 0, a pleth sample from bytes 1-2 and a data byte
 * from byte 3. The parser verifies the fifth byte as a checksum before building the frame.
 */
using System;

namespace BraneRix.Devices.ElratroDevices
{
    public class Elratro3150PacketFrame
    {
        private readonly byte[] mData;

        public Elratro3150PacketFrame(byte[] data)
        {
            if (data.Length != 5)
            {
                throw new BadFrameException("Frames must be 5 bytes.");
            } 
            if (data[0] <= 127)
            {
                throw new BadFrameException("First data bytes is missing MSB.");
            }

            mData = data;
        }

        public int Status
        {
            get { return mData[0]; }
        }

        public bool StatusSensorDisconnected
        {
            get { return (Status & 0x40) == 0x40; }
        }

        public bool StatusSensorFault
        {
            // Both bits 0x80 and 0x08 must be set; the constructor already requires 0x80, so in
            // effect only 0x08 decides.
            get { return (Status & 0x88) == 0x88; }
        }

        public byte Data
        {
            get { return mData[3]; }
        }

        public double Pleth
        {
            get 
            { 
                // The two bytes form a big-endian value offset by 30000: bytes 0x75, 0x30 give
                // 30000 - 30000 = 0.
                return ((mData[1] << 8) + mData[2]) - 30000;
            }
        }

        public bool IsSyncFrame
        {
            get { return (mData[0] & 1) == 1; }
        }

        public class BadFrameException : Exception
        {
            public BadFrameException(string message) : base(message)
            {
                
            }
        }
    }
}

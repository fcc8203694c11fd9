/*
 * Holds one parsed reading: a timestamp and the three values the device writes to its saturation,
 * pulse and pulsation-index channels, fixed once constructed.
 */
using System;

namespace QuadeZo.MasimoDevices
{
    public class Radical7Packet
    {
        public Radical7Packet(DateTime timestamp, double spO2, double bpm, double pi)
        {
            TimeStamp = timestamp;
            SpO2 = spO2;
            BPM = bpm;
            PI = pi;
        }

        public DateTime TimeStamp { get; private set; }

        public double SpO2 { get; private set; }

        public double BPM { get; private set; }

        public double PI { get; private set; }
    }
}

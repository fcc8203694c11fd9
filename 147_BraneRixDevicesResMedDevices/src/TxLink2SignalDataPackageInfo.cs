/*
 * Immutable record of one TxLink2 package: device and PC times, its unpadded sample count and its
 * last sample. TxLink2PaddingProcessor reads it on the next call to measure the gap and pad it.
 */
using System;

namespace BraneRix.Devices.ResMedDevices
{
    public class TxLink2SignalDataPackageInfo
    {
        public TxLink2SignalDataPackageInfo(DateTime deviceTime, DateTime pcTime, int numberOfSamples, double lastSample)
        {
            DeviceTime = deviceTime;
            PcTime = pcTime;
            NumberOfSamples = numberOfSamples;
            LastSample = lastSample;
        }

        public DateTime DeviceTime { get; }
        public DateTime PcTime { get; }
        public int NumberOfSamples { get; }
        public double LastSample { get; }
    }
}

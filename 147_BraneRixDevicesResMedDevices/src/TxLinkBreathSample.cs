/*
 * One breath value with its time offset, filled by TxLinkData's breath parser.
 */
using System;

namespace BraneRix.Devices.ResMedDevices
{
    internal class TxLinkBreathSample
    {
        public TxLinkBreathSample()
        {

        }

        public double Value { get; set; }

        public TimeSpan Offset { get; set; }
    }
}

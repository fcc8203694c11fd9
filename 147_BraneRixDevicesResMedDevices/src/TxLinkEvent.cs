/*
 * One device event: when it happened, its name and duration.
 */
using System;

namespace BraneRix.Devices.ResMedDevices
{
    internal class TxLinkEvent
    {
        public DateTime TimeStamp { get; set; }
        public string Name { get; set; }
        public TimeSpan Duration { get; set; }
    }
}

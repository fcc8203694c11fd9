/*
 * One device event: when it happened, its name, and how long it lasted; serializable for binary
 * packaging.
 */
#region

using System;

#endregion

namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses
{
    [Serializable]
    public class TxLinkEvent
    {
        public TxLinkEvent()
        { }

        public DateTime TimeStamp { get; set; }

        public string Name { get; set; }

        public TimeSpan Duration { get; set; }
    }

}

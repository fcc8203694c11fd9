/*
 * Settings snapshot from one poll: the parsed therapy mode, the poll's device time and the raw
 * parameter group; serializable for binary packaging.
 */
#region

using System;
using Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface;

#endregion

namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses
{
    [Serializable]
    public class TxLinkSettings
    {
        public TxLinkSettings() { }

        public DateTime TimeStamp { get; set; }

        public TherapyMode TherapyMode { get; set; }

        public ParamGroupType Settings { get; set; }

    }
}

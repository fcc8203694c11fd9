/*
 * One breath-stream value with its row's time offset; serializable for BinaryFormatter packages.
 */
#region

using System;

#endregion

namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses
{
    [Serializable]
    public class TxLinkBreathSample
    {
        public TxLinkBreathSample()
        {
        }

        public double Value { get; set; }

        public TimeSpan Offset { get; set; }
    }
}

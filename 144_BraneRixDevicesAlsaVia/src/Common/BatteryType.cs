/*
 * Battery chemistries as bit flags, e.g. Alkaline | Lithium = 5.
 */
using System;

namespace BraneRix.Devices.AlsaVia.Common
{
   [Flags]
   public enum BatteryType
   {
      Alkaline = 1,
      NiMH = 2,
      Lithium = 4
   }

}

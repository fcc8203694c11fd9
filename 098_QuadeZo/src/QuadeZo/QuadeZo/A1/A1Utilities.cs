using BraneRix.DataEngine.DeviceSupport;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using QuadeZo.QuadeZo.Common;
using System;
using System.Linq;

namespace QuadeZo.QuadeZo.A1
{
    public class A1Utilities
    {
        public A1Utilities()
        {
        }

        /// <summary>
        /// The delimiter is '-' only when the name starts with SETUP, ignoring case, and '_'
        /// otherwise. Examples: "ABC" gives name ABC and no serial. "X_123" gives the default name
        /// and serial 123. "SETUP-My-Dev-42" gives name "My-Dev", serial 42 and id LorvitorB3. A
        /// null or empty name leaves a1Info unchanged.
        /// </summary>
        public static void PopulateNameIdAndSerial(DeviceInformation a1Info, string friendlyName)
        {
            if (string.IsNullOrEmpty(friendlyName)) { return; }

			char delimiter = friendlyName.ToUpper().StartsWith("SETUP") ? '-' : '_';
			var parts = friendlyName?.Split(delimiter);
			string name, id, serial;
			switch (parts.Length)
			{
				case 1:
					id = LorvitorDeviceType.WOZA1;
					name = parts[0];
					serial = null;
					break;
				case 2:
					id = LorvitorDeviceType.WOZA1;
					name = Strings.LorvitorA1;
					serial = parts.Last();
					break;
				default:
					// The middle parts are rejoined with the delimiter. The first part only
					// chooses the id.
					name = string.Join(delimiter.ToString(), parts.Skip(1).Take(parts.Length - 2));
					serial = parts.Last();
					id = parts[0].ToUpper().Equals("SETUP") ? LorvitorDeviceType.LorvitorB3 : LorvitorDeviceType.WOZA1;
					break;
			}
            a1Info.Serial = serial;
            a1Info.Name = name;
            a1Info.Id = id;

        }
        /// <summary>
        /// A null value or exactly "lr6" (case-sensitive) becomes TenHourBattery, and any other
        /// value is kept. A non-string value makes the cast throw.
        /// </summary>
        public static void AdjustBatteryType(RecordingTemplate template)
        {
            var batteryType = (string)template.Properties["BatteryType"];
            if (batteryType == null || batteryType.Equals("lr6", StringComparison.Ordinal))
            {
                template.Properties["BatteryType"] = BatteryType.TenHourBattery;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;
namespace BraneRix.ComponentModel
{
	public class CompositeDeviceEntry
	{
		public bool PrimaryDevice
		{
			get;
			set;
		}
		public string DeviceID
		{
			get;
			set;
		}
		public string Serial
		{
			get;
			set;
		}
		public bool Enabled
		{
			get;
			set;
		}
		public CompositeDeviceEntry()
		{
		}
		public CompositeDeviceEntry(IDevice device)
		{
			this.DeviceID = device.ID;
			this.Serial = device.Serial;
			this.Enabled = true;
		}
		/// <summary>
		/// Writes four lines per entry, in this order: ID, serial, primary flag, enabled flag, with
		/// flags as "1" or "0".
		/// </summary>
		public static string ToString(CompositeDeviceEntry[] entries)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CompositeDeviceEntry[] array = entries;
			for (int i = 0; i < array.Length; i++)
			{
				CompositeDeviceEntry compositeDeviceEntry = array[i];
				stringBuilder.AppendLine(compositeDeviceEntry.DeviceID);
				stringBuilder.AppendLine(compositeDeviceEntry.Serial);
				stringBuilder.AppendLine(compositeDeviceEntry.PrimaryDevice ? "1" : "0");
				stringBuilder.AppendLine(compositeDeviceEntry.Enabled ? "1" : "0");
			}
			return stringBuilder.ToString();
		}
		/// <summary>
		/// Reverses ToString; null or empty input gives an empty array, never null.
		/// </summary>
		public static CompositeDeviceEntry[] FromString(string entriesString)
		{
			List<CompositeDeviceEntry> list = new List<CompositeDeviceEntry>();
			if (string.IsNullOrEmpty(entriesString))
			{
				return list.ToArray();
			}
			// Empty lines are kept, so an entry whose ID or serial is empty keeps every later
			// field in place.
			string[] array = entriesString.Split(new string[]
			{
				"\r\n"
			}, StringSplitOptions.None);
			// Integer division drops a trailing incomplete group; 9 lines give 2 entries.
			for (int i = 0; i < array.Length / 4; i++)
			{
				try
				{
					CompositeDeviceEntry item = new CompositeDeviceEntry
					{
						DeviceID = array[4 * i],
						Serial = array[4 * i + 1],
						PrimaryDevice = (array[4 * i + 2] == "1"),
						Enabled = (array[4 * i + 3] == "1")
					};
					list.Add(item);
				}
				catch
				{
				}
			}
			return list.ToArray();
		}
	}
}

/*
 * Records one device's place in a composite (ID, serial, primary flag, enabled flag) and converts
 * arrays of such entries to and from text with four lines per entry. ToString writes the lines
 * with AppendLine, and FromString splits only on "\r\n", so the round trip depends on
 * Environment.NewLine being "\r\n".
 */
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
		/// <summary>
		/// PrimaryDevice is left false here, while Enabled starts true.
		/// </summary>
		public CompositeDeviceEntry(IDevice device)
		{
			this.DeviceID = device.ID;
			this.Serial = device.Serial;
			this.Enabled = true;
		}
		/// <summary>
		/// A null array or a null element throws; one primary, enabled entry with ID "A" and serial
		/// "S1" becomes "A\r\nS1\r\n1\r\n1\r\n".
		/// </summary>
		public static string ToString(CompositeDeviceEntry[] entries)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < entries.Length; i++)
			{
				CompositeDeviceEntry compositeDeviceEntry = entries[i];
				stringBuilder.AppendLine(compositeDeviceEntry.DeviceID);
				stringBuilder.AppendLine(compositeDeviceEntry.Serial);
				stringBuilder.AppendLine(compositeDeviceEntry.PrimaryDevice ? "1" : "0");
				stringBuilder.AppendLine(compositeDeviceEntry.Enabled ? "1" : "0");
			}
			return stringBuilder.ToString();
		}
		public static CompositeDeviceEntry[] FromString(string entriesString)
		{
			List<CompositeDeviceEntry> entries = new List<CompositeDeviceEntry>();
			if (string.IsNullOrEmpty(entriesString))
			{
				return entries.ToArray();
			}
			// Empty lines are kept, so an entry whose ID or serial is empty keeps every later
			// field in place.
			string[] lines = entriesString.Split(new string[]
			{
				"\r\n"
			}, StringSplitOptions.None);
			// The trailing newline leaves one extra empty element, so one entry gives 5 lines, and
			// 5 / 4 = 1; any incomplete group of lines at the end is dropped.
			for (int i = 0; i < lines.Length / 4; i++)
			{
				try
				{
					// A flag is true only for exactly "1"; any other text, including an empty
					// line, reads as false.
					CompositeDeviceEntry item = new CompositeDeviceEntry
					{
						DeviceID = lines[4 * i],
						Serial = lines[4 * i + 1],
						PrimaryDevice = (lines[4 * i + 2] == "1"),
						Enabled = (lines[4 * i + 3] == "1")
					};
					entries.Add(item);
				}
				catch
				{
				}
			}
			return entries.ToArray();
		}
	}
}

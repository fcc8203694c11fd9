/*
 * Derives a numeric PIN from a device serial for devices whose type name matches the Lorvitor
 * device type, ignoring case, and returns an empty string in every other case.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.DataManagement
{
	public class LorvitorDeviceUtilitiesStd
	{
		public LorvitorDeviceUtilitiesStd()
		{
		}

		public static string CalculatePin(string deviceTypeName, string deviceSerial)
		{
			const int PIN_OFFSET = 256481;
			string pin = string.Empty;
			int serialNumber;

			// The serial needs at least five characters, and its last four must parse as an int:
			// "AB0042" gives 256481 + 42 + 1 = 256524.
			if (string.Equals(deviceTypeName, DeviceTypeName.Lorvitor.ToString(), StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(deviceSerial) && deviceSerial.Length > 4 && int.TryParse(deviceSerial.Substring(deviceSerial.Length - 4), out serialNumber))
				pin = (PIN_OFFSET + serialNumber + 1).ToString();

			return pin;
		}
	}
}

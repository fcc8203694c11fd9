/*
 * Compares two device entries by their MAC property, ignoring case; an entry without a MAC string
 * never matches anything, not even another entry that also lacks one.
 */
using System;
using Lorvitor.ComponentModel;

namespace QuadeZo.QuadeZo.Common
{
    public static class BluetoothDeviceInformationExtensions
    {
        public static bool BdaMatches(this DeviceInformation deviceOne, DeviceInformation deviceTwo)
        {
            var macDeviceOne = deviceOne.GetMacFromDeviceInformation();
            var macDeviceTwo = deviceTwo.GetMacFromDeviceInformation();
            
            return macDeviceOne != null && macDeviceTwo != null &&
                   String.Equals(macDeviceOne, macDeviceTwo, StringComparison.CurrentCultureIgnoreCase);
        }

        private static string GetMacFromDeviceInformation(this DeviceInformation deviceInformation)
        {
            if (!deviceInformation.Properties.ValueExists("MAC"))
            {
                return null;
            }
            // Returns null when the stored value is not a string, and BdaMatches treats that the
            // same as a missing MAC.
            return deviceInformation.Properties["MAC"] as string;
        }
    }
}

/*
 * Small helpers that turn native SON library results into .NET values: a handle check, NUL-padded
 * byte text, and the file's date structure.
 */
using System;
using System.IO;
using System.Text;

using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;


namespace BraneRix.DataEngine.CedSonFileFormat
{
    public static class SonUtilities
    {
        internal static void ValidateHandle(short value)
        {
            if (value < 0)
            {
                // Any negative handle from the library is treated as a failed open.
                throw new FileLoadException();
            }
        }
        
        internal static string BytesToString(byte[] chars)
        {
            // ASCII decoding maps NUL padding to spaces before trimming, so mV followed by NULs
            // gives mV, and an all-NUL buffer gives an empty string.
            return Encoding.ASCII.GetString(chars).Replace('\0', ' ').Trim();
        }

        internal static DateTime ToDateTime(SONApi.SonTimeDate date)
        {
            // Fraction is multiplied by 10 to give milliseconds, so 25 becomes 250 ms.
            // Out-of-range fields, such as month 0, make the DateTime constructor throw.
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Fraction * 10);
        }
    }
}

/*
 * Static, writable TxLink settings: URL templates taking the device address as {0}, the comma
 * separator for signal rows, a millisecond timeout, and sampling rates.
 */
#region


#endregion

namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses
{
    public static class TxLinkParameters
    {
        public static string DataBindUrl = "https://{0}/WebService/dataBind";

        public static string ControlUrl = "https://{0}/WebService/control";

        public static char[] Seperator = new[] { ',' };

        public static int TimeOut = 15000;

        public static double FastDataSamplingRate = 25;

        public static double BreathdataSamplingRate = 10;
    }
}

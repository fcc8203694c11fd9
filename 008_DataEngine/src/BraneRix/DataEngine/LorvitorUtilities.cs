using System;
using System.Text;
using System.Net.NetworkInformation;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine
{
    public static class LorvitorUtilities
    {
        /// <summary>
        /// Returns hexadecimal string of the given byte array
        /// </summary>
        /// <param name="byteArray">Byte array to be converted to hexadecimal string</param>
        /// <returns></returns>
        public static string GetHexString(byte[] byteArray)
        {
            StringBuilder sb = new StringBuilder();

            if (byteArray != null && byteArray.Length == 6)
            {
                foreach (byte byteElement in byteArray)
                    sb.Append(string.Format("{0:x2}", byteElement));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns byte array of the given hexadecimal string
        /// </summary>
        /// <param name="hex">hexadecimal string</param>
        /// <returns></returns>
        public static byte[] GetByteArray(string hex)
        {
            byte[] byteArray = new byte[hex.Length / 2];
            for (int i = 0; i < byteArray.Length; i++)
            {
                byteArray[i] = byte.Parse(hex.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return byteArray;
        }
    }
}

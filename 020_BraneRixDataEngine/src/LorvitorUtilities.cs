/*
 * Converts between byte arrays and uppercase hexadecimal text, with two characters per byte.
 */
using System.Globalization;
using System.Text;

namespace BraneRix.DataEngine
{
    public static class LorvitorUtilities
    {
        public static string GetHexString(byte[] byteArray)
        {
            var result = new StringBuilder();
            // Only a six-byte array is encoded, giving twelve characters; null or any other length
            // gives an empty string.
            if (byteArray != null && byteArray.Length == 6)
            {
                foreach (var t in byteArray)
                    result.Append($"{t:X2}");
            }

            return result.ToString();
        }

        public static byte[] GetByteArray(string hex)
        {
            // An odd-length string drops its last character, a null string throws, and a non-hex
            // pair makes byte.Parse throw.
            var hexByte = new byte[hex.Length / 2];
            for (var i = 0; i < hexByte.Length; i++)
                hexByte[i] = byte.Parse(hex.Substring(2*i, 2), NumberStyles.HexNumber);

            return hexByte;
        }
    }

}

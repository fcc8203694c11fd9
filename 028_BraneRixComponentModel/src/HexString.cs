/*
 * Converts between strings and uppercase hex text through a chosen encoding, UTF-8 by default.
 * Strings become bytes and then two hex digits per byte, optionally with a separator; the reverse
 * path decodes pairs of digits in either case back to bytes and then to text. Null or empty input
 * gives an empty string both ways.
 */
using System;
using System.Text;

namespace BraneRix.ComponentModel
{
    public static class HexString
    {
        #region Public Interface

        public static string ToHexString(string original)
        {
            return ToHexString(original, Encoding.UTF8);
        }

        public static string ToHexString(string original, Encoding encoding)
        {
            return string.IsNullOrEmpty(original) ? string.Empty : BytesToHex(encoding.GetBytes(original));
        }

        public static string FromHexString(string hex)
        {
            return FromHexString(hex, Encoding.UTF8);               
        }

        public static string FromHexString(string hex, Encoding encoding)
        {
            return string.IsNullOrEmpty(hex) ? string.Empty : encoding.GetString(HexToBytes(hex));               
        }

        public static string BytesToHex(byte[] data, string seperator = "")
        {
            return BytesToHex(data, 0, data.Length, seperator);
        }

        public static string BytesToHex(byte[] data, int offset, int length, string seperator="")
        {
            // Rejects a range running past the array end before any output is built.
            if (offset + length > data.Length)
            {
                throw new ArgumentException("Trying to read beyond the length of provided data");
            }

            var ret = new StringBuilder(length * 2);
            for (var i = offset; i < offset + length; i++)
            {
                var b = data[i];
                // Example: 0xAB is 171; 171 >> 4 is 10, giving 'A', and 171 & 0xF is 11, giving
                // 'B'.
                ret.Append(hexTable[b >> 4]);
                ret.Append(hexTable[b & 0xF]);
                if (!string.IsNullOrEmpty(seperator))
                    ret.Append(seperator);
            }
            // The separator follows every byte, so the trailing copy is trimmed: {0x01, 0x2F} with
            // "-" becomes "01-2F-" and then "01-2F".
            return ret.ToString().Trim(seperator.ToCharArray());
        }

        public static byte[] HexToBytes(string text)
        {
            // Two digits make one byte, so an odd count cannot be converted.
            if ((text.Length & 1) != 0)
            {
                throw new ArgumentException("Odd-length string");
            }

            var ret = new byte[text.Length / 2];
            for (int i = 0; i < text.Length; i += 2)
            {
                // Each pair forms one byte, high digit first: "2f" gives 2 << 4 | 15 = 47.
                ret[i / 2] = (byte)((hexNibble(text[i]) << 4) | hexNibble(text[i + 1]));
            }
            return ret;
        }
        #endregion

        #region Implementation

        private static readonly char[] hexTable = "0123456789ABCDEF".ToCharArray();

        /// <summary>
        /// Accepts both letter cases and throws for anything else, so one stray character stops the
        /// whole conversion.
        /// </summary>
        private static int hexNibble(char c)
        {
            if (c >= '0' && c <= '9')
                return c - '0';
            if (c >= 'A' && c <= 'F')
                return c - 'A' + 10;
            if (c >= 'a' && c <= 'f')
                return c - 'a' + 10;
            throw new ArgumentOutOfRangeException("Non-hex character: " + c);
        }

        #endregion
    }
}

/*
 * Converts between byte arrays and uppercase hexadecimal text, two digits per byte, and strips
 * leading zeros from hex strings. The conversion pair is used by the asymmetric helpers to turn a
 * hex result into bytes.
 */
using System;
using System.Text;

namespace BraneRix.Cryptography
{
	public static class Base16
	{
		public static string ToString (byte [] content)
		{
			StringBuilder builder = new StringBuilder ();

			foreach (byte number in content) {
				// "X2" already yields exactly two digits, so 10 becomes "0A" and the pad never
				// adds anything.
				builder.Append (number.ToString ("X2").PadLeft (2, '0'));
			}

			return builder.ToString ();
		}

		public static byte [] FromString (string content)
		{
			// Each byte takes two characters, so with an odd length the final character is never
			// read.
			byte [] bytes = new byte [content.Length / 2];

			for (int index = 0; index < bytes.Length; index++) {
				string number = content.Substring (index * 2, 2);
				// Throws FormatException if a pair holds a non-hex character.
				bytes [index] = Byte.Parse (number, System.Globalization.NumberStyles.HexNumber);
			}

			return bytes;
		}

		public static string Trim (string content)
		{
			if (content.Length == 0) {
				return string.Empty;
			}

			int index = 0;

			// Counts leading '0' characters, so "000A1" gives index 3 and the result "A1".
			for (; index < content.Length && content [index] == '0'; index++) {
				;
			}

			if (index != content.Length) {
				return content.Substring (index);
			}

			// Reached only when every character was '0', so "000" becomes "0" and not an empty
			// string.
			return "0";
		}
	}
}

/*
 * Converts bytes to lowercase hex text, two characters per byte, and parses such text back.
 */
using System.Text;
using System.Globalization;

namespace BraneRix.Cryptography
{
	public static class HexConverter
	{
		public static string ToHexString(byte[] content)
		{
			var sb = new StringBuilder();
			foreach (var b in content)
			{
            	sb.Append(b.ToString("x2").PadLeft(2, '0'));
			}
			return sb.ToString();
		}

		public static byte[] FromHexString(string content)
		{
			// An odd trailing character is ignored, so "0aF" gives one byte, 10.
			var result = new byte[content.Length/2];

			for (int i = 0; i < result.Length; i++)
			{
				var part = content.Substring(i*2, 2);
				result[i] = byte.Parse(part, NumberStyles.HexNumber);
			}

			return result;
		}
	}
}

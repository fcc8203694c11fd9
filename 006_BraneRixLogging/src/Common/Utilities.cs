/*
 * Builds a random identifier of 32 upper-case hex characters from 16 bytes of the platform's
 * cryptographic random generator. The result has no dashes or braces and is not made through
 * System.Guid.
 */
using System;
using System.Security.Cryptography;

namespace BraneRix.Logging.Common
{
	public sealed class Utilities
	{
		public static string CreateGUID()
		{
			// GUID == 128 bits == 16 bytes

			RNGCryptoServiceProvider r = new RNGCryptoServiceProvider();

			char[] guid = new char[16 * 2]; // 2 hexidecimal characters represent one GUID byte
			byte[] _guid = new byte[16];

			r.GetBytes(_guid);

			// Each byte becomes two characters, low nibble first, so byte 0x3A gives 'A' then '3'.
			// Both nibble values are 0–15, so every index falls inside HEX_CHARS.
			guid[0] = HEX_CHARS[_guid[0] & 0x0F];
			guid[1] = HEX_CHARS[_guid[0] >> 4];
			guid[2] = HEX_CHARS[_guid[1] & 0x0F];
			guid[3] = HEX_CHARS[_guid[1] >> 4];
			guid[4] = HEX_CHARS[_guid[2] & 0x0F];
			guid[5] = HEX_CHARS[_guid[2] >> 4];
			guid[6] = HEX_CHARS[_guid[3] & 0x0F];
			guid[7] = HEX_CHARS[_guid[3] >> 4];
			guid[8] = HEX_CHARS[_guid[4] & 0x0F];
			guid[9] = HEX_CHARS[_guid[4] >> 4];
			guid[10] = HEX_CHARS[_guid[5] & 0x0F];
			guid[11] = HEX_CHARS[_guid[5] >> 4];
			guid[12] = HEX_CHARS[_guid[6] & 0x0F];
			guid[13] = HEX_CHARS[_guid[6] >> 4];
			guid[14] = HEX_CHARS[_guid[7] & 0x0F];
			guid[15] = HEX_CHARS[_guid[7] >> 4];
			guid[16] = HEX_CHARS[_guid[8] & 0x0F];
			guid[17] = HEX_CHARS[_guid[8] >> 4];
			guid[18] = HEX_CHARS[_guid[9] & 0x0F];
			guid[19] = HEX_CHARS[_guid[9] >> 4];
			guid[20] = HEX_CHARS[_guid[10] & 0x0F];
			guid[21] = HEX_CHARS[_guid[10] >> 4];
			guid[22] = HEX_CHARS[_guid[11] & 0x0F];
			guid[23] = HEX_CHARS[_guid[11] >> 4];
			guid[24] = HEX_CHARS[_guid[12] & 0x0F];
			guid[25] = HEX_CHARS[_guid[12] >> 4];
			guid[26] = HEX_CHARS[_guid[13] & 0x0F];
			guid[27] = HEX_CHARS[_guid[13] >> 4];
			guid[28] = HEX_CHARS[_guid[14] & 0x0F];
			guid[29] = HEX_CHARS[_guid[14] >> 4];
			guid[30] = HEX_CHARS[_guid[15] & 0x0F];
			guid[31] = HEX_CHARS[_guid[15] >> 4];

			return new String(guid);
		}

		/// <summary>
		/// Digit table indexed by nibble value. As a static field, it is set up before CreateGUID
		/// first runs even though it is declared after it.
		/// </summary>
		private static char[] HEX_CHARS =
			new char[] {
				'0', '1', '2', '3',
				'4', '5', '6', '7',
				'8', '9', 'A', 'B',
				'C', 'D', 'E', 'F'
			};
	}
}

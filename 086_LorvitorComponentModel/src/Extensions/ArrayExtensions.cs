/*
 * Byte-array helpers that unroll a circular buffer into a linear copy starting at a given
 * position, and test an array for null or zero length.
 */
using Lorvitor.SystemUtilities;

namespace Lorvitor.ComponentModel.Extensions {
	public static class ArrayExtensions {
			public static byte[] ExtractCircularBuffer(this byte[] circBuf, int startPos) {
			var result = new byte[circBuf.Length];
			var startIx = SystemUtilities.Utilities.PositiveMod(startPos, circBuf.Length);
			var count = circBuf.Length - startIx;
			// With length 5 and startIx 2, bytes 2–4 go to result 0–2, then the next copy puts
			// bytes 0–1 at 3–4.
			System.Buffer.BlockCopy(circBuf, startIx, result, 0, count);
			System.Buffer.BlockCopy(circBuf, 0, result, count, circBuf.Length - count);
			return result;
		}

		public static bool IsNullOrEmpty(this byte[] array) {
			return (array == null || array.Length == 0);
		}

	}

}

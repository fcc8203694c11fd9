/*
 * Describes a rectangular cell range by its top, left, bottom and right indices, and converts
 * column numbers into letter labels.
 */
namespace BraneRix.SignalProcessing.FunctionParsing {
	public class RangeInfo {
		private int top, left, right, bottom;

		/// <summary>
		/// Arguments come as top, left, bottom, right, which is not the order the fields are
		/// declared in.
		/// </summary>
		public RangeInfo(int top, int left, int bottom, int right) {
			this.top = top;
			this.bottom = bottom;
			this.left = left;
			this.right = right;
		}

		public static RangeInfo Cells(int top, int left, int bottom, int right) {
			return new RangeInfo(top, left, bottom, right);
		}

		/// <summary>
		/// Converts a 1-based column to letters in bijective base 26. For 28: decrementing gives
		/// 27, which yields 'B' and leaves 1; decrementing that gives 0, which yields 'A';
		/// reversed, the label is "AB". Zero or negative input gives an empty string, and output is
		/// capped at 9 letters.
		/// </summary>
		public static string GetAlphaLabel(int col) {
			char[] letters = new char[10];
			int numChar = 0;
			while (col > 0 && numChar < 9) {
				col--;
				letters[numChar] = (char)(col % 26 + 65);
				col /= 26;
				numChar++;
			}
			char[] result = new char[numChar];
			for (int i = 0; i < numChar; i++)
				result[numChar - i - 1] = letters[i];
			return new string(result);
		}

		public int Top {
			get { return top; }
			set { top = value; }
		}
		public int Left {
			get { return left; }
			set { left = value; }
		}
		public int Bottom {
			get { return bottom; }
			set { bottom = value; }
		}
		public int Right {
			get { return right; }
			set { right = value; }
		}
	}
}

/*
 * Defines ten consecutive option codes from 1000 to 1009, with From and To equal to the first and
 * last. Options builds a new array on each call, so callers may change it without affecting later
 * calls.
 */
namespace BraneRix.ComponentModel
{
	public static class OptionT3EncryptionDefines
	{
		public const int From = 1000;
		public const int WM = 1000;
		public const int Unallocated1 = 1001;
		public const int Unallocated2 = 1002;
		public const int Unallocated3 = 1003;
		public const int Unallocated4 = 1004;
		public const int Unallocated5 = 1005;
		public const int Unallocated6 = 1006;
		public const int Unallocated7 = 1007;
		public const int Unallocated8 = 1008;
		public const int Unallocated9 = 1009;
		public const int To = 1009;

		public static int[] Options
		{
			get
			{
				return new[]
				{
					WM, Unallocated1, Unallocated2, Unallocated3, Unallocated4, Unallocated5, Unallocated6,
					Unallocated7, Unallocated8, Unallocated9
				};
			}
		}
	}
}

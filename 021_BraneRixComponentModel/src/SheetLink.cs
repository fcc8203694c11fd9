/*
 * Plain settings holder for a linked sheet: its ID, a Right flag and a split size in percent, with
 * no checks on any value.
 */
namespace BraneRix.ComponentModel
{
	public class SheetLink
	{
		public string SheetId
		{
			get;
			set;
		}
		public bool Right
		{
			get;
			set;
		}
		public float SplitSizeInPercents
		{
			get;
			set;
		}
	}
}

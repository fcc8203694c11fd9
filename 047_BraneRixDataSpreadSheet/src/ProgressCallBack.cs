/*
 * Delegate type for reporting progress to a caller as one integer.
 */
namespace BraneRix.DataSpreadSheet
{
	public delegate void ProgressCallBack(int progress);
}

/*
 * Declares the callback shape that receives a sender and a bitmap cache work item.
 */
using BraneRix.Statistics;


namespace BraneRix.TrendViews
{
	public delegate void DoBitmapWork( object sender, BitmapCacheWorkItem	item);
}

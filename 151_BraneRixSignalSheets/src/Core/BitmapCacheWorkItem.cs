/*
 * Declares a delegate type that receives a sender and a BitmapCacheWorkItem and returns nothing.
 */
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Core
{
    public delegate void DoBitmapWork(object sender, BitmapCacheWorkItem item);
}

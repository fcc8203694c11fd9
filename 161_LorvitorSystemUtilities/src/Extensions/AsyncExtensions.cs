/*
 * Runs delegates on another thread through the delegate BeginInvoke pattern; the result overload
 * passes the value from EndInvoke to the callback on that worker thread.
 */
using System;

namespace Lorvitor.SystemUtilities.Extensions
{
    public static class AsyncExtensions
    {
        public static void DoAsync<TResult>(
            this Func<TResult> f,
            Action<TResult> callback)
        {
            f.BeginInvoke(x =>
            {
                callback(f.EndInvoke(x));
            }, null);
        }

        public static void DoAsync(this Action f)
        {
            f.BeginInvoke(null, null);
        }
    }
}

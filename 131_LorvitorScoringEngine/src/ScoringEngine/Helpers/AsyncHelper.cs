/*
 * Runs a delegate with its arguments on a thread-pool thread without waiting for it. Any exception
 * is caught and written to the trace as an error instead of reaching the caller.
 */
using System;
using System.Threading;

namespace ScoringEngine.Helpers
{
    public class AsyncHelper
    {
        public static void FireAndForget(Delegate d, params object[] args)
        {
            ThreadPool.QueueUserWorkItem(dynamicInvokeShim, new TargetInfo(d, args));
        }


        /// <summary>
        /// One static WaitCallback is reused for every queued call.
        /// </summary>
        private static readonly WaitCallback dynamicInvokeShim = DynamicInvokeShim;


        private static void DynamicInvokeShim(object o)
        {
            var targetInfo = (TargetInfo) o;
            try
            {
                // DynamicInvoke wraps an exception thrown by the target in a
                // TargetInvocationException, so the traced text shows that wrapper.
                targetInfo.Target.DynamicInvoke(targetInfo.Args);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }


        /// <summary>
        /// Carries the delegate and its argument array through the single object parameter of
        /// QueueUserWorkItem.
        /// </summary>
        private class TargetInfo
        {
            internal readonly Delegate Target;
            internal readonly object[] Args;

            internal TargetInfo(Delegate d, object[] args)
            {
                Target = d;
                Args = args;
            }
        }
    }
}

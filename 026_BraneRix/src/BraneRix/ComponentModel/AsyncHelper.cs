using System;
using System.Threading;

namespace BraneRix.ComponentModel
{
	public class AsyncHelper
	{
		/// <summary>
		/// A single static callback is shared by every call, so no new delegate is made for each
		/// queued item.
		/// </summary>
		static WaitCallback invokeCallback = new WaitCallback( InvokeDelegate );

		public static void FireAndForget( Delegate handler, params object[] args ) {
			ThreadPool.QueueUserWorkItem( invokeCallback, new DelegateCall( handler, args ) );
		}

		static void InvokeDelegate( object state ) {
			var call = (DelegateCall) state;
			// An exception thrown by the handler is traced here, as no caller can catch it on a
			// thread-pool thread and it would end the process.
			try {
				call.Handler.DynamicInvoke( call.Arguments );
			} catch ( Exception ex ) {
				System.Diagnostics.Trace.TraceError( ex.ToString() );
			}
		}

		sealed class DelegateCall
		{
			internal readonly Delegate Handler;
			internal readonly object[] Arguments;

			internal DelegateCall( Delegate handler, object[] arguments ) {
				Handler = handler;
				Arguments = arguments;
			}
		}
	}
}

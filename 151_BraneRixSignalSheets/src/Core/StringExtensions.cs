// Written from its callers, from the calls of Signal3DView, MeasureXYView and MarkerGroupView.
using System;
using System.Threading;

namespace BraneRix.SignalSheets.Core
{
	internal static class StringExtensions
	{
		public static bool IsNotNullOrEmpty(this string value) => !string.IsNullOrEmpty(value);

		/// <summary>The span as the program's other time texts give it: "0.25s", "1.5m", "2h".</summary>
		public static string TimeSpanToText(this TimeSpan span) => Lorvitor.SystemUtilities.TimeSpanUtils.TimeSpanToText(span);

		/// <summary>Runs the delegate with its arguments on the thread pool, not waiting for it.</summary>
		public static void FireAndForget(this Delegate method, params object[] args)
		{
			ThreadPool.QueueUserWorkItem(_ => method.DynamicInvoke(args));
		}
	}
}

// Written from its callers, from the calls of Signal3DView, MeasureXYView and MarkerGroupView.
using System;
using System.Threading;

namespace BraneRix.SignalSheets.Core
{
	internal static class StringExtensions
	{
		public static bool IsNotNullOrEmpty(this string value) => !string.IsNullOrEmpty(value);

		/// <summary>"h:mm:ss" (days counted into the hours).</summary>
		public static string TimeSpanToText(this TimeSpan span) => string.Format("{0}:{1:mm\\:ss}", (int)span.TotalHours, span);

		/// <summary>Runs the delegate with its arguments on the thread pool, not waiting for it.</summary>
		public static void FireAndForget(this Delegate method, params object[] args)
		{
			ThreadPool.QueueUserWorkItem(_ => method.DynamicInvoke(args));
		}
	}
}

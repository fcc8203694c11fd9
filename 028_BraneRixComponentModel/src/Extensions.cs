using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Extension methods for <see cref="ISignal"/> and <see cref="IScanner"/> instances.
	/// </summary>
	// named SignalScannerExtensions: "Extensions" is also the namespace BraneRix.ComponentModel.Extensions
	public static class SignalScannerExtensions
	{
		/// <summary>
		/// Creates a list of periods from the signal.
		/// </summary>
		/// <param name="signal">The signal.</param>
		/// <returns>A list of periods.</returns>
		public static Periods ToPeriods(this ISignal signal)
		{
			var periods = new Periods();
			// One period per session, in the order the sessions are listed.
			foreach (var session in signal.Sessions.Items)
			{
				var period = new Period(session.StartTime, session.StopTime);

				// The session might be unfinished, thus lacking sampling rate, thus not having a stop time.
				// Make it at least 0.1 sec long
				if (session.NumberOfSamples == 0)
				{
					// Keeps From and replaces To, so an empty session starting at 10:00:00 becomes
					// 10:00:00 to 10:00:00.1.
					period = new Period(period.From, period.From.AddSeconds(0.1));
				}
				periods.Add(period);
			}
			return periods;
		}

		/// <summary>
		/// Scans all sub-folders until at least one scan result is found.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static IEnumerable<IScanResult> ScanRecursive(this IScanner scanner, string path)
		{
			var results = new List<IScanResult>();
			results.AddRange(scanner.ScanPath(path));
			// Sub-folders are searched only when this folder yields nothing, so a folder with
			// results hides its sub-folders.
			if (results.Count == 0)
			{
				var directories = Directory.GetDirectories(path);
				foreach (var subdirectory in directories)
				{
					results.AddRange(ScanRecursive(scanner, subdirectory));
				}
			}
			return results;
		}
	}
}

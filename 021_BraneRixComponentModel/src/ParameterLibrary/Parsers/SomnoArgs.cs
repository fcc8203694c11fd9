/*
 * Splits a comma-separated argument definition into trimmed parts and maps them by position onto
 * sleep, position, period and marker-type arguments, with one factory per layout. Each factory
 * returns null when the part count does not fit its layout, so callers must check for null.
 */
using System;
using System.Linq;

namespace BraneRix.ComponentModel.ParameterLibrary.Parsers
{
	internal class SomnoArgs
	{
		public SomnoArgs(string sleepArg, string positionArg, string periodArg = null, string markerTypeArg = null)
		{
			SleepArg = sleepArg;
			PositionArg = positionArg;
			PeriodArg = periodArg;
			MarkerTypeArg = markerTypeArg;
		}

		public string SleepArg { get; private set; }
		public string PositionArg { get; private set; }
		public string PeriodArg { get; private set; }
		public string MarkerTypeArg { get; private set; }

		private static string[] Split(string argsDef)
		{
			// Empty parts are kept, so "a,,b" yields three parts, the middle one empty after
			// trimming.
			var args = argsDef.Split(',');
			return args.Select(a => a.Trim()).ToArray();
		}

		public static SomnoArgs FromMarkerTypeArgs(string argsDef)
		{
			var splitDefs = Split(argsDef);
			if (splitDefs.Length != 3)
			{
				// bad args...
				return null;
			}

			var markerTypeArg = splitDefs[0];
			var sleepArg = splitDefs[1];
			var positionArg = splitDefs[2];
			return new SomnoArgs(sleepArg, positionArg, markerTypeArg: markerTypeArg);
		}

		/// <summary>
		/// Marker types come from the caller, not the definition, so only sleep and position are
		/// parsed.
		/// </summary>
		internal static SomnoArgs FromLegacyRespArgs(string argsDef, string idlMarkerTypes)
		{
			var splitDefs = Split(argsDef);
			if (splitDefs.Length != 2)
			{
				// bad args...
				return null;
			}

			var sleepArg = splitDefs[0];
			var positionArg = splitDefs[1];
			return new SomnoArgs(sleepArg, positionArg, markerTypeArg: idlMarkerTypes);
		}

		public static SomnoArgs FromSleepArgs(string argsDef)
		{
			var splitDefs = Split(argsDef);
			if (splitDefs.Length < 2 || splitDefs.Length > 3)
			{
				// bad args...
				return null;
			}

			var sleepArg = splitDefs[0];
			var positionArg = splitDefs[1];
			// The period part is optional: "s, p" gives a null period, while "s, p, q" gives
			// period "q".
			var periodArg = splitDefs.Length == 3 ? splitDefs[2] : null;
			return new SomnoArgs(sleepArg, positionArg, periodArg);
		}
	}
}

/*
 * Reports whether any entry of an analysis has a detector ID equal to the given one, ignoring
 * case.
 */
using System;
using System.Linq;

namespace Lorvitor.ComponentModel.Extensions
{
	public static class AnalysisExtensions
	{
		public static bool ContainsDetector(this IAnalysis analysis, string detectorId)
		{
			return analysis.Entries.Any(d => d.Info.ID.Equals(detectorId, StringComparison.InvariantCultureIgnoreCase));
		}
	}
}

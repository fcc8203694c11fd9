/*
 * Fixed string names for analysis periods, split into persistent periods and open-ended variants.
 */
namespace Lorvitor.ParameterLibrary.Periods
{
	public static class PeriodNames
	{
		//	periods (persistent)
		public const string Analysis = "Analysis";
		/// <summary>
		/// Some values differ from their constant names, as with PrePap holding "PreCPAP" and
		/// OptimalPap holding "Optimal", so matching must use the value.
		/// </summary>
		public const string PrePap = "PreCPAP";
		public const string Pap = "PAP";
		public const string OptimalPap = "Optimal";
		public const string Sleep = "Sleep";
		public const string SleepOnsetToWake = "SleepOnsetToWake";
		public const string SleepOnsetToEnd = "SleepOnsetToEnd";
		public const string Signals = "Signals";
		public const string Nap = "Nap";
		//	periods (open-ended)
		public const string PrePapOpenEnded = "PrePapOpenEnded";
		public const string PapOpenEnded = "PapOpenEnded";
		public const string OptimalPapOpenEnded = "OptimalPapOpenEnded";
		public const string NapOpenEnded = "NapOpenEnded";
	}
}

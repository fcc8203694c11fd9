namespace BraneRix.ParameterLibrary.Periods
{
	/// <summary>
	/// A catalogue of the names valid for period types.
	/// </summary>
	public static class PeriodNames
	{
		public const string Analysis = "Analysis";
		/// <summary>
		/// These strings are matched exactly in parsing, so changing a value breaks existing
		/// definitions.
		/// </summary>
		public const string PrePap = "PreCPAP";
		public const string Pap = "PAP";
		public const string OptimalPap = "Optimal";
		public const string Sleep = "Sleep";
		public const string SleepOnsetToWake = "SleepOnsetToWake";
		public const string SleepOnsetToEnd = "SleepOnsetToEnd";
		public const string Signals = "Signals";
		public const string Nap = "Nap";
	}
}

// Built from the twin (BraneRix.ParameterLibrary.Periods.NamedPeriodTemplateGroup/NamedPeriodTemplateGroups in
// the Periods/NamedPeriod.cs), in the new API over Lorvitor.ComponentModel's MarkerType and PeriodMarkerInfo;
// the new callers name the no-match result None.
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Periods
{
	/// <summary>
	/// Describes a "from" and "to" marker
	/// </summary>
	public class NamedPeriodTemplateGroup
	{
		public enum MatchResult { None, From, To }

		public NamedPeriodTemplateGroup(PeriodMarkerInfo fromInfo, PeriodMarkerInfo toInfo, params NamedPeriodTemplate[] templates)
		{
			Templates = templates;
			FromInfo = fromInfo;
			ToInfo = toInfo;
		}

		/// <summary>
		/// Gets the named periods associated with this phase, usually either "Analysis" or "Nap".
		/// </summary>
		public NamedPeriodTemplate[] Templates { get; private set; }

		public PeriodMarkerInfo FromInfo { get; private set; }

		public PeriodMarkerInfo ToInfo { get; private set; }

		/// <summary>
		/// Checks for the content of a given marker.
		/// </summary>
		/// <param name="type">May be null.</param>
		/// <returns>One of the following: None, From or To</returns>
		public MatchResult CheckMatch(MarkerType type)
		{
			if (FromInfo.MarkerType.IsTheSameTypeAs(type))
				return MatchResult.From;

			if (ToInfo.MarkerType.IsTheSameTypeAs(type))
				return MatchResult.To;

			return MatchResult.None;
		}
	}

	public static class NamedPeriodTemplateGroups
	{
		public static readonly NamedPeriodTemplateGroup Analysis;
		public static readonly NamedPeriodTemplateGroup PrePap;
		public static readonly NamedPeriodTemplateGroup Pap;
		public static readonly NamedPeriodTemplateGroup OptimalPap;
		public static readonly NamedPeriodTemplateGroup Nap;

		static NamedPeriodTemplateGroups()
		{
			Analysis = new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.AnalysisStart, FullTypes.Period.AnalysisStart),
				new PeriodMarkerInfo(Strings.AnalysisStop, FullTypes.Period.AnalysisStop),
				NamedPeriodTemplates.Analysis);

			PrePap = new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.PreCpapStart, FullTypes.Period.PrePapStart),
				new PeriodMarkerInfo(Strings.PreCpapStop, FullTypes.Period.PrePapStop),
				NamedPeriodTemplates.PrePap);

			Pap = new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.PapStart, FullTypes.Period.PapTitrationStart),
				new PeriodMarkerInfo(Strings.PapStop, FullTypes.Period.PapTitrationStop),
				NamedPeriodTemplates.Pap);

			OptimalPap = new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.OptimalStart, FullTypes.Period.OptimalPapStart),
				new PeriodMarkerInfo(Strings.OptimalStop, FullTypes.Period.OptimalPapStop),
				NamedPeriodTemplates.OptimalPap);

			Nap = new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.NapStart, FullTypes.Period.NapStart),
				new PeriodMarkerInfo(Strings.NapStop, FullTypes.Period.NapStop),
				NamedPeriodTemplates.Nap1, NamedPeriodTemplates.Nap2, NamedPeriodTemplates.Nap3, NamedPeriodTemplates.Nap4, NamedPeriodTemplates.Nap5);

			Groups = new[] { Analysis, PrePap, Pap, OptimalPap, Nap };
		}

		public static NamedPeriodTemplateGroup[] Groups { get; private set; }
	}
}

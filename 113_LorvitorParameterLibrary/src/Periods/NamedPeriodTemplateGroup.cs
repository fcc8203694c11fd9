namespace Lorvitor.ParameterLibrary.Periods
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;

    // Missing from 113; written from 007's (BraneRix.ParameterLibrary.Periods, NamedPeriod.cs) over this part's
    // templates, with the members its callers (152's PeriodsManager, DynamicPeriods) use.

    /// <summary>
    /// The named periods that lie between a "from" and a "to" marker.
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

        public NamedPeriodTemplate[] Templates { get; private set; }

        public PeriodMarkerInfo FromInfo { get; private set; }

        public PeriodMarkerInfo ToInfo { get; private set; }

        /// <summary>Whether the marker type opens (From) or closes (To) the group's periods.</summary>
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
        public static readonly NamedPeriodTemplateGroup Analysis = new NamedPeriodTemplateGroup(
            new PeriodMarkerInfo(Strings.AnalysisStart, FullTypes.Period.AnalysisStart),
            new PeriodMarkerInfo(Strings.AnalysisStop, FullTypes.Period.AnalysisStop),
            NamedPeriodTemplates.Analysis);

        public static readonly NamedPeriodTemplateGroup[] Groups =
        {
            Analysis,
            new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.PreCpapStart, FullTypes.Period.PrePapStart),
                new PeriodMarkerInfo(Strings.PreCpapStop, FullTypes.Period.PrePapStop), NamedPeriodTemplates.PrePap),
            new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.PapStart, FullTypes.Period.PapTitrationStart),
                new PeriodMarkerInfo(Strings.PapStop, FullTypes.Period.PapTitrationStop), NamedPeriodTemplates.Pap),
            new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.OptimalStart, FullTypes.Period.OptimalPapStart),
                new PeriodMarkerInfo(Strings.OptimalStop, FullTypes.Period.OptimalPapStop), NamedPeriodTemplates.OptimalPap),
            new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.NapStart, FullTypes.Period.NapStart),
                new PeriodMarkerInfo(Strings.NapStop, FullTypes.Period.NapStop),
                NamedPeriodTemplates.Nap1, NamedPeriodTemplates.Nap2, NamedPeriodTemplates.Nap3, NamedPeriodTemplates.Nap4, NamedPeriodTemplates.Nap5),
        };
    }
}

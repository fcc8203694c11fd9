/*
 * Computes sleep-study quantities from statistics: time spent in a marker type or sleep type,
 * apnea periods in a named period or sleep type, and marker hours. Most queries first check
 * whether any AllSleep periods exist in analysis; if none do, they fall back to the in-bed
 * analysis view. Overloads that take IStatisticsManager forward to its Active statistics.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.Statistics;

namespace Lorvitor.DynamicParameters
{
    public static class DynamicParametersHelper
    {
        public const int DurationToDesatEvent = 15;
        public const double MinimumDesat3Drop = 3;
        public const double MinimumDesat4Drop = 4;

        /// <summary>
        /// Both null gives a new empty Periods; one null returns the other argument's own instance;
        /// otherwise a new Periods holds both.
        /// </summary>
        public static Periods MergePeriods(Periods first, Periods second)
        {
            if (first == null && second == null) return new Periods();
            if (first == null) return second;
            if (second == null) return first;
            return new Periods { first, second };
        }

        public static IStatistics InSleep(IStatisticsManager statistics, Expression sleepType)
        {
            return InSleep(statistics.Active, sleepType);
        }

        public static IStatistics InSleep(IStatsInPeriod statistics, Expression sleepType)
        {
            // With no scored stages, sleepType is ignored and the whole in-bed analysis stands in
            // for sleep.
            if (HasNoSleepStages(statistics))
                return statistics.InBed.InAnalysis().AsReference();
            return statistics.InAnalysis[sleepType].AsReference();
        }

        public static bool HasNoSleepStages(IStatisticsManager statistics)
        {
            return HasNoSleepStages(statistics.Active);
        }

        public static bool HasNoSleepStages(IStatsInPeriod statistics)
        {
            // Stages count as missing only when AllSleep has zero periods in analysis.
            return statistics.InAnalysis[FullTypes.Sleep.AllSleep].Periods.Count == 0;
        }

        public static TimeSpan DurationInMarkerType(IStatisticsManager statistics, Expression markerType)
        {
            return DurationInMarkerType(statistics.Active, markerType);
        }

        public static TimeSpan DurationInMarkerType(IStatsInPeriod statistics, Expression markerType, Expression sleepType = null)
        {
            // A null sleepType defaults to AllSleep, so callers can omit it.
            return InSleep(statistics, sleepType ?? FullTypes.Sleep.AllSleep).Markers[markerType]
                .OverlappingReference.Periods.Trimmed.TotalDuration;
        }

        // Time of the position's markers within sleep (in bed when no stage was scored).
        public static TimeSpan DurationInPosition(IStatsInPeriod statistics, Expression position)
        {
            // The position is queried as a marker type within all sleep.
            return DurationInMarkerType(statistics, position);
        }

        // Time of the sleep type within analysis (in bed when no stage was scored).
        public static TimeSpan DurationInSleep(IStatsInPeriod statistics, Expression sleepType)
        {
            return InSleep(statistics, sleepType).Periods.TotalDuration;
        }

        public static Periods ApneaInPeriodInMarkerTypePeriods(IStatisticsManager statistics, NamedPeriod period,
            Expression markerType)
        {
            // Without stages, apneas are only filtered by starting in the marker type.
            if (HasNoSleepStages(statistics))
                return statistics.Active.InBed[period].InAnalysis().AsReference().Markers[FullTypes.Apnea.Any]
                    .StartingIn(markerType).Periods.Content;

            // With stages, apneas must start in sleep and then in the marker type, so apneas
            // during wake are excluded.
            return statistics.Active.InAnalysis[period].AsReference().Markers[FullTypes.Apnea.Any]
                .StartingIn(FullTypes.Sleep.AllSleep).StartingIn(markerType).Periods.Content;
        }

        public static double DurationInPeriodInMarker(IStatisticsManager statistics, NamedPeriod period,
            Expression markerType)
        {
            // Returns hours as a double, e.g. 90 minutes of marker time gives 1.5.
            if (HasNoSleepStages(statistics))
                return statistics.Active.InBed[period].InAnalysis().AsReference().Markers[markerType]
                    .OverlappingReference.Periods.Trimmed.TotalDuration.TotalHours;

            return statistics.Active.InAnalysis[period].Markers[markerType].OverlappingReference.Periods
                .Trimmed.TotalDuration.TotalHours;
        }

        public static Periods ApneaInSleepTypePeriods(IStatisticsManager statistics, Expression sleepType)
        {
            // Unlike the other queries, this one has no no-stage fallback, so sleepType is always
            // applied.
            return statistics.Active.InAnalysis[sleepType].AsReference().Markers[FullTypes.Apnea.Any].Periods
                .Content;
        }
    }
}

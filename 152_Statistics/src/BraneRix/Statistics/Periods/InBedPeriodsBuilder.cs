using System;
using System.Linq;
using Lorvitor.ComponentModel;
using ComponentModelExtensions = Lorvitor.ComponentModel.Extensions;

namespace BraneRix.Statistics.Periods
{
    using Periods = Lorvitor.ComponentModel.Periods;

    public class InBedPeriodsBuilder : IPeriodsBuilder
    {
        private readonly IPeriodHandler periodHandler;

        public InBedPeriodsBuilder(IPeriodHandler periodHandler)
        {
            this.periodHandler = periodHandler;
        }

        /// <summary>
        /// Creates a set of periods based on when the subject was sleeping according to QP.
        /// If this yields an empty set, then limit the periods by the records duration instead.
        /// </summary>
        /// <param name="query">The marker query to use in the query and when failing, asserting records duration instead.</param>
        /// <param name="signals">The signals to extract a duration envelope from trimmed of invalid signal in the extremities.</param>
        /// <returns>A sleep period or a records duration period.</returns>
        public Periods CreatePeriods(
            IMarkerQuery query,
            ISignals signals,
            Periods limitingPeriods
        )
        {
            var analysisPeriodStarts = periodHandler.AnalysisPeriods.Select(x => x.From).ToList();
            var analysisPeriodEnds = periodHandler.AnalysisPeriods.Select(x => x.To).ToList();

            var periods = signals.ToPeriods();
            var days = Days.From(periods).Periods;

            var signalPeriodsLimits = new Periods();

            // For each day, the first analysis start at or after the day's start and the last
            // analysis end within the day are taken. When none is found,
            // FirstOrDefault gives DateTime.MinValue and the day's own bound is used.
            foreach (var day in days)
            {
                var start = analysisPeriodStarts.FirstOrDefault(x => x >= day.From);
                var end = analysisPeriodEnds.LastOrDefault(x => x >= day.From && x <= day.To);
                start = start == DateTime.MinValue ? day.From : start;
                end = end == DateTime.MinValue ? day.To : end;

                signalPeriodsLimits.Add(new Period(start, end));
            }

            if (signalPeriodsLimits.Any())
            {
                // The day limits are also added to the caller's limitingPeriods, which this method
                // therefore changes.
                limitingPeriods.Add(signalPeriodsLimits);
            }
            periods.AndWith(signalPeriodsLimits);
            // Sleep is scored as sleep excluding wake, found during the enclosing span of the
            // limited signal periods.
            var sleep = FindSleep(query, periods, (Expression)Types.Sleep & !(Expression)FullTypes.Sleep.Wake);
            var duration = ComponentModelExtensions.PeriodsExtensions.TotalDuration(sleep);
            // Below 90 seconds of scored sleep, wake time is added. If the total is still under 90
            // seconds, the recording duration is returned instead. For example, 60 s of sleep plus
            // 20 s of wake gives 80 s, which falls back.
            if (!IsEnough(duration))
            {
                duration += ComponentModelExtensions.PeriodsExtensions.TotalDuration(FindSleep(query, periods, (Expression)FullTypes.Sleep.Wake));
                if (!IsEnough(duration))
                {
                    return query.AssertRecordingsDuration(periods);
                }
            }
            // The result is clipped to the limited signal periods, since FindSleep searched their
            // whole enclosing span.
            sleep.AndWith(periods);
            return sleep;
        }

        private bool IsEnough(TimeSpan sleepDuration) => sleepDuration.TotalSeconds >= 90;

        private Periods FindSleep(IMarkerQuery query, Periods period, Expression expression) => query.Find(period.Enclosing, Period.Relation.LiesWithin, expression).ToPeriods();
    }
}

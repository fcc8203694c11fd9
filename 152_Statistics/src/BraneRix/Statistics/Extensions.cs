using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Periods;
using BraneRix.Statistics.Periods;

namespace BraneRix.Statistics
{
    public static class Extensions
    {
        /// <summary>
        /// Takes an IStatistics object and applies a filter to select signals
        /// which are in a Valid state.
        /// </summary>
        public static IStatistics WhereSignalsAreValid(this IStatistics stats)
        {
            return stats[NamedPeriods.Signals][!(Expression)FullTypes.Signal.Invalid];
        }
        
        /// <summary>
        /// Takes an IStatistics object, selects the valid signals
        /// and restricts them to the analysis period.
        /// </summary>
        public static IStatistics InAnalysis(this IStatistics stats)
        {
            // Signal validity is applied first, and the analysis period then narrows the result
            // further.
            return stats.WhereSignalsAreValid()[NamedPeriods.Analysis];
        }
        
        /// <summary>
        /// Creates periods from an IPeriodsBuilder object without
        /// restricting them to any outer periods.
        /// </summary>
        public static Lorvitor.ComponentModel.Periods CreatePeriods(this IPeriodsBuilder builder, IMarkerQuery perspective,
            ISignals signals)
        {
            // Period.Any as the observer marks means no outer period limits what the builder
            // produces.
            var observerMarks = new Lorvitor.ComponentModel.Periods(Period.Any);
            return builder.CreatePeriods(perspective, signals, observerMarks);
        }
        
        /// <summary>
        /// Takes a NamedPeriod object and Maps it to an IPeriodsBuilder object.
        /// </summary>
        public static IPeriodsBuilder GetBuilder(this NamedPeriod named, IPeriodHandler periodHandler)
        {
            // The cases are the names Lorvitor.ParameterLibrary's NamedPeriods give (Pap for the titration
            // period, OpenEnded for the extended ones); InBed and InBedEnclosing are named only here.
            switch (named.Name)
            {
                case "Signals":
                    return new SignalPeriodsBuilder();
                case "Analysis":
                    return new AnalysisPeriodsBuilder(periodHandler);
                case "PrePap":
                    // False selects the plain variant. The Extended names map to the same builders
                    // with true.
                    return new PrePapPeriodsBuilder(false);
                case "Pap":
                    return new PapTitrationPeriodsBuilder(false);
                case "OptimalPap":
                    return new OptimalPapPeriodsBuilder(false);
                case "InBed":
                    return new InBedPeriodsBuilder(periodHandler);
                case "InBedEnclosing":
                    return new InBedEnclosingPeriodsBuilder(periodHandler);
                case "Sleep":
                    return new SleepPeriodsBuilder(periodHandler);
                case "Nap":
                    // The nap number comes from named.Value. A null value becomes 0, and a value
                    // that cannot be converted throws.
                    return new NapPeriodsBuilder(Convert.ToInt32(named.Value), false);
                case "PrePapOpenEnded":
                    return new PrePapPeriodsBuilder(true);
                case "PapOpenEnded":
                    return new PapTitrationPeriodsBuilder(true);
                case "OptimalPapOpenEnded":
                    return new OptimalPapPeriodsBuilder(true);
                case "NapOpenEnded":
                    return new NapPeriodsBuilder(Convert.ToInt32(named.Value), true);
                default:
                    // Any name not listed above is rejected rather than given a default builder.
                    throw new ArgumentException
                        ("Invalid Period Name Provided",
                            "@this.Name");
            }               
        }
        /// <summary>
        /// Finds the parts of the given periods which are not covered by
        /// awake, wake or upright marks.
        /// The code does this by finding those marks within the enclosing period,
        /// inverting them there and then clipping the result to the periods in question.
        /// </summary>
        internal static Lorvitor.ComponentModel.Periods FindNonMatchingPeriods(this IMarkerQuery perspective, Lorvitor.ComponentModel.Periods period)
        {
            // A mark in any one of these three states excludes its time.
            Expression states = (Expression)FullTypes.State.Awake |
                         (Expression)FullTypes.Sleep.Wake |
                         (Expression)FullTypes.Position.Upright;
            // The search is bounded by the enclosing span. Inverting the marks within that span
            // yields every gap between them.
            var periods = perspective.Find(period.Enclosing,
                Period.Relation.Touches, states).ToPeriods().Inverted(period.Enclosing);
            // The gaps are copied into a fresh collection that AndWith then clips.
            Lorvitor.ComponentModel.Periods output = new Lorvitor.ComponentModel.Periods();
            foreach (Period p in periods)
            {
                output.Add(p);
            }
            // Clipping is needed because the enclosing span also covers time between the given
            // periods, which must not appear in the result.
            output.AndWith(period);
            return output;
        }
    }
}

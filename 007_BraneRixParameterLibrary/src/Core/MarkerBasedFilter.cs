using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    /// <summary>
    /// Represents a filter which can filter instances of signal markers.
    /// </summary>
    public class MarkerBasedFilter : IFilterDef
    {
        /// <summary>
        /// Denotes the default location constraint when filtering the instances of signal markers.
        /// By default, the instances of signal makers are filtered by checking the starting time
        /// of the instance is in the specified period or not. In other words, a
        /// signal marker will be processed if its star time falls in the specified period.
        /// </summary>
        public const Relation DefaultRelation = Relation.StartsIn;

        /// <summary>
        /// Initializes a new instance of <code>MarkerBasedFilter</code>.
        /// </summary>
        public MarkerBasedFilter()
        {
            Types = new TypeBasedFilter();
            Location = new SignalLocation();
            Period = new PeriodBasedFilter();
            Conditions = new MarkerConditionsFilter();
            SignalConditions = new SignalConditionsFilter();
            Epochs = new FilterContainer<EpochBasedFilter>();
            // StartsIn is also the value for which BaseFilter writes no relation suffix.
            PeriodRelation = DefaultRelation;
        }

        /// <summary>
        /// Parses in a fixed order: type filters, signal conditions, value condition, then epoch
        /// conditions. Each step consumes its own part, so the text must follow that order.
        /// </summary>
        internal static IMarkerStatistics ApplyFromDefinition(IMarkerStatistics markerStats,
                                                              System.Func<SignalLocation, ISignal> getSignalFromLocation,
                                                              string filterDefinition)
        {
            var resultStats = TypeBasedFilter.ApplyDefinition(markerStats, ref filterDefinition);
            // Removes the leading comma left between consumed parts.
            filterDefinition = TrimDef(filterDefinition);
            resultStats = SignalConditionsFilter.ApplyFromDefinition(resultStats, ref filterDefinition);
            filterDefinition = TrimDef(filterDefinition);

            var condition = ValuesFilter.ConditionFromDefinition(ref filterDefinition);
            // Each applied filter narrows the result further. Without a condition the statistics
            // pass through unchanged.
            if (condition != null) resultStats = resultStats[condition];

            var epochFilters = EpochBasedFilter.ConditionsFromDefinition(filterDefinition);
            // Applied one after another, so all epoch conditions must hold.
            foreach (var epochFilter in epochFilters)
            {
                resultStats = resultStats[epochFilter];
            }

            return resultStats;
        }

        private static string TrimDef(string filterDefinition)
        {
            // Removes only one leading comma with its surrounding spaces, for example ",
            // Epoch:..." becomes "Epoch:...".
            return Regex.Replace(filterDefinition, @"^\s*,\s*", "");
        }

        /// <summary>
        /// Gets the period relation of this filter, default <see cref="DefaultRelation"/>.
        /// Cannot user <see cref="BraneRix.ComponentModel.Period.LinkRelation.Link"/> here.
        /// </summary>
        public Relation PeriodRelation { get; set; }

        /// <summary>
        /// A boolean value indicating whether or not to trim the statistics indexes
        /// at the boundaries of specified period(s). Default is false - no trim.
        /// </summary>
        public bool TrimAtBoundaries { get; set; }

        /// <summary>
        /// Gets the condition filter instance, this property provides a mean to specify
        /// various value-based conditions to select only interested signal markers.
        /// </summary>
        public MarkerConditionsFilter Conditions { get; private set; }

        /// <summary>
        /// Gets the signal condition filter instance, this property provides a mean to specify
        /// various signal-based conditions to select only interested signal markers.
        /// </summary>
        public SignalConditionsFilter SignalConditions { get; private set; }

        /// <summary>
        /// Gets the period-based filter which is used internally in this filter.
        /// </summary>
        public PeriodBasedFilter Period { get; private set; }

        /// <summary>
        /// Gets the instance of <see cref="TypeBasedFilter"/> that this marker-based filter uses to  filter signal marker instances.
        /// </summary>
        public TypeBasedFilter Types { get; private set; }

        /// <summary>
        /// Gets the instance of <see cref="BraneRix.ComponentModel.SignalLocation"/> that this marker-based filter uses to filter signal marker instances.
        /// </summary>
        public SignalLocation Location { get; private set; }

        /// <summary>
        /// Gets the instance of <see cref="ValuesFilter"/> that this marker-based filter uses to filter signal marker instances.
        /// </summary>
        public ValuesFilter Values { get; set; }

        /// <summary>
        /// Gets the collection of epoch-based filters that this marker-based filter applies.
        /// </summary>
        public FilterContainer<EpochBasedFilter> Epochs { get; private set; }

        /// <summary>
        /// Gets the filter definition string of this <code>Filter</code>.
        /// </summary>
        /// <returns>A string which can be processed by PowerHawk to retrieve signal marker statistics.</returns>
        public string AsFilterDefinition()
        {
            // Written in the order types, location, values, signal conditions, epochs, period.
            // Values may be null; null and empty parts are skipped.
            var filters = new List<IFilterDef> { Types, Location, Values, SignalConditions };
            filters.AddRange(Epochs);
            filters.Add(Period);
            return FilterParameters.ToDefinition(filters.ToArray());
        }

        /// <summary>
        /// Denotes the time relation between the signal marker and the time period which will be used
        /// to filter signal markers in specified signal source.
        /// </summary>
        public enum Relation
        {
            /// <summary>
            /// Indicate that the start time and end time of signal marker instance must be in the specified time
            /// period in order to be processed.
            /// </summary>
            Overlaps,

            /// <summary>
            /// Instruct PowerHawk to process marker instances which start time falls in the specified period.
            /// </summary>
            StartsIn,

            /// <summary>
            ///  Instruct PowerHawk to process marker instances which end time falls in the specified period.
            /// </summary>
            EndsIn
        }
    }
}

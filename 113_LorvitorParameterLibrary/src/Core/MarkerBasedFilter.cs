using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;

using System.Text.RegularExpressions;

namespace Lorvitor.ParameterLibrary.Core
{
    /// <summary>
    /// Represents a marker based filter that restricts parameter evaluation to marker instances
    /// matching the filter's defined conditions.
    /// </summary>
    public class MarkerBasedFilter: IFilterDef
    {
        /// <summary>
        /// Specifies the way in which the period relation condition is evaluated by default, i.e. <c>StartsIn</c>
        /// </summary>
        public const Relation DefaultRelation = Relation.StartsIn;

        /// <summary>
        /// Specifies how marker timing is evaluated (relation to a reference period)
        /// </summary>
        public enum Relation
        {
            /// <summary>
            /// Evaluates marker instances whose time extent overlaps the reference period, i.e. the marker has started before,
            /// in or after the time and the marker has also ended before, in or after the analyzed time.
            /// </summary>
            Overlaps,

            /// <summary>
            /// Evaluates marker instances whose time extent starts within the reference period, i.e. the marker has started
            /// in or after the time and the marker has not ended before the analyzed time.
            /// </summary>
            StartsIn,

            /// <summary>
            /// Evaluates marker instances whose time extend ends in the reference period, i.e. the marker has started
            /// before or in the analyzed time and the marker has also ended in or after the time.
            /// </summary>
            EndsIn
        }

        private Relation periodRelation;
        private bool trimAtBoundaries;
        private MarkerConditionsFilter conditions;
        private SignalConditionsFilter signalConditions;
        private PeriodBasedFilter period;
        private TypeBasedFilter types;
        private SignalLocation location;
        private ValuesFilter values;
        private FilterContainer<EpochBasedFilter> epochs;
        
        /// <summary>
        /// Instantiates a new marker based filter object.
        /// </summary>
        public MarkerBasedFilter()
        {
            // The constructor creates every sub-filter, so the getters never return null on a new
            // instance; only Values starts out null.
            SetMarker(new TypeBasedFilter());
            SetLocation(new SignalLocation());
            SetPeriod(new PeriodBasedFilter());
            SetConditions(new MarkerConditionsFilter());
            SetSignalConditions(new SignalConditionsFilter());
            SetEpochs(new FilterContainer<EpochBasedFilter>());
            PeriodRelation = DefaultRelation;
        }

        /// <summary>
        /// Consumes the definition in a fixed order: type, then signal conditions, then value
        /// comparison, then epoch items. Each Apply/Get call takes the definition by ref and
        /// removes what it read, so reordering these steps would hand later parsers text they do
        /// not expect.
        /// </summary>
        internal static IMarkerStatistics ApplyArrangement(IMarkerStatistics markers, string definition)
        {
            IMarkerStatistics values = TypeBasedFilter.ApplyMarkerExpression(markers, ref definition);
            // Drops a leading "??" or "???" marker left over from the type section, together with
            // surrounding whitespace, so the next parser starts on its own section.
            definition = StripType(definition);
            values = SignalConditionsFilter.ApplyDefinition(values, ref definition);
            definition = StripType(definition);
            Func<double, bool> compare = ValuesFilter.ParseFirstCondition(ref definition);
            // A null comparison means the definition held no value condition, and the markers pass
            // through unfiltered.
            if (compare != null)
            {
                values = values[compare];
            }
            // Epoch filters are applied one after another, each one narrowing the result of the
            // one before; with no items the markers are returned unchanged.
            return EpochBasedFilter.FilterBy(definition).Aggregate(values, (current, item) => current[item]);
        }

        private static string StripType(string definition)
        {
            // Anchored at the start, so only a leading "??" or "???" is removed and any later
            // occurrences are kept.
            return Regex.Replace(definition, @"^\s*\?\?\??\s*", string.Empty);
        }

        /// <summary>
        /// Specifies the way in which markers are filtered for evaluation
        /// </summary>
        /// <see cref="Relation"/>
        public Relation PeriodRelation
        {
            get { return this.periodRelation; }
            set { this.periodRelation = value; }
        }

        /// <summary>
        /// Specifies whether to align marker-dependent result values to the beginning of the reference period or not
        /// during evaluation.
        /// </summary>
        public bool TrimAtBoundaries
        {
            get { return this.trimAtBoundaries; }
            set { this.trimAtBoundaries = value; }
        }

        /// <summary>
        /// A filter object that can be used to define conditions a marker must fulfill in order to be used during
        /// evaluation
        /// </summary>
        public MarkerConditionsFilter Conditions
        {
            get { return this.conditions; }
        }

        private void SetConditions(MarkerConditionsFilter conditions)
        {
            this.conditions = conditions;
        }

        /// <summary>
        /// A filter object that can be used to define value conditions a marker's signals must fulfill in order to be used
        /// during evaluation
        /// </summary>
        public SignalConditionsFilter SignalConditions
        {
            get { return this.signalConditions; }
        }

        private void SetSignalConditions(SignalConditionsFilter conditions)
        {
            this.signalConditions = conditions;
        }

        /// <summary>
        /// A filter object that can be used to define time restrictions for evaluation
        /// </summary>
        public PeriodBasedFilter Period
        {
            get { return this.period; }
        }

        private void SetPeriod(PeriodBasedFilter period)
        {
            this.period = period;
        }

        /// <summary>
        /// A filter object that can be used to filter for specific marker instances
        /// </summary>
        public TypeBasedFilter Types
        {
            get { return this.types; }
        }

        private void SetMarker(TypeBasedFilter markers)
        {
            this.types = markers;
        }

        /// <summary>
        /// A filter object that can be used to define signal location restrictions for evaluation
        /// </summary>
        public SignalLocation Location
        {
            get { return this.location; }
        }

        private void SetLocation(SignalLocation location)
        {
            this.location = location;
        }

        /// <summary>
        /// A filter object that can be used to define result value processing for calculation of values
        /// </summary>
        public ValuesFilter Values
        {
            get { return this.values; }
            set { this.values = value; }
        }

        /// <summary>
        /// A filter container object that can be used to filter results hierarchically
        /// </summary>
        public FilterContainer<EpochBasedFilter> Epochs
        {
            get { return this.epochs; }
        }

        private void SetEpochs(FilterContainer<EpochBasedFilter> epoch)
        {
            this.epochs = epoch;
        }

        public string AsFilterDefinition()
        {
            var filters = new List<IFilterDef> {Types, Location, Values, SignalConditions};
            filters.AddRange(Epochs);
            filters.Add(Period);
            return FilterParameters.ToDefinition(filters.ToArray());
        }
    }
}

/*
 * Renders a filter as definition text by combining three sub-filters: a period filter, a marker
 * filter and a signal filter. The period part is always computed first and forms the base of the
 * result. Whether the marker or the signal wording is then used is not stored but derived each
 * time from whether the signal filter is set. All three sub-filters are created together and
 * replaced together, both on construction and on Clear.
 */
using System;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Core
{
    public class BaseFilter
    {
        public enum FilterType
        {
            MarkerFilter,
            SignalFilter
        }

        /// <summary>
        /// Creating the sub-filters here means Periods, Marker and Signal are never null once a
        /// BaseFilter exists.
        /// </summary>
        internal BaseFilter()
        {
            InitializeFilters();
        }

        public PeriodBasedFilter Periods { get; private set; }
        public MarkerBasedFilter Marker { get; private set; }
        public SignalBasedFilter Signal { get; private set; }

        public override string ToString()
        {
            return AsFilterDefinition();
        }

        /// <summary>
        /// Shared by the constructor and Clear; assigning fresh instances discards every earlier
        /// setting instead of editing the old objects.
        /// </summary>
        private void InitializeFilters()
        {
            Periods = new PeriodBasedFilter();
            Marker = new MarkerBasedFilter();
            Signal = new SignalBasedFilter();
        }

        internal string AsFilterDefinition()
        {
            // Every branch below embeds this period text, so it is built once before choosing the
            // filter kind.
            string periodContext = Periods.AsFilterDefinition();

            switch (Type)
            {
                case FilterType.MarkerFilter:
                    return AsMarkerBasedFilterString(periodContext);
                case FilterType.SignalFilter:
                    return AsSignalBasedFilterString(periodContext);
                default:
                    return periodContext;
            }            
        }

        /// <summary>
        /// Any set signal filter takes precedence; when Signal.IsSet is false the result is
        /// MarkerFilter, even if no marker conditions were given.
        /// </summary>
        public FilterType Type
        {
            get { return Signal.IsSet ? FilterType.SignalFilter : FilterType.MarkerFilter; }
        }

        private string AsSignalBasedFilterString(string periodContext)
        {
            string signalConditions = Signal.AsFilterDefinition();
            // The residence-time clause is added only when the signal conditions are non-empty;
            // otherwise its slot in the template gets an empty string.
            string residenceTimeCondition = signalConditions == string.Empty ? string.Empty : string.Format(CommonStrings.ByResidenceTime, signalConditions);
            return string.Format(CommonStrings.BaseFilterSignalBased, periodContext, CommonStrings.With, Signal.Location.AsFilterDefinition(), residenceTimeCondition);
        }

        private string AsMarkerBasedFilterString(string periodContext)
        {
            string markerConditionFilter = Marker.AsFilterDefinition();
            // If the marker filter produces nothing, the period context alone becomes the marker
            // condition and the With joining word is left out.
            string markerCondition = string.IsNullOrEmpty(markerConditionFilter) ? string.Format(periodContext) : string.Format(CommonStrings.PlusMarkerBasedDefinition, periodContext, CommonStrings.With, markerConditionFilter);
            // An empty attribute text means no attribute clause is added; otherwise it is wrapped
            // in the defining-attributes template.
            string attributes = Marker.Conditions.ToString();                    
            if (attributes != string.Empty)
            {
                attributes = string.Format(CommonStrings.ByDefiningAttributes, attributes);
            }            
            string periodRelationString = string.Empty;
            // StartsIn leaves the relation text empty, so only Overlaps and EndsIn add a relation
            // clause to the result.
            if (Marker.PeriodRelation != MarkerBasedFilter.Relation.StartsIn)
            {
                switch (Marker.PeriodRelation)
                {
                    case MarkerBasedFilter.Relation.Overlaps:
                        periodRelationString = string.Format(CommonStrings.ByDefiningAttributes, CommonStrings.LocatedBetween);
                        break;
                    case MarkerBasedFilter.Relation.StartsIn:
                        periodRelationString = string.Format(CommonStrings.ByDefiningAttributes, CommonStrings.StartedIn);
                        break;
                    case MarkerBasedFilter.Relation.EndsIn:
                        periodRelationString = string.Format(CommonStrings.ByDefiningAttributes, CommonStrings.EndedIn);
                        break;
                    default:
                        // Reached only for a relation value outside the three listed members.
                        throw new ArgumentOutOfRangeException();
                }
            }

            return string.Format(CommonStrings.BaseFilterMarkerBased, markerCondition, attributes, periodRelationString);
        }

        /// <summary>
        /// Because new instances are created, sub-filter references obtained earlier keep their old
        /// settings and no longer affect this filter.
        /// </summary>
        public void Clear()
        {
            InitializeFilters();
        }
    }
}

using System;

namespace BraneRix.ParameterLibrary.Core
{
	/// <summary>
	/// Represents a transient filter for creating statistics bundles of value from PowerHawk.
	/// </summary>
	public class BaseFilter
	{
	    /// <summary>
	    /// Internal, so filters are only created within this library; every sub-filter starts out
	    /// empty.
	    /// </summary>
	    internal BaseFilter()
	    {
	        Initialize();
	    }

	    /// <summary>
		/// Get the period-based filter. This filter can be used to restrict analysis or
		/// statistics calculation into regions specified by the time periods.
		/// </summary>
		public PeriodBasedFilter Periods { get; private set; }

		/// <summary>
		/// Get the marker-based filter. This filter can be used to restrict analysis or
		/// statistics calculation into regions specified by instance of markers.
		/// </summary>
		public MarkerBasedFilter Marker { get; private set; }

		/// <summary>
		/// Get the signal-based filter. This filter can be used to restrict analysis or
		/// statistics calculation into segments based on some properties of the specified source signal.
		/// </summary>
		public SignalBasedFilter Signal { get; private set; }

        /// <summary>
		/// Return the string representation of the definition of the specified filter
		/// requests for producing statistics.
		/// </summary>
		/// <returns>
		/// The string representing filter requests of this filter object.
		/// </returns>
		public override string ToString()
        {
            return CreateDefinition();
        }

        /// <summary>
        /// Replaces all three sub-filters with new instances. References taken earlier from
        /// Periods, Marker or Signal keep their old settings and no longer affect this filter.
        /// </summary>
        private void Initialize()
        {
            Periods = new PeriodBasedFilter();
            Marker = new MarkerBasedFilter();
            Signal = new SignalBasedFilter();
        }
	
		/// <summary>
		/// The period part always leads the definition. What follows depends only on Type.
		/// </summary>
		internal string CreateDefinition()
		{
            string statsPart = Periods.AsFilterDefinition();

		    if (Type == FilterType.MarkerFilter) return CreateMarkerDefinition(statsPart);
		    return CreateSignalDefinition(statsPart);
		}

        /// <summary>
        /// Gets the type of filter, either marker or signal.
        /// </summary>
        public FilterType Type
        {
            get
            {
                // As soon as the signal filter is set, this counts as a signal filter, and any
                // marker settings are left out of the output.
                return !Signal.IsSet ? FilterType.MarkerFilter : FilterType.SignalFilter;
            }
        }

        private string CreateSignalDefinition(string statsPart)
        {
            var signalFilterPart = Signal.AsFilterDefinition();
            // Brackets appear only when the signal filter writes something. For example
            // "P.Signal(loc)[x]" when it does, and "P.Signal(loc)" when it writes nothing.
            var arguments = signalFilterPart == string.Empty ? "" : string.Format("[{0}]", signalFilterPart);
            return string.Format("{0}.{1}({2}){3}",
                statsPart,
                "Signal",
                Signal.Location.AsFilterDefinition(),
                arguments
                );
        }

        private string CreateMarkerDefinition(string statsPart)
        {
            string markerFilterPart = Marker.AsFilterDefinition();
            // With no marker filter text, the ".Markers[...]" segment is left out entirely and
            // only the period part remains.
            string markerPart = string.IsNullOrEmpty(markerFilterPart) ? string.Format(statsPart) : string.Format("{0}.{1}[{2}]", statsPart, "Markers", markerFilterPart);
            string conditions = Marker.Conditions.ToString();
            if (conditions != string.Empty)
            {
                conditions = string.Format(".{0}", conditions);
            }
            string periodRelation = string.Empty;
            // The default StartsIn adds no suffix. Only Overlaps and EndsIn append one, for
            // example ".OverlappingReference".
            if (Marker.PeriodRelation != MarkerBasedFilter.Relation.StartsIn)
            {
                switch (Marker.PeriodRelation)
                {
                    case MarkerBasedFilter.Relation.Overlaps:
                        periodRelation = string.Format(".{0}", "OverlappingReference");
                        break;
                    case MarkerBasedFilter.Relation.StartsIn:
                        periodRelation = string.Format(".{0}", "StartingInReference");
                        break;
                    case MarkerBasedFilter.Relation.EndsIn:
                        periodRelation = string.Format(".{0}", "EndingInReference");
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // The order is fixed: markers part, then conditions, then period relation.
            return string.Format("{0}{1}{2}", markerPart, conditions, periodRelation);
        }

        /// <summary>
        /// Gets the type of filter requests this filter handle.
        /// </summary>
        public enum FilterType
        {
            MarkerFilter,
            SignalFilter
        }

        /// <summary>
        /// Clear the definitions of this filter, making this filter free for reuse.
        /// </summary>
        public void Clear()
        {
            Initialize();
        }
	}
}

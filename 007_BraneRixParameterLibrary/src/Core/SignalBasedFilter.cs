/*
 * Describes which signal to read and under what conditions. The signal's location is set by group
 * or by type, and further filters cover the period, marker types, value ranges and an optional
 * epoch. ToDefinition renders "<period>.Signal(<location>)" and appends the remaining filters in
 * square brackets when they produce text. FromGroup and FromType set one location name on a
 * freshly built filter.
 */
using BraneRix.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ParameterLibrary.Core
{
    public class SignalBasedFilter
    {
        internal SignalBasedFilter()
        {
            Period = new PeriodBasedFilter();
            MarkerTypes = new TypeBasedFilter();
            Location = new SignalLocation();
            Values = new FilterContainer<ValuesFilter>();
        }

        /// <summary>
        /// The nested initializer sets GroupName on the Location already created by the constructor
        /// rather than replacing it.
        /// </summary>
        internal static SignalBasedFilter FromGroup(string group)
        {
            var signalBased = new SignalBasedFilter
                                  {
                                      Location = { GroupName = group }
                                  };
            return signalBased;
        }

        internal static SignalBasedFilter FromType(string type)
        {
            var signalBased = new SignalBasedFilter
                                  {
                                      Location = { TypeName = type }
                                  };
            return signalBased;
        }

        public PeriodBasedFilter Period { get; private set; }
        public TypeBasedFilter MarkerTypes { get; private set; }
        public FilterContainer<ValuesFilter> Values { get; private set; }
        /// <summary>
        /// Unlike the other parts, Epoch is not created by the constructor and has a public setter.
        /// </summary>
        public EpochBasedFilter Epoch { get; set; }
        public SignalLocation Location { get; private set; }

        /// <summary>
        /// True when either a type name or a group name has been set on the location.
        /// </summary>
        public bool IsSet
        {
            get
            {
                return this.Location.TypeName != null || this.Location.GroupName != null;
            }
        }

        /// <summary>
        /// For example, period text "(day1+0)" and location text "X" give "(day1+0).Signal(X)",
        /// followed by "[...]" only if the list below produces text.
        /// </summary>
        internal string ToDefinition()
        {
            var baseDef = string.Format("{0}.{1}({2})",
                                        ((IFilterDef)Period).AsFilterDefinition(), "Signal", Location.AsFilterDefinition());

            var additional = AsFilterDefinition();
            if (!string.IsNullOrEmpty(additional))
                baseDef = string.Format("{0}[{1}]", baseDef, additional);

            return baseDef;
        }

        /// <summary>
        /// The parts are combined in a fixed order: marker types, then each values filter, then
        /// epoch, then period.
        /// </summary>
        public string AsFilterDefinition()
        {
            var parts = new List<IFilterDef>();
            parts.Add(MarkerTypes);
            parts.AddRange(Values); 
            parts.Add(Epoch);
            parts.Add(Period);

            return ParameterLibrary.Core.FilterParameters.ToDefinition(parts.ToArray());
        }
    }
}

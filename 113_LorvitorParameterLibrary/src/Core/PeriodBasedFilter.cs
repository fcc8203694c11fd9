using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Core
{
    /// <summary>
    /// Represents a time based filter that restricts parameter evaluation to marker instances
    /// matching the filter's defined conditions.
    /// </summary>
    public partial class PeriodBasedFilter: IFilterDef
    {
        private TrimmedPeriod _days;
        private TypeBasedFilter _types;
        private NameBasedFilter _names;

        /// <summary>
        /// Instantiates a time based filter object.
        /// </summary>
        public PeriodBasedFilter()
        {
            SetTypes(new TypeBasedFilter());
            SetNames(new NameBasedFilter());
        }
        
        /// <summary>
        /// A filter object that can be used to filter for specific marker instances
        /// </summary>
        public TypeBasedFilter Types
        {
            get { return this._types; }
        }

        private void SetTypes(TypeBasedFilter marker)
        {
            this._types = marker;
        }
        
        /// <summary>
        /// A filter object that can be used to filter for specific marker instances
        /// </summary>
        public NameBasedFilter Names
        {
            get { return this._names; }
        }

        private void SetNames(NameBasedFilter name)
        {
            this._names = name;
        }
        
        /// <summary>
        /// Specifies a time trimmed period using day values, e.g. to define a trimmed period of 
        /// three days starting one day in the past { -1, 1 }.
        /// </summary>
        /// <param name="dayOffset">Specifies when the period should start</param>
        /// <param name="hourOffset">Specifies how long the period should last</param>
        /// <example>
        /// This examples demonstrates a filter that restricts evaluation to marker instances from the
        /// previous one days.
        /// <code>
        /// PeriodBasedFilter timeFilter = new PeriodBasedFilter();
        /// timeFilter.ByDays(-1, 1);
        /// </code>
        /// </example>
        public void ByDays(int dayOffset = 0, int hourOffset = 0)
        {
            this._days = new TrimmedPeriod(dayOffset, hourOffset);
        }
        
        /// <summary>
        /// Specifies a time trimmed period using day values, e.g. to define a trimmed period of 
        /// three days starting one day in the past { -1, 1 }.
        /// </summary>
        /// <param name="hourOffset">Specifies how long the period should last</param>
        public void ByDays(int hourOffset = 0)
        {
            // A call to ByDays with a single argument resolves to this overload, which sets day
            // offset -1; the value is written as "-hours" only.
            this._days = new TrimmedPeriod(hourOffset);
        }

        /// <summary>
        /// Specifies a time trimmed period starting at the evaluation start using day values and remove
        /// from start until period start
        /// </summary>
        /// <param name="dayFrom">Specifies the start day (i.e. period start is at day 2 starts with value dayFrom=2)</param>
        /// <param name="dayTo">Specifies the end day (i.e. period end is at day 4 ends with value dayTo=4)</param>
        /// <param name="hourOffset">Specifies an offset in hours</param>
        /// <example>
        /// This examples demonstrates a filter that restricts evaluation to marker instances from the
        /// previous one days.
        /// <code>
        /// PeriodBasedFilter timeFilter = new PeriodBasedFilter();
        /// timeFilter.ByDays(1, 4, 0);
        /// </code>
        /// </example>
        public void ByDays(int dayFrom, int dayTo, int hourOffset = 0)
        {
            this._days = new TrimmedPeriod(dayFrom, dayTo, hourOffset);
        }

        private string BuildPeriod()
        {
            // Four cases: nothing set gives an empty string, only days gives {days}, only names
            // gives {names}, and both give {days|names}.
            if (this._days == null && Names.IsEmpty)
            {
                return string.Empty;
            }
            if (this._days != null && Names.IsEmpty)
            {
                return string.Format(@"{{{0}}}", this._days);
            }
            if (this._days == null && !Names.IsEmpty)
            {
                return string.Format(@"{{{0}}}", Names.AsFilterDefinition());
            }
            return string.Format(@"{{{0}|{1}}}", this._days, Names.AsFilterDefinition());
        }
        
        public string AsFilterDefinition()
        {
            string period = BuildPeriod();
            string types = FilterParameters.ToDefinition(Types);
            if (!string.IsNullOrEmpty(types))
            {
                // Type filters follow the braces after a space. If there is no period the result
                // starts with a space, as in " types".
                period = string.Format(@"{0} {1}", period, types);
            }
            return period;
        }

        private sealed partial class TrimmedPeriod
        {
            private int _dayOffset;
            private int _trimDayOffset;
            private int _hourOffset;

            public TrimmedPeriod(int dayOffset, int hourOffset)
            {
                this.SetDayOffset(dayOffset);
                this.SetTrimDayOffset(dayOffset);
                this.SetHourOffset(hourOffset);
            }
            
            public TrimmedPeriod(int dayOffset, int trimDayOffset, int hourOffset)
            {
                // Throws ArgumentException so that the trim day is never before the start day; an
                // equal value is allowed.
                if (trimDayOffset < dayOffset)
                {
                    throw new ArgumentException(@"TrimDayOffset must be greater than or equal to dayOffset parameter");
                }
                SetDayOffset(dayOffset);
                SetTrimDayOffset(trimDayOffset);
                SetHourOffset(hourOffset);
            }

            public TrimmedPeriod(int hourOffset)
            {
                int dayOffset;
                // A day offset of -1 is the marker that ToString renders as "-hours".
                SetTrimDayOffset(dayOffset = -1);
                SetDayOffset(dayOffset);
                SetHourOffset(hourOffset);
            }
            
            public override string ToString()
            {
                // Examples: dayOffset -1 and 2 hours gives "-2"; days 1,1 and 0 hours gives
                // "{1}-0"; days 1,4 and 0 hours gives "{1,4}-0".
                if (GetDayOffset() < 0)
                {
                    return string.Format(@"-{0}", GetHourOffset());
                }
                if (GetDayOffset() == GetTrimDayOffset())
                {
                    return string.Format(@"{{{0}}}-{1}", GetDayOffset(), GetHourOffset());
                }
                return string.Format(@"{{{0},{1}}}-{2}", GetDayOffset(), GetTrimDayOffset(), GetHourOffset());
            }
        }
    }
}

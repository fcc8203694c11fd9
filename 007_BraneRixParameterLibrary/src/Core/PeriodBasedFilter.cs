/*
 * Describes a period filter from an optional day selection, named periods and type conditions. The
 * ByDays overloads replace the single day selection, so the last call wins. AsFilterDefinition
 * renders the days and names in parentheses and appends the type filter in square brackets when it
 * produces text. The private Days class holds either one day, a day range or the all-days form,
 * each with an hour offset.
 */
using BraneRix.ComponentModel;
using System.Linq;

namespace BraneRix.ParameterLibrary.Core
{
    public class PeriodBasedFilter : IFilterDef
    {
        /// <summary>
        /// Null until a ByDays overload is called, and that null is what leaves days out of the
        /// definition.
        /// </summary>
        private Days _days;

        public PeriodBasedFilter()
        {
            Types = new TypeBasedFilter();
            Names = new NameBasedFilter();
        }

        public TypeBasedFilter Types { get; private set; }
        public NameBasedFilter Names { get; private set; }

        /// <summary>
        /// A single int argument binds to the hourOffset-only overload, so this one is reached only
        /// with two arguments.
        /// </summary>
        public void ByDays(int dayOffset = 0, int hourOffset = 0)
        {
            _days = new Days(dayOffset, hourOffset);
        }

        public void ByDays(int hourOffset = 0)
        {
            _days = new Days(hourOffset);
        }

        public void ByDays(int dayFrom, int dayTo, int hourOffset = 0)
        {
            _days = new Days(dayFrom, dayTo, hourOffset);
        }

        /// <summary>
        /// Covers the four combinations of days and names: nothing gives an empty string, and both
        /// give "(day2+6, named:x)" for day 2, offset 6 and one named period x.
        /// </summary>
        private string ToBaseDefinition()
        {
            if (_days == null && this.Names.IsEmpty)
                return string.Empty;

            if (_days != null && this.Names.IsEmpty)
                return string.Format("({0})", _days);

            if (_days == null && !this.Names.IsEmpty)
                return string.Format("({0})", Names.AsFilterDefinition());

            return string.Format("({0}, {1})", _days, Names.AsFilterDefinition());
        }

        public string AsFilterDefinition()
        {
            var baseDef = ToBaseDefinition();

            // When there are no days and no names but types are set, the result starts directly
            // with "[".
            var typeDefs = FilterParameters.ToDefinition(new IFilterDef[] { Types });
            if (!string.IsNullOrEmpty(typeDefs))
                baseDef = string.Format("{0}[{1}]", baseDef, typeDefs);

            return baseDef;
        }

        #region Nested type: Days

        /// <summary>
        /// DayFrom and DayTo are inclusive bounds; a single day sets both to the same value.
        /// </summary>
        private class Days
        {
            public Days(int dayOffset, int hourOffset)
            {
                DayFrom = dayOffset;
                DayTo = dayOffset;
                HourOffset = hourOffset;
            }

            public Days(int dayFrom, int dayTo, int hourOffset)
            {
                // Only the range constructor checks the order; equal bounds are allowed and render
                // like a single day.
                if (dayTo < dayFrom)
                    throw new System.ArgumentException("Day to cannot be less than day from");

                this.DayFrom = dayFrom;
                this.DayTo = dayTo;
                this.HourOffset = hourOffset;
            }

            public Days(int hourOffset)
            {
                // DayFrom -1 is the value ToString tests with DayFrom < 0 to print the all-days
                // form; a negative day passed to the other constructors renders the same way.
                this.DayFrom = this.DayTo = -1;
                this.HourOffset = hourOffset;
            }

            public int DayFrom { get; private set; }
            public int DayTo { get; private set; }
            public int HourOffset { get; private set; }

            /// <summary>
            /// Examples: all days with offset 3 gives "days+3", day 2 with offset 0 gives "day2+0",
            /// and days 1 to 3 with offset 4 gives "day1-3+4".
            /// </summary>
            public override string ToString()
            {
                if (DayFrom < 0)
                    return string.Format("days+{0}", HourOffset);

                if (DayFrom == DayTo)
                    return string.Format("day{0}+{1}", DayFrom, HourOffset);

                return string.Format("day{0}-{1}+{2}", DayFrom, DayTo, HourOffset);
            }
        }

        #endregion
    }
}

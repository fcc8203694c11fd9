/*
 * Turns a set of time periods into day-sized windows, stored as an array in the order they were
 * produced. From picks a strategy. Spans up to 24 hours become one window. Longer spans are walked
 * day by day after Enclosure aligns periods from different days onto one day. Fixed 12:00-to-12:00
 * windows from Overlapping are used when a single period is too long or alignment still spans more
 * than a day. DaysEnclosureFrom returns only the enclosing period of the same choice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
    public class Days : IEnumerable<Period>
    {
        private readonly Period[] _days;

        private Days(IEnumerable<Period> days)
        {
            _days = days.ToArray();
        }

        /// <summary>
        /// For each period after the first, this builds copies with its time of day on the day
        /// before, the day of and the day after the current enclosure's start date. It keeps the
        /// copy whose center is nearest the enclosure's center and ORs it in; if no copy is within
        /// three days, the day-before copy is used. Example: 08:00-09:00 on day D then 08:30-09:30
        /// on day D+2 gives candidate centers at 09:00 on D-1, D and D+1. D is nearest at 30
        /// minutes, so the result is D 08:00-09:30.
        /// </summary>
        private static Period Enclosure(Periods periods)
        {
            // from closest day before to closed day after
            var allDays = new Periods();
            foreach (var p in periods)
            {
                if (allDays.IsEmpty)
                {
                    allDays.Add(p);
                }
                else
                {
                    var ii = 0;
                    var days = new Period[3];
                    var d = TimeSpan.FromDays(3);
                    var enclosingPeriod = allDays.Enclosing;
                    var dt = new DateTime(enclosingPeriod.From.Year, enclosingPeriod.From.Month, enclosingPeriod.From.Day, p.From.Hour, p.From.Minute, p.From.Second, DateTimeKind.Unspecified);
                    for (var j = 0; j < 3; j++)
                    {
                        var ndt = dt.AddDays(j-1);
                        var nPeriod = new Period(ndt, ndt + p.Duration);
                        days[j] = nPeriod;
                        var nd = TimeSpan.FromSeconds(Math.Abs((nPeriod.Center - allDays.Enclosing.Center).TotalSeconds));
                        if (nd >= d) continue;
                        ii = j;
                        d = nd;
                    }
                    allDays |= days[ii];
                }
            }
            return allDays.Enclosing;
        }

        public static Period DaysEnclosureFrom(Periods periods)
        {
            if (periods.IsEmpty)
            {
                return Period.Empty;
            }
            // Any single period longer than a day skips alignment and is covered by 12:00-to-12:00
            // windows.
            if (periods.Any(p => p.Duration.TotalHours > 24))
            {
                // we don't check day end or day begin because we don't want to pass midnight or lunchtime here
                return Overlapping(periods.Enclosing, 12).Enclosing;
            }

            return periods.Enclosing.Duration.TotalHours > 24
                       ? Enclosure(periods)
                       : periods.Enclosing;
        }

        public static Days From(Periods periods)
        {
            if (periods.IsEmpty)
            {
                return Empty;
            }
            if (periods.Any(p => p.Duration.TotalHours > 24))
            {
                // to overly long periods are broken into overlapping days

                // we don't check day end or day begin because we don't want to pass midnight or lunchtime here
                return Overlapping(periods.Enclosing, 12);
            }
            if (periods.Enclosing.Duration.TotalHours <= 24)
            {
                var days = new Period(periods.Enclosing);
                return new Days(new[] { days });
            }
            var allDays = new List<Period>();
            var period = Enclosure(periods);
            // Only an aligned span of at most 24 hours can be walked day by day; a longer one
            // falls back to Overlapping.
            if (period.Duration <= TimeSpan.FromHours(24))
            {
                // Steps one day at a time from the aligned start until the real end. It keeps each
                // window's intersection with the periods when that overlaps their enclosure, so
                // each day is trimmed to the actual data.
                for (var rd = period.From; rd < periods.Enclosing.To; rd = rd.AddDays(1))
                {
                    var rdp = new Period(rd, TimeSpan.FromHours(24));
                    var intersection = (rdp & periods).Enclosing;
                    if (intersection.Overlaps(periods.Enclosing))
                    {
                        allDays.Add(intersection);
                    }
                }
                return new Days(
                    allDays.Select(p => new Period(p))
                  );
            }
            // if something goes wrong here we just break the periods into overlapping days
            return Overlapping(periods.Enclosing, 12);
        }

        /// <summary>
        /// Builds a new empty instance on each access.
        /// </summary>
        public static Days Empty => new Days(new Period[0]);

        // overlapping days always start and end with hourOffset exactly
        // so a day until the next day has hourOffset = 0
        public static Days Overlapping(Period period, Int32 hourOffset = 0)
        {
            var dd = new List<Period>();
            if (!period.IsEmpty)
            {
                if (period.Duration.TotalDays < 300)
                {
                    // Starts a day before From at hourOffset o'clock so the window holding From is
                    // found; each window lasts one day minus a second. Example: D 15:00 to D+1
                    // 10:00 with offset 12 starts at D-1 12:00 and skips D-1 12:00 to D 11:59:59.
                    // It keeps D 12:00 to D+1 11:59:59 and stops at D+1 12:00. Periods of 300 days
                    // or more give no windows.
                    var dt = period.From.AddDays(-1);
                    dt = new DateTime(dt.Year, dt.Month, dt.Day, hourOffset, 0, 0);
                    for (; dt < period.To; dt = dt.AddDays(1))
                    {
                        var tempPeriod = new Period(dt, dt.AddDays(1).AddSeconds(-1));
                        if (tempPeriod.Overlaps(period))
                        {
                            dd.Add(new Period(tempPeriod));
                        }
                    }
                }
            }
            return new Days(dd);
        }

        public Periods Periods {
            get {
                var allDays = new Periods();
                foreach (var pp in _days)
                {
                    // Joins the days with OrWith into one Periods, so the result follows that
                    // type's union rules.
                    allDays.OrWith(pp);
                }
                return allDays;
            }
        }
        
        public Period this[int index] => _days[index];

        public int Count => _days.Length;

        public Period Enclosing {
            get {
                if (_days.Length > 0)
                {
                    // Uses the first and last stored days, relying on the time order in which the
                    // factory methods produce them.
                    return new Period(_days.First().From, _days.Last().To);
                }
                return Period.Empty;
            }
        }


        public IEnumerator<Period> Enumerate()
        {
            return ((IEnumerable<Period>)_days).GetEnumerator();
        }

        public IEnumerator<Period> GetEnumerator()
        {
            return Enumerate();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Enumerate();
        }
    }
}

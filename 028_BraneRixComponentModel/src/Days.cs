using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Provides a collection of days (as <see cref="Period"/> objects) within a larger period
    /// </summary>
    /// <remarks>
    /// Each period represents a day as returned from 
    /// <see cref="DateTime.Date"/>. Overlapping days exceeding the largest span 
    /// (<see cref="Days.From(Periods)"/> will fallback to 
    /// <see cref="Days.Overlapping(Period, int)"/>) will use the same 
    /// principle, that is, the days does not necessarilly start at hour 00:00:00.000 
    /// (this will be returned by the overlapping method but will be an exception in 
    /// the From method) </remarks>
    public class Days : IEnumerable<Period>
    {
    Period[] _periods;
    


        private Days(IEnumerable<Period> days)
        {
            _periods = new List<Period>(days).ToArray();
        }
        
        
        /// <summary>
        /// Creates a list of <see cref="Days"/> objects where each period is normalized to one full day, i.e. 
        /// from 00:00:00.000 to the next day 00:00:00.000.
        /// </summary>
        public static Days From(Periods periods)
        {            
            // Any period longer than a day gives 24 hour days starting at 12:00 rather than at
            // midnight.
            if (periods.IsEmpty)
                return Empty;
                
            // Stop if any period is longer than a day
            if (periods.Any(p => p.Duration.TotalHours > 24))
                return Overlapping(periods.Enclosing, 12); // If overlapping days, return overlapping days

            // All periods fit within a single day
            if (periods.Enclosing.Duration.TotalHours <= 24)
                return new Days(new Period[] { new Period(periods.Enclosing) });
            
            Periods normalized = new Periods();
            // Normalize periods so that they fill out entire days (same structure as overlapping days)
            foreach (Period p in periods)
            {
                if (normalized.IsEmpty)
                {
                    normalized.Add(p);
                }
                else
                {
                    int offsetIndex = 0; // First day, i.e. same as period p
                    Period[] days = new Period[3];
                    // Three days is more than any of the three candidate offsets can reach, so the
                    // first candidate always wins the first comparison.
                    TimeSpan diff = TimeSpan.FromDays(3); // Larger than any other diff
                    
                    for (int i = 0; i < 3; i++)
                    {
                        // Tries the same time of day on the day before, the day itself and the day
                        // after, relative to the start of the enclosing period. It keeps whichever
                        // centre lies nearest the current enclosing centre.
                        DateTime date = new DateTime(normalized.Enclosing.From.Year, normalized.Enclosing.From.Month, normalized.Enclosing.From.Day, p.From.Hour, p.From.Minute, p.From.Second).AddDays(i - 1);
                        Period day = new Period(date, date + p.Duration);
                        days[i] = day;

                        TimeSpan offset = day.Center - normalized.Enclosing.Center;
                        TimeSpan newDiff = TimeSpan.FromSeconds(Math.Abs(offset.TotalSeconds));
                        
                        if (newDiff < diff)
                        {
                            offsetIndex = i;
                            diff = newDiff;
                        }
                    }
                    
                    normalized |= days[offsetIndex];
                }
            }

            // Now convert normalized periods to days
            if (normalized.Enclosing.Duration <= TimeSpan.FromHours(24))
            {
                List<Period> days = new List<Period>();

                // Days begin at the normalized start time, not at midnight. Each is cut to its
                // overlap with the input periods.
                for (DateTime day = normalized.Enclosing.From; day < periods.Enclosing.To; day = day.AddDays(1))
                {
                    Period period = new Period(day, TimeSpan.FromHours(24));
                    period = (period & periods).Enclosing;

                    if (period.Overlaps(periods.Enclosing))
                        days.Add(period);
                }

                return new Days(days.Select(p => new Period(p)));
            }

            // If the normalized day pattern still spans more than 24 hours, the periods do not
            // fold into a single day pattern.
            return Overlapping(periods.Enclosing, 12); // > 24 hrs, must mean overlapping days
        }
        
        
        /// <summary>
        /// An empty <see cref="Days"/> object
        /// </summary>
        public static Days Empty
        {
            get { return new Days(new Period[0]); }
        }
        
        
        /// <summary>
        /// Returns a <see cref="Periods"/> object that hold overlapping 24 
        /// hour (i.e. not necessarilly nor correct 00:00:00.000 to next day 
        /// 00:00:00.000) and <see cref="Enclosing"/> collection of days 
        /// as <see cref="Period"/> objects
        /// </summary>
        public static Days Overlapping(Period period, int hourOffset = 0)
        {
            List<Period> days = new List<Period>();
            
            if (!period.IsEmpty)
            {
                // Periods of 300 days or more give an empty result instead of listing each day.
                if (period.Duration.TotalDays < 300)
                {
                    DateTime date = period.From.AddDays(-1);
                    // Starting a day early makes sure the day holding period.From is included when
                    // hourOffset is later than that time.
                    date = new DateTime(date.Year, date.Month, date.Day, hourOffset, 0, 0);

                    for (; date < period.To; date = date.AddDays(1))
                    {
                        Period p = new Period(date, date.AddDays(1));
                        
                        if (p.Overlaps(period))
                            days.Add(new Period(p));
                    }
                }
            }
            
            return new Days(days);
        }
        
        
        /// <summary>
        /// Returns the <see cref="Days"/> object converted to a <see cref="Periods"/> object
        /// </summary>
        public Periods Periods
        {
            get
            {
                Periods p = new Periods();
                
                // OrWith merges adjacent or overlapping days, so the result may hold fewer periods
                // than Count.
                foreach (Period period in _periods)
                    p.OrWith(period);
                
                return p;
            }
        }


        /// <summary>
        /// Gets a period from a <see cref="Days"/> collection specified by an index
        /// </summary>
        /// <param name="index">Index of period to get</param>
        public Period this[int index]
        {
            get { return _periods[index]; }
        }
        
        
        /// <summary>
        /// Gets the count of days in this <see cref="Days"/> object
        /// </summary>
        public int Count
        {
            get { return _periods.Length; }
        }
        
        
        /// <summary>
        /// Gets the period from the first day to the last
        /// </summary>
        public Period Enclosing
        {        
            get
            {
                if (_periods.Length > 0)
                    return new Period(_periods.First().From, _periods.Last().To);

                return Period.Empty;
            }
        }

        
        /// <summary>
        /// Returns an enumerator that enumerates each day as a <see cref="Period"/> object
        /// </summary>
        public IEnumerator<Period> Enumerate()
        {
            return ((IEnumerable<Period>)_periods).GetEnumerator();
        }
        /// <summary>
        /// Returns an enumerator that enumerates each day as a <see cref="Period"/> object
        /// </summary>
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

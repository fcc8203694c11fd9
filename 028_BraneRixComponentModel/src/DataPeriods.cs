using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents a list of ordered periods with data
    /// </summary>
    /// <typeparam name="T">The type of periods to keep with data</typeparam>
    public class DataPeriods<T> where T : Period
    {
    /// <summary>
    /// Kept in the order added. FindFirstMatchingIndex assumes they are ascending and do not
    /// overlap.
    /// </summary>
    List<T> _periods;
    


        /// <summary>
        /// Initializes a new instance of the <see cref="DataPeriods{T}"/> class
        /// </summary>
        public DataPeriods()
        {
            _periods = new List<T>();
        }
        
        
        
        /// <summary>
        /// Gets the period at a specified index
        /// </summary>
        /// <param name="index">Index of period to get</param>
        public T this[int index]
        {
            get { return _periods[index]; }
        }
        
        
        /// <summary>
        /// Gets the count of periods in the container
        /// </summary>
        public int Count
        {
            get { return _periods.Count; }
        }
        
        
        
        /// <summary>
        /// Adds a period to the end of the container
        /// </summary>
        /// <param name="period">The period to add</param>
        public void Add(T period)
        {
            _periods.Add(period);
        }

        
        /// <summary>
        /// Finds the index of the first period with data that matches
        /// a period
        /// </summary>
        /// <param name="period">The period to find a matching period for</param>
        public int FindFirstMatchingIndex(Period period)
        {
            // Returns -1 when the container is empty or the period lies entirely outside the
            // covered span.
            if (_periods.Count == 0 ||
               _periods[0].From > period.To ||
               _periods[_periods.Count - 1].To < period.From)
                return -1;
                
            if (_periods.Count == 1 || period.From < _periods[0].From)
                return 0;

            TimeSpan timeSpan = _periods[_periods.Count - 1].To - _periods[0].From;
            TimeSpan time = period.From - _periods[0].From;

            // Give the closest estimate
            int estimatedIndex = Math.Max((int)((_periods.Count * time.Ticks) / timeSpan.Ticks) - 1, 0);

            // Search in one direction only, so the search stops in a gap between periods
            bool? movingUp = null;
            int i;

            // movingUp stops the search from bouncing back and forth. If it lands in a gap, the
            // loop ends at that neighbouring index.
            for (i = estimatedIndex; i >= 0 && i < _periods.Count; )
            {
                if (period.From > _periods[i].To && (!movingUp.HasValue || movingUp.Value))
                {
                    i++;
                    movingUp = true;
                }
                else if (period.From < _periods[i].From && (!movingUp.HasValue || !movingUp.Value))
                {
                    i--;
                    movingUp = false;
                }
                else
                    return (movingUp.HasValue && !movingUp.Value && period.From > _periods[i].To) ? i + 1 : i;
            }
            
            // Clamps an index that walked off either end back into the valid range.
            return Math.Min(Math.Max(i, 0), _periods.Count - 1);
        }
    }
}

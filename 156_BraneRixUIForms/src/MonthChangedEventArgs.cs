using System;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// Current month date
    /// </summary>
    public class MonthChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Month is 1-12 and the year is a four-digit calendar year, as passed by the raiser.
        /// </summary>
        private int calMonth;
        private int calYear;

        /// <summary>
        /// Leaves Month and Year at 0.
        /// </summary>
        public MonthChangedEventArgs()
        { }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="month">The month of the <see cref="MonthChangedEventArgs"/> object.</param>
        /// <param name="year">The year of the <see cref="MonthChangedEventArgs"/> object.</param>
        public MonthChangedEventArgs(int month, int year)
        {
            calMonth = month;
            calYear = year;
        }

        /// <summary>
        /// Represents the current month date.
        /// </summary>
        public int Month
        {
            get { return calMonth; }
        }

        /// <summary>
        /// Represents the current year date.
        /// </summary>
        public int Year
        {
            get { return calYear; }
        }
    }
}

// Written from its caller MonthCalendar, in Month.cs: new ActiveMonth(calendar), Month, Year, SilentMode
// and the ActiveMonthChanged event); the class is in no part.
using System;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// The month and year a MonthCalendar shows. Taking a new month or year moves the calendar's day grid to that
    /// month and raises ActiveMonthChanged. With SilentMode on, a value that would put the shown month outside the
    /// calendar's MinDate..MaxDate is refused without a word (the value stays); with it off (the start), values are
    /// taken as given. Starts at today's month.
    /// </summary>
    public class ActiveMonth
    {
        private readonly MonthCalendar _calendar;
        private int _month;
        private int _year;

        public ActiveMonth(MonthCalendar calendar)
        {
            _calendar = calendar;
            _month = DateTime.Today.Month;
            _year = DateTime.Today.Year;
        }

        public event MonthChangedEventHandler ActiveMonthChanged;

        public bool SilentMode { get; set; }

        public int Month
        {
            get { return _month; }
            set { Show(value, _year); }
        }

        public int Year
        {
            get { return _year; }
            set { Show(_month, value); }
        }

        private void Show(int month, int year)
        {
            if (month == _month && year == _year)
                return;
            var start = new DateTime(year, month, 1);
            if (SilentMode && (start < new DateTime(_calendar.MinDate.Year, _calendar.MinDate.Month, 1) || start > _calendar.MaxDate))
                return;
            _month = month;
            _year = year;
            _calendar.Month.MonthStart = start;
            _calendar.Month.LayoutDays();
            _calendar.Invalidate();
            ActiveMonthChanged?.Invoke(this, new MonthChangedEventArgs(month, year));
        }
    }
}

/*
 * Orders ListView rows for column sorting. Duration columns compare the length of the Period in
 * each row's ColorMarker tag. Date-time columns, and ties in any column, fall back to that
 * Period's start. Every other column compares its sub-item text case-insensitively. The caller
 * sets SortColumn and Order before sorting, and Order None makes every pair compare equal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Controls
{
    public class EventListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Column indexes are copied from the constructor arguments, so later changes to the
        /// caller's sequences do not affect sorting. A column in neither list is sorted as text.
        /// </summary>
        private readonly List<int> _dateTimeList;
        private readonly List<int> _durationList;
        private readonly CaseInsensitiveComparer _stringComparer;

        public EventListViewColumnSorter(IEnumerable<int> dateTimeList, IEnumerable<int> timeSpanList)
        {
            SortColumn = 0;
            Order = SortOrder.None;
            _dateTimeList = dateTimeList.ToList();
            _durationList = timeSpanList.ToList();
            _stringComparer = new CaseInsensitiveComparer();
        }

        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            var leftItem = (ListViewItem)x;
            var rightItem = (ListViewItem)y;

            if (leftItem == null || rightItem == null) return 0;

            var compareResult = 0;

            if (_durationList.Contains(SortColumn))
            {
                var a = leftItem.Tag as EventListControl.ColorMarker;
                var b = rightItem.Tag as EventListControl.ColorMarker;
                compareResult = a == null || b == null ? 0 : TimeSpan.Compare(a.Marker.Period.Duration, b.Marker.Period.Duration);
            }
            else if (!_dateTimeList.Contains(SortColumn))
                compareResult = _stringComparer.Compare(leftItem.SubItems[SortColumn].Text, rightItem.SubItems[SortColumn].Text);

            // Date-time columns reach this point with 0, so they sort purely by Period.From; rows
            // with unequal durations or text keep their result. Rows whose Tag is not a
            // ColorMarker compare as equal.
            if (compareResult == 0)
            {
                var a = leftItem.Tag as EventListControl.ColorMarker;
                var b = rightItem.Tag as EventListControl.ColorMarker;
                compareResult = a == null || b == null ? 0 : DateTime.Compare(a.Marker.Period.From, b.Marker.Period.From);
            }

            switch (Order)
            {
                case SortOrder.Ascending:
                    return compareResult;
                case SortOrder.Descending:
                    return -compareResult;
                default:
                    return 0;
            }
        }
    }

}

/*
 * Builds a system smart-list library set that limits a recording search to a calendar range
 * measured from today. FindEntries writes start and/or stop tick bounds into the caller's filter
 * for the configured range, then passes that same filter to the indexer. The set's place in the
 * category tree is 300 plus the offset given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;

namespace BraneRix.UI.Core
{
    public class DateLibrarySet : StudyLibrarySet
    {
        private readonly DateRange _dateRange;
        private readonly int _priorityOffset;

        public DateLibrarySet(Guid id, string label, DateRange dateRange, int priorityOffset) : base(id, label)
        {
            _dateRange = dateRange;
            _priorityOffset = priorityOffset;
        }

        public override Image Image => Images.DateGroup;
        public override bool IsSystem => true;

        public override async Task<IEnumerable<RecordingEntry>> FindEntries(IRecordingIndexer indexer, LibrarySetFilter searchFilter)
        {
            // DateTime.Today is midnight at the start of the current local date, so every bound
            // below falls on a day boundary.
            var now = DateTime.Today;
            switch (_dateRange)
            {
                // Today sets only a start bound, and ThisYear does the same. Any bound not written
                // here keeps whatever value the caller's filter already had.
                case DateRange.Today:
                    searchFilter.StartTicks = DateTime.Today.Ticks;
                    break;
                case DateRange.ThisMonth:
                    var startTime = new DateTime(now.Year, now.Month, 1);
                    searchFilter.StartTicks = startTime.Ticks;
                    // The month ends one second before the next month starts. For a date in March,
                    // the range is 1 March 00:00:00 to 31 March 23:59:59.
                    searchFilter.StopTicks = startTime.AddMonths(1).AddSeconds(-1).Ticks;
                    break;
                case DateRange.LastMonth:
                    // AddMonths(-1) handles the year change. In January this gives 1 December of
                    // the previous year.
                    startTime = new DateTime(now.Year, now.Month, 1).AddMonths(-1);
                    searchFilter.StartTicks = startTime.Ticks;
                    searchFilter.StopTicks = startTime.AddMonths(1).AddSeconds(-1).Ticks;
                    break;
                case DateRange.ThisYear:
                    startTime = new DateTime(now.Year, 1, 1);
                    searchFilter.StartTicks = startTime.Ticks;
                    break;
                case DateRange.OlderStudies:
                    startTime = new DateTime(now.Year, 1, 1);
                    // Only a stop bound is set, one second before 1 January of this year. Older
                    // studies have no lower limit.
                    searchFilter.StopTicks = startTime.AddSeconds(-1).Ticks;
                    break;
            }
            return await indexer.FindByFilter(searchFilter);
        }

        public override string Category => Strings.SmartLists;
        /// <summary>
        /// For example, an offset of 2 gives a priority of 302.
        /// </summary>
        public override int CategoryTreePriority => 300 + _priorityOffset;
        public override string EmptyGroupLabel => Strings.NoMatchingRecordings;
    }
}

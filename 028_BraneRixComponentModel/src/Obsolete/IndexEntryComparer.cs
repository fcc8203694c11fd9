/*
 * Orders recording entries by one field chosen by the sort type, ascending or descending.
 * Compare(RecordingEntry, RecordingEntry) picks the field and hands it to a typed overload for
 * nullable dates, nullable durations or strings, or compares OpenCount directly. The overloads
 * differ on missing values: entries without a date or duration go last in both directions, while
 * null strings go first when ascending and last when descending.
 */
namespace BraneRix.ComponentModel.Obsolete
{
    using System;
    using System.Collections.Generic;

    public class IndexEntryComparer : IComparer<RecordingEntry>
    {
        private readonly bool _descending;
        private readonly RecordingSortType _sortType;

        public IndexEntryComparer(bool sortDown, RecordingSortType sortType)
        {
            _sortType = sortType;
            _descending = sortDown;
        }
        /// <summary>
        /// Returns -1 when only the first has a value and 1 when only the second does, so empty
        /// dates always sort after filled ones; two empties are equal. Descending swaps only the -1
        /// and 1 results from DateTime.Compare, leaving equality at 0.
        /// </summary>
        private int Compare(DateTime? nullable1, DateTime? nullable2)
        {
            // Intial Compare, and handle case where there is no value
            int result = 1;
            if ((nullable1 != null) && (nullable2 == null))
                result = -1;
            else if ((nullable1 == null) && (nullable2 != null))
                result = 1;
            else if ((nullable1 == null))
                result = 0;
            else
            {

                // Actually compare because there are values
                result = DateTime.Compare(nullable1.Value, nullable2.Value);

                if (_descending)
                {
                    // need opposite values
                    if (result == 1)
                        result = -1;
                    else if (result == -1)
                        result = 1;
                }
            }
            return result;
        }
        /// <summary>
        /// Follows the same rules as the date overload, using TimeSpan.Compare.
        /// </summary>
        private int Compare(TimeSpan? nullable1, TimeSpan? nullable2)
        {
            // Intial Compare, and handle case where there is no value
            int result = 1;
            if ((nullable1 != null) && (nullable2 == null))
                result = -1;
            else if ((nullable1 == null) && (nullable2 != null))
                result = 1;
            else if ((nullable1 == null))
                result = 0;
            else
            {
                // Actually compare because there are values
                result = TimeSpan.Compare(nullable1.Value, nullable2.Value);
                if (_descending)
                {
                    // need opposite values
                    if (result == 1)
                        result = -1;
                    else if (result == -1)
                        result = 1;
                }
            }
            return result;
        }
        /// <summary>
        /// Compares ignoring case under the current culture. Descending reverses the argument order
        /// rather than the result, and a lone null moves from first to last: ascending, null sorts
        /// before Abc; descending, null sorts after Abc.
        /// </summary>
        private int Compare(string string1, string string2)
        {
            if ((string1 == null) && (string2 == null))
                return 0;
            if (this._descending)
            {
                if (string1 == null)
                    return 1;
                if (string2 == null)
                    return -1;
                return string.Compare(string2, string1, StringComparison.CurrentCultureIgnoreCase);
            }
            if (string1 == null)
                return -1;
            if (string2 == null)
                return 1;
            return string.Compare(string1, string2, StringComparison.CurrentCultureIgnoreCase);
        }
        #region IComparer<RecordingEntry> Members

        /// <summary>
        /// Each case hands the chosen field of both entries to the matching overload, so the
        /// field's type picks the rules for nulls and direction.
        /// </summary>
        public int Compare(RecordingEntry x, RecordingEntry y)
        {
            switch (_sortType)
            {
                case RecordingSortType.ID:
                    return Compare(x.ID, y.ID);
                case RecordingSortType.Tags:
                    return Compare(x.Tags, y.Tags);
                case RecordingSortType.LastOpened:
                    return Compare(x.LastOpened, y.LastOpened);
                case RecordingSortType.RecDuration:
                    return Compare(x.RecordingDuration, y.RecordingDuration);
                // Compared inline; descending swaps the operands instead of the result.
                case RecordingSortType.OpenCount:
                    if (this._descending)
                        return y.OpenCount.CompareTo(x.OpenCount);
                    return x.OpenCount.CompareTo(y.OpenCount);
                case RecordingSortType.Path:
                    return Compare(x.Path, y.Path);
                case RecordingSortType.RecDate:
                    return Compare(x.RecordingDate, y.RecordingDate);
                case RecordingSortType.Subject:
                    return Compare(x.Subject, y.Subject);
                case RecordingSortType.RecType:
                    return Compare(x.RecordingType, y.RecordingType);
                // For any other sort type only the same instance counts as equal; every other pair
                // reports x first.
                default:
                    if ((object)x == (object)y)
                        return 0;
                    else
                        return -1;
            }
        }



        #endregion
    }
}

/*
 * Holds the criteria for filtering and ordering a library set of recordings: a text query of a
 * chosen filter type, allowed statuses, tick bounds, a sort column with direction and priority,
 * and a page size. FilterType is fixed at construction, and everything else can be set.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel.Status;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
    public class LibrarySetFilter
    {
        #region Constructors
        public LibrarySetFilter()
        {
            // Without arguments the filter searches any field, and Query stays null.
            FilterType = LibrarySetFilterType.AnyField;
        }

        public LibrarySetFilter(LibrarySetFilterType filterType, string query)
        {
            Query = query;
            FilterType = filterType;
        }
        #endregion

        #region Properties
        public string Query { get; set; }

        public List<RecordingStatus> AllowedStatuses { get; set; }

        public string OrderByColumn { get; set; }

        public bool Ascending { get; set; }

        public int OrderPriority { get; set; }

        public long? StartTicks { get; set; }

        public long? LastOpenedTicks { get; set; }

        public long? StopTicks { get; set; }

        public int? PageSizeLimit { get; set; }

        public bool IsCustomField { get; set; }

        public LibrarySetFilterType FilterType { get; private set; }

        public bool IsEmpty
        {
            get
            {
                // IsEmpty looks only at the trimmed query and the start and stop ticks; statuses,
                // ordering, page size and LastOpenedTicks do not affect it.
                var query = Query?.Trim();
                return query.IsNullOrWhiteSpace() && StartTicks == null && StopTicks == null;
            }
        }
        #endregion
    }
}

/*
 * Holds one ColumnCache per grid column, keyed by GridColumn. GridColumn sorts by Column.Name, so
 * columns that share a name share a cache.
 */
using System.Collections.Generic;

namespace BraneRix.UI.Forms.GridControl
{
    internal class GridCache
    {
        private SortedList<GridColumn, ColumnCache> _cache;

        public GridCache()
        {
            _cache = new SortedList<GridColumn, ColumnCache>();
        }

        public ColumnCache this[GridColumn column]
        {
            get
            {
                // Reading creates an empty cache for an unseen column, while ContainsRow checks
                // without creating one.
                if (!_cache.ContainsKey(column))
                {
                    _cache.Add(column, new ColumnCache());
                }
                return _cache[column];
            }
        }

        public bool ContainsRow(GridColumn column, int row)
        {
            return _cache.ContainsKey(column) && _cache[column].HasValue(row);
        }
    }
}

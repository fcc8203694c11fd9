/*
 * Caches the string array for each row of one grid column, keyed by row number in a SortedList.
 * The getter returns null for rows that were never stored.
 */
using System.Collections.Generic;

namespace BraneRix.UI.Forms.GridControl
{
    internal class ColumnCache
    {
        private readonly SortedList<int, string[]> _cache;

        public ColumnCache()
        {
			_cache = new SortedList<int, string[]>();
        }

        public void Clear()
        {
            _cache.Clear();
        }

        public bool HasValue(int row)
        {
            return _cache.ContainsKey(row);
        }

        public string[] this[int row]
        {
            get
            {
                if (!_cache.ContainsKey(row)) return null;
                return _cache[row];
            }
            set
            {
                // Clears the whole cache once it holds more than 1000 rows, even when the write
                // only updates an existing row, so it never holds more than 1001 entries.
                if (_cache.Count > 1000)
                    _cache.Clear();                    
                if (_cache.ContainsKey(row))
                {
                    _cache[row] = value;
                    return;
                }
                _cache.Add(row, value);
            }
        }
    }
}

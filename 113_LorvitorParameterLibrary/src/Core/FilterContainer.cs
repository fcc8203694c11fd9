/*
 * Collects filter definitions of one type T. Add accepts only T, but the filters are stored and
 * enumerated as IFilterDef in the order they were added. The container offers no way to remove
 * entries.
 */
using System.Collections;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Core
{
    public class FilterContainer<T> : IEnumerable<IFilterDef>
        where T : IFilterDef
    {
        /// <summary>
        /// Stored as IFilterDef so both enumerators can return the list's enumerator directly, with
        /// no conversion from T.
        /// </summary>
        private readonly List<IFilterDef> _filters;

        public FilterContainer()
        {
            _filters = new List<IFilterDef>();
        }

        public void Add(T filter)
        {
            _filters.Add(filter);
        }

        public IEnumerator<IFilterDef> GetEnumerator()
        {
            return _filters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _filters.GetEnumerator();
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    /// <summary>
    /// Provides the container for all epoch-based filter conditions.
    /// </summary>
    public class FilterContainer<T> : IEnumerable<IFilterDef>
        where T : IFilterDef
    {
        /// <summary>
        /// Stored as IFilterDef so the container can be enumerated as plain definitions, while Add
        /// still accepts only T.
        /// </summary>
        private readonly List<IFilterDef> _filters;

        /// <summary>
        /// Initializes a new instance of <code>FilterContainer</code> class.
        /// </summary>
        public FilterContainer()
        {
            _filters = new List<IFilterDef>();
        }

        /// <summary>
        /// Adds an instance of <see cref="IFilterDef"/>.
        /// </summary>
        /// <param name="filter">An instance of <see cref="IFilterDef"/></param>
        public void Add(T filter)
        {
            // There is no null or duplicate check. Insertion order is kept and decides the output
            // order.
            _filters.Add(filter);
        }

        /// <summary>
        /// Gets an enumerator that allows foreach-style iteration over the collection of strings.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> instance that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<IFilterDef> GetEnumerator()
        {
            // Both enumerators iterate the live list, so adding during enumeration throws.
            return _filters.GetEnumerator();
        }

        /// <summary>
        /// Gets an enumerator that allows foreach-style iteration over the collection of strings.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.IEnumerator"/> instance that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _filters.GetEnumerator();
        }
    }
}

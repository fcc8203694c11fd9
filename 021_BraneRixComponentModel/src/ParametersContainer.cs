/*
 * Keeps an ordered list of workspace parameters, with lookups by label or by definition and a
 * category set built only when first needed. Add updates the category cache only if it already
 * exists. Remove discards the cache, so the next read of Categories rebuilds it from the list.
 * Every Add, and every Remove that finds a match, raises Modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    public class ParametersContainer : IParameters
    {
        #region Members

        private List<IWorkspaceParameter> _parameters;
        /// <summary>
        /// Null until Categories is first read, and null again after each Remove.
        /// </summary>
        private HashSet<string> _cachedCategories;

        #endregion

        #region Constructor

        public ParametersContainer()
        {
            _parameters = new List<IWorkspaceParameter>();
        }

        #endregion

        #region Members

        public IEnumerator<IWorkspaceParameter> GetEnumerator()
        {
            return _parameters.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _parameters.GetEnumerator();
        }

        public int Count
        {
            get { return _parameters.Count; }
        }

        public void Add(IWorkspaceParameter parameter)
        {
            _parameters.Add(parameter);
            if( _cachedCategories != null && !_cachedCategories.Contains(parameter.Category) ) {
                _cachedCategories.Add(parameter.Category);
            }
            RaiseModifiedChanged();
        }

        public void Remove(IWorkspaceParameter parameter)
        {
            // Matches on Definition through string.CompareTo rather than by reference, so a
            // different instance with an equal definition removes the stored one. Only the first
            // match is removed, and a miss raises no event.
            IWorkspaceParameter toRemove = _parameters.FirstOrDefault(p => p.Definition.CompareTo(parameter.Definition) == 0);
            if (toRemove == null)
                return;
            _parameters.Remove(toRemove);
            // Cleared rather than edited, since another parameter may still share the removed
            // category.
            _cachedCategories = null;
            RaiseModifiedChanged();
        }

        public IWorkspaceParameter GetByName(string name)
        {
            // Returns the first parameter whose Label equals name exactly, or null if there is
            // none.
            return _parameters.FirstOrDefault(p => p.Label == name);
        }

        public IWorkspaceParameter Get(string definition)
        {
            // Null or empty definitions never match, so Get with an empty string returns null even
            // when such parameters exist.
            return _parameters.FirstOrDefault(p => !string.IsNullOrEmpty(p.Definition) && p.Definition == definition);
        }

        public IEnumerable<string> Categories
        {
            get
            {
                if (_cachedCategories == null)
                {
                    _cachedCategories = new HashSet<string>();
                    foreach (var p in _parameters)
                        _cachedCategories.Add(p.Category);
                }
                // Returns the live set, so a caller holding it sees later Add calls but not a
                // Remove, which replaces the set.
                return _cachedCategories;
            }
        }

        public IWorkspaceParameter Parse(string code)
        {
            return null;
        }

        public void Initialize(IData globalData, IData localData)
        {
        }

        public event EventHandler Modified;

        /// <summary>
        /// Public, so code outside this class can raise Modified too.
        /// </summary>
        public void RaiseModifiedChanged()
        {
            if (Modified != null)
            {
                Modified(this, new EventArgs());
            }
        }
        #endregion
    }
}

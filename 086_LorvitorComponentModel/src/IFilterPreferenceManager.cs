/*
 * Keeps a list of filter preferences that can be added, edited from an original to a new form,
 * removed or reset, then saved and loaded back.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface IFilterPreferenceManager
    {
        List<FilterPreference> AllPreferences { get; }
        void Add(FilterPreference filterPreference);
        void Edit(FilterPreference originalFilterPreference, FilterPreference editedFilterPreference);
        void Remove(FilterPreference filterPreference);
        void Reset();
        void Save();
        FilterPreference[] Load();
    }
}

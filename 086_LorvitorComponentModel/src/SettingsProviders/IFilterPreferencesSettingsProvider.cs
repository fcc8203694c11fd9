/*
 * Declares reading filter preferences and saving them as one batch of additions and removals.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IFilterPreferencesSettingsProvider
    {
        List<FilterPreference> GetFilterPreferences();
        void SaveFilterPreferences(List<FilterPreference> filterPreferencesToAdd, List<FilterPreference> filterPreferencesToRemove);
    }
}

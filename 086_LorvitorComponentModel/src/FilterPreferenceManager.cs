/*
 * Holds the loaded preferences in AllPreferences and records edits as pending add and remove
 * lists, which Save passes to the settings provider. Reset, which the constructor also calls,
 * drops pending changes and reloads from the provider. Save does not clear the lists, so a later
 * Save sends them again.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.ComponentModel
{
   public class FilterPreferenceManager : IFilterPreferenceManager
   {
      private IFilterPreferencesSettingsProvider _settingsProvider;

      private List<FilterPreference> _toAdd = new List<FilterPreference>();
      private List<FilterPreference> _toRemove = new List<FilterPreference>();

      public FilterPreferenceManager(IFilterPreferencesSettingsProvider provider)
      {
         _settingsProvider = provider;
         Reset();
      }

      public List<FilterPreference> AllPreferences { get; private set; }

      public FilterPreference[] Load()
      {
         return _settingsProvider.GetFilterPreferences().ToArray();
      }

      public void Save()
      {
         _settingsProvider.SaveFilterPreferences(_toAdd, _toRemove);
      }

      public void Reset()
      {
         _toAdd = new List<FilterPreference>();
         _toRemove = new List<FilterPreference>();
         this.AllPreferences = this.Load().ToList();
      }

      public void Add(FilterPreference filterPreference)
      {
         // A pending removal with the same name, ignoring case, is cancelled. If there is none,
         // Remove(null) finds nothing and leaves the list unchanged.
         var toRemove = _toRemove.FirstOrDefault(a => string.Equals(a.Name, filterPreference.Name, System.StringComparison.InvariantCultureIgnoreCase));

         _toRemove.Remove(toRemove);
         _toAdd.Add(filterPreference);
         AllPreferences.Add(filterPreference);
      }

      public void Edit(FilterPreference originalFilterPreference, FilterPreference editedFilterPreference)
      {
         if (_toAdd.Contains(originalFilterPreference))
         {
            _toAdd.Remove(originalFilterPreference);
         }
         // The original is queued for removal even when it was only a pending add, and the edited
         // one is queued as a new add.
         _toRemove.Add(originalFilterPreference);
         AllPreferences.Remove(originalFilterPreference);

         _toAdd.Add(editedFilterPreference);
         AllPreferences.Add(editedFilterPreference);
      }

      public void Remove(FilterPreference preferenceToRemove)
      {
         var toRemoveFromAdd = _toAdd.FirstOrDefault(a => string.Equals(a.Name, preferenceToRemove.Name, System.StringComparison.InvariantCultureIgnoreCase));
         _toAdd.Remove(toRemoveFromAdd);

         // A database removal is queued only when no loaded preference has an Id, or when this
         // nonzero Id appears in the list. An unsaved new preference with Id 0 among saved ones is
         // just dropped.
         if (AllPreferences.All(p => p.Id == 0) // All have id = 0, we can always remove
            ||
             preferenceToRemove.Id != 0 &&
             AllPreferences.Any(a => a.Id == preferenceToRemove.Id)) // Id is set, value exists in database
         {
            _toRemove.Add(preferenceToRemove);
         }

         AllPreferences.Remove(preferenceToRemove);
      }
   }
}

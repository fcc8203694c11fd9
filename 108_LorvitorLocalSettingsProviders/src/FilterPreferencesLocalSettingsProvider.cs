/*
 * Loads and saves filter preferences from a global and a local IData store, with static helpers
 * for an external store. Global entries come first and are flagged IsGlobal. A local entry is
 * hidden when a global one already has the same name, ignoring case in the current culture. Saves
 * and deletes touch only the local store and skip anything flagged global.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.LocalSettingsProviders
{
	public class FilterPreferencesLocalSettingsProvider : IFilterPreferencesSettingsProvider
	{
		private readonly IData _localData;
		private readonly IData _globalData;

		public FilterPreferencesLocalSettingsProvider(IData localData, IData globalData)
		{
			_localData = localData;
			_globalData = globalData;
		}

		public static IList<FilterPreference> GetFilterPreferencesFromExternal(IData database)
		{
			// Keeps the first row for each Name. Grouping is case-sensitive, so "Alpha" and
			// "alpha" both survive, unlike the comparison in GetFilterPreferences.
			return database.All<FilterPreference>()
				.ConvertTo<FilterPreference>()
				.GroupBy(p => p.Name)
				.Select(g => g.First())
				.ToList();
		}

		public static void SaveFilterPreferencesToExternal(IData database, IEnumerable<FilterPreference> filterPreferences)
		{
			database.Write(filterPreferences.Where(p => !p.IsGlobal));
		}

		public List<FilterPreference> GetFilterPreferences()
		{
			List<FilterPreference> preferences = new List<FilterPreference>();

			// global filters
			if (_globalData != null)
			{
				FilterPreference[] globalFilters = _globalData.All<FilterPreference>().ConvertTo<FilterPreference>();

				foreach (FilterPreference filter in globalFilters)
				{
					filter.IsGlobal = true;
				}

				preferences.AddRange(globalFilters);
			}

			// local filters
			if (_localData != null)
			{
				// The predicate checks against the preferences list, so a local filter named like
				// any global one is dropped.
				IEnumerable<FilterPreference>
					localFilters = _localData.All<FilterPreference>().ConvertTo<FilterPreference>()
						.Where(i => preferences.All(p => !string.Equals(p.Name, i.Name, StringComparison.CurrentCultureIgnoreCase)));
				preferences.AddRange(localFilters);
			}
			return preferences;
		}

		public void SaveFilterPreferences(List<FilterPreference> filterPreferencesToAdd, List<FilterPreference> filterPreferencesToRemove)
		{
			// Removals are applied before additions within one transaction. Global entries in
			// either list are ignored, and either list may be null.
			_localData.BeginTransaction();

			if (filterPreferencesToRemove != null)
			{
				filterPreferencesToRemove.Where(p => !p.IsGlobal).ToList().ForEach(p => { _localData.Delete(p); } );
			}

			if (filterPreferencesToAdd != null)
			{
				IEnumerable<FilterPreference> filters = filterPreferencesToAdd.Where(p => !p.IsGlobal);
				_localData.Write(filters);
			}

			_localData.CommitTransaction();
		}
	}
}

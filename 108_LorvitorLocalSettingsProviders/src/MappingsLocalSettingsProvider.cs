/*
 * Loads and saves mapping items across local and global IData stores, with static helpers for an
 * external store. MappingItemDb.UpdateDatabase runs on a store before it is read or written here:
 * in the constructor for the local and global pair, and in the static external helpers with null
 * as the second argument. GetMappings returns global items flagged IsDefault followed by local
 * ones. Saves and deletes touch only the local store.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.LocalSettingsProviders.Models;

namespace Lorvitor.LocalSettingsProviders
{
	public class MappingsLocalSettingsProvider : IMappingsProvider
	{
		private IData _localData;
		private IData _globalData;

		public MappingsLocalSettingsProvider(IData localData, IData globalData)
		{
			_localData = localData;
			_globalData = globalData;

			// Runs at construction, so every provider instance prepares both stores before any
			// read or write.
			MappingItemDb.UpdateDatabase(_localData, _globalData);
		}

		public static IList<MappingItem> GetMappingsFromExternal(IData database)
		{
			List<MappingItem> localMappings = new List<MappingItem>();

			if (database == null)
			{
				return localMappings;
			}

			// Runs only after the null check, with no global store supplied.
			MappingItemDb.UpdateDatabase(database, null);

			MappingItemDb[] localMappingsArray = database.All<MappingItemDb>()
				.ConvertTo<MappingItemDb>().ToArray();

			if (localMappingsArray.Any())
			{
				localMappings.AddRange(localMappingsArray);
			}

			return localMappings;
		}

		public static void SaveMappingsToExternal(IData database, IList<MappingItem> mappings)
		{
			MappingItemDb.UpdateDatabase(database, null);

			database.Write(mappings.Select(p => new MappingItemDb(p)));
		}

		public IEnumerable<MappingItem> GetMappings()
		{
			if (_localData == null)
			{
				// Without a local store the result is empty, even if a global store exists.
				return new MappingItem[0];
			}

			List<MappingItem> mappingItems = new List<MappingItem>();

			if (_globalData != null)
			{
				MappingItemDb[] globalMappings = _globalData.All<MappingItemDb>().ConvertTo<MappingItemDb>();

				foreach (MappingItemDb mapping in globalMappings)
				{
					mapping.IsDefault = true;
				}

				mappingItems.AddRange(globalMappings);

			}

			// No de-duplication is done between global and local items.
			mappingItems.AddRange(_localData.All<MappingItemDb>().ConvertTo<MappingItemDb>());

			return mappingItems;
		}

		public void SaveMapping(MappingItem mapping)
		{
			if (_localData == null)
			{
				return;
			}

			MappingItemDb dbMapping = new MappingItemDb(mapping);

			// An item the store already contains is deleted and then written again. The value
			// returned by Write is cast to int and copied back onto the caller's mapping.
			if (_localData.Contains(dbMapping))
			{
				_localData.Delete(dbMapping);
			}

			int dbId = (int)_localData.Write(dbMapping);

			mapping.Id = dbId;
		}

		public void DeleteMapping(int id)
		{
			// Looks up by Id in the local store only. An unknown id does nothing.
			MappingItemDb? dbMapping = _localData.All<MappingItemDb>().ConvertTo<MappingItemDb>().FirstOrDefault(t => t.Id == id);

			if (dbMapping != null)
			{
				_localData.Delete(dbMapping);
			}
		}

		public void DeleteMapping(MappingItem mapping)
		{
			MappingItemDb dbMapping = new MappingItemDb(mapping);

			if (_localData.Contains(dbMapping))
			{
				_localData.Delete(dbMapping);
			}
		}

		/// <summary>
		/// Reads the given store directly, without calling UpdateDatabase first as the static
		/// external helpers do.
		/// </summary>
		public List<MappingItemDb> GetImportableItems(IData importdata)
		{
			return importdata.All<MappingItemDb>().ConvertTo<MappingItemDb>().ToList();
		}
	}
}

/*
 * Reads and writes recording-template entries across a local and a global IData store, and offers
 * static helpers that copy entries to and from a separate external store. GetDeviceProfiles puts
 * global entries (flagged IsGlobal) ahead of local ones and parses each entry's XML into a
 * RecordingTemplate, dropping any that fail to parse. Instance writes and deletes touch only the
 * local store, and global templates are never written. The external helpers find an existing row
 * by name and serial and replace it by deleting and then writing. A SettingsValue row keyed by
 * ALREADY_MIGRATED_TEMPLATES_TO_TYPES marks a store as migrated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.LocalSettingsProviders.Models;

namespace Lorvitor.LocalSettingsProviders
{
	public class DeviceProfileLocalSettingsProvider : IDeviceProfileProvider
	{

		/// <summary>
		/// The same key is used to look up and to write the flag row, so changing it makes stores
		/// that were already marked look unmarked.
		/// </summary>
		private const string ALREADY_MIGRATED_TEMPLATES_TO_TYPES = "ALREADY_MIGRATED_TEMPLATES_TO_TYPES";
		private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private IData _localData;
		private IData _globalData;

		public DeviceProfileLocalSettingsProvider(IData localData, IData globalData)
		{
			_localData = localData;
			_globalData = globalData;
		}

		public static IList<RecordingTemplateEntry> GetDeviceProfilesFromExternal(IData database)
		{
			List<RecordingTemplateEntry> localTemplates = new List<RecordingTemplateEntry>();

			// A null store gives an empty list rather than an exception.
			if (database == null)
			{
				return localTemplates;
			}

			RecordingTemplateEntryDb[] localTemplatesArray = database.All<RecordingTemplateEntryDb>()
				.ConvertTo<RecordingTemplateEntryDb>().ToArray();

			if (localTemplatesArray.Any())
			{
				localTemplates.AddRange(localTemplatesArray);
			}

			return localTemplates;
		}

		public static void SaveDeviceProfilesToExternal(IData externalDatabase,
			IList<RecordingTemplateEntry> incomingTemplates)
		{
			// Every delete and write in the batch runs inside one transaction. On any exception
			// the transaction is cancelled and the exception is rethrown to the caller.
			externalDatabase.BeginTransaction();

			try
			{
				foreach (RecordingTemplateEntry template in incomingTemplates)
				{
					// Deleting first makes an incoming template replace a matching row instead of
					// adding a second one. A global incoming template still removes its matching
					// row, but it is not written back.
					DeleteDeviceProfileFromExternal(externalDatabase, template);
					SaveDeviceProfileToExternal(externalDatabase, template);
				}
			}
			catch (Exception e)
			{
				_logger.Error(string.Format("Could not save device profiles to external database {0}", externalDatabase), e);
				externalDatabase.CancelTransaction();
				throw;
			}

			externalDatabase.CommitTransaction();
		}

		public static void UpdateDeviceProfileInExternal(IData externalDb, RecordingTemplateEntry existingTemplate,
			RecordingTemplateEntry newTemplate)
		{
			// Here both name and serial are compared ignoring case, while
			// DeleteDeviceProfileFromExternal matches the name exactly.
			RecordingTemplateEntryDb? dbExistingTemplate = externalDb
				.All<RecordingTemplateEntryDb>()
				.ConvertTo<RecordingTemplateEntryDb>()
				.FirstOrDefault(t => string.Equals(t.Name, existingTemplate.Name, StringComparison.OrdinalIgnoreCase) &&
				                     string.Equals(t.Serial, existingTemplate.Serial, StringComparison.OrdinalIgnoreCase));

			// When no row matches, nothing is written and newTemplate is not added. An exception
			// cancels the transaction and is not rethrown.
			if (dbExistingTemplate != null)
			{
				externalDb.BeginTransaction();

				try
				{
					externalDb.Delete(dbExistingTemplate);

					RecordingTemplateEntryDb? dbTemplate = new RecordingTemplateEntryDb(newTemplate);
					externalDb.Write(dbTemplate);

					externalDb.CommitTransaction();
				}
				catch (Exception)
				{
					externalDb.CancelTransaction();
				}
			}
		}

		private static void DeleteDeviceProfileFromExternal(IData externalDb, RecordingTemplateEntry template)
		{
			// Name must match exactly (case-sensitive) and serial ignoring case. Only the first
			// matching row is deleted.
			RecordingTemplateEntryDb? dbTemplate = externalDb
				.All<RecordingTemplateEntryDb>()
				.ConvertTo<RecordingTemplateEntryDb>()
				.FirstOrDefault(t => t.Name == template.Name &&
				                     string.Equals(t.Serial, template.Serial, StringComparison.OrdinalIgnoreCase));

			if (dbTemplate != null)
			{
				externalDb.Delete(dbTemplate);
			}
		}

		private static void SaveDeviceProfileToExternal(IData externalDatabase, RecordingTemplateEntry template)
		{
			// Global templates are never copied to the external store.
			if (template.IsGlobal)
			{
				return;
			}

			RecordingTemplateEntryDb? dbTemplate = new RecordingTemplateEntryDb(template);
			externalDatabase.Write(dbTemplate);
		}

		public static bool AlreadyMigratedTemplatesToTypes(IData data)
		{
			// Only the presence of a row with this key matters; its stored value is not checked.
			return data.Filtered<SettingsValue>($"{nameof(SettingsValue.Key)} = @Key", ALREADY_MIGRATED_TEMPLATES_TO_TYPES).FirstOrDefault() != null;
		}

		public static void MarkDatabaseAsMigrated(IData data)
		{
			// This guard keeps a second flag row from being written.
			if (AlreadyMigratedTemplatesToTypes(data))
				return;

			SettingsValue? settingsValueMigrated = new SettingsValue("", "Migrate Templates to Types flag", ALREADY_MIGRATED_TEMPLATES_TO_TYPES, FieldType.Bool, true, false, Constants.Settings.UserName);
			data.Write(settingsValueMigrated);
			SettingsPropertiesManager.SaveDirect(data, settingsValueMigrated);
		}

		public IEnumerable<RecordingTemplate> GetDeviceProfiles()
		{
			// Without a local store the result is empty, even when a global store exists.
			if (_localData == null)
			{
				return new List<RecordingTemplate>();
			}

			List<RecordingTemplateEntry> localTemplates = new List<RecordingTemplateEntry>();

			if (_globalData != null)
			{
				// global templates
				RecordingTemplateEntryDb[] globalTemplatesArray = _globalData.All<RecordingTemplateEntryDb>()
					.ConvertTo<RecordingTemplateEntryDb>().ToArray();

				foreach (RecordingTemplateEntryDb template in globalTemplatesArray)
				{
					// The flag is set only on these in-memory entries. ToRecordingTemplate copies
					// it onto each template, so the save paths later skip them.
					template.IsGlobal = true;
				}

				if (globalTemplatesArray.Any())
				{
					localTemplates.AddRange(globalTemplatesArray);
				}
			}

			// local templates
			RecordingTemplateEntryDb[] localTemplatesArray = _localData.All<RecordingTemplateEntryDb>()
				.ConvertTo<RecordingTemplateEntryDb>().ToArray();

			if (localTemplatesArray.Any())
			{
				localTemplates.AddRange(localTemplatesArray);
			}

			// The Select and Where are deferred, so XML is parsed again each time the result is
			// enumerated. Global and local entries with the same name are both kept.
			return localTemplates.Select(ToRecordingTemplate).Where(t => t != null);
		}

		private static RecordingTemplate? ToRecordingTemplate(RecordingTemplateEntry entry)
		{
			RecordingTemplate? template = RecordingTemplate.FromXml(entry.XML);

			// Entries whose XML gives no template are left out of GetDeviceProfiles by its null
			// filter.
			if (template == null)
			{
				return null;
			}

			template.IsGlobal = entry.IsGlobal;
			return template;
		}

		public void SaveDeviceProfile(RecordingTemplate template)
		{
			// DeviceType is stored as Serial. DeleteDeviceProfile matches on that same pairing.
			RecordingTemplateEntry entry = new RecordingTemplateEntry
			{
				Name = template.Name,
				Serial = template.DeviceType,
				XML = template.ToXML()
			};

			if (!template.IsGlobal)
			{
				RecordingTemplateEntryDb? dbTemplate = new RecordingTemplateEntryDb(entry);
				_localData.Write(dbTemplate);
			}
		}    

		public void DeleteDeviceProfile(RecordingTemplate template)
		{
			// Only the local store is searched. Name is compared exactly and DeviceType against
			// Serial ignoring case.
			RecordingTemplateEntryDb? dbTemplate = _localData
				.All<RecordingTemplateEntryDb>()
				.ConvertTo<RecordingTemplateEntryDb>()
				.FirstOrDefault(t => t.Name == template.Name &&
				                     string.Equals(t.Serial, template.DeviceType, StringComparison.OrdinalIgnoreCase));

			if (dbTemplate != null)
			{
				_localData.Delete(dbTemplate);
			}
		}
	}
}

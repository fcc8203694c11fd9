/*
 * Merges event type, event class and event group settings from the old database into the new one,
 * after first loading the old database's legacy event data. Each category is handled the same way,
 * with SettingsPropertiesManager switched to the right database before each Load.
 */
namespace Lorvitor.Upgrader.UpgradeTasks.Default
{
	using ComponentModel;
	using DataManagement.EventTypes.Legacy;
	using TordaTor.UpgradeTasks;
	using System;
	using System.Linq;
	using Helpers;

	internal class DefaultEventShortcutsUpgradeTask : UpgradeTask
	{
		#region Methods

		protected override void OnPerformUpgrade()
		{
			LegacyEventLoader.LoadAllLegacyData(this.OldDb);
			MigrateSettingsFromCategory("EventType");
			MigrateSettingsFromCategory("EventClass");
			MigrateSettingsFromCategory("EventGroup");
		}

		private void MigrateSettingsFromCategory(string category)
		{
			// Read settings from app db
			SettingsPropertiesManager.SetDatabases(this.OldDb, null);
			var prevSettings = SettingsPropertiesManager.Load(category, string.Empty);
			var prevNames = prevSettings.GetNames();

			// Save in global db
			SettingsPropertiesManager.SetDatabases(this.NewDb, null);
			var newSettings = SettingsPropertiesManager.Load(category, string.Empty);
			var newNames = newSettings.GetNames();

			// Names already in the new database win. An old entry is copied only if no new name
			// matches it case-insensitively: old "Snore" is added, but old "Apnea" is skipped when
			// the new database has "apnea".
			foreach (var prevName in prevNames.Where(x => !newNames.Any(y => String.Equals(x, y, StringComparison.OrdinalIgnoreCase))))
			{
				prevSettings.Name = prevName;
				newSettings.ApplyCache(prevSettings.GetCache());
			}

			// Only event types get the single-click location fix, which is applied to the merged
			// settings before saving.
			if (String.Equals(category, "EventType", StringComparison.OrdinalIgnoreCase))
			{
				UpgradeHelpers.FixKnownSingleClickLocationValues(newSettings);
			}

			SettingsPropertiesManager.Save(newSettings);
		}
		#endregion Methods

		#region Properties

		public override string Label
		{
			get
			{
				return "Default event types, event groups and event classes";
			}
		}

		#endregion Properties
	}

}

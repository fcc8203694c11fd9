/*
 * Copies selected application settings from the old database into the new one.
 * SettingsPropertiesManager points at one database at a time through SetDatabases, so each Load
 * must follow its matching SetDatabases call. The old settings are read, and the wanted keys are
 * copied into the new settings object by exact name or by prefix. That object is saved, and then
 * event display types are reset on the new database.
 */
namespace Lorvitor.Upgrader.UpgradeTasks.Default
{
	using ComponentModel;
	using TordaTor.UpgradeTasks;
	using System.Linq;
    using Helpers;

    public class DefaultApplicationSettingsUpgradeTask : UpgradeTask
	{
		#region Methods

		protected override void OnPerformUpgrade()
		{
			SettingsProperties localSettings;
			SettingsProperties globalSettings;

			// Read settings from app db
			SettingsPropertiesManager.SetDatabases(this.OldDb, null);
			localSettings = SettingsPropertiesManager.Load("Settings", string.Empty);
			localSettings.Name = "ApplicationSettings";

			// Save in user db
			SettingsPropertiesManager.SetDatabases(this.NewDb, null);
			globalSettings = SettingsPropertiesManager.Load("Settings", string.Empty);
			globalSettings.Name = "ApplicationSettings";

			// Only keys present in the old settings are copied. A key missing there leaves the new
			// database's value untouched, while a present key overwrites it.
			foreach (string setting in this.SettingsToRetrieve)
			{
				if (localSettings.ValueExists(setting))
				{
					var value = localSettings.GetValue(setting, null);
					globalSettings.SetValue(setting, value);
				}
			}

			foreach (string prefix in this.PrefixesToRetrieve)
			{
				// The prefix match uses StartsWith, which is case-sensitive, so "GDT.Port" is
				// copied for the prefix "GDT." but "gdt.Port" is not.
				foreach (string setting in localSettings.GetKeys().Where(k => k.StartsWith(prefix)))
				{
					if (localSettings.ValueExists(setting))
					{
						var value = localSettings.GetValue(setting, null);
						globalSettings.SetValue(setting, value);
					}
				}
			}

			// Save everything
			SettingsPropertiesManager.Save(globalSettings);

			// Pass "new" database to function so it doesn't re-attach to old database
			UpgradeHelpers.ResetEventDisplayTypes(this.NewDb);
		}

		#endregion Methods

		#region Fields

		/// <summary>
		/// These keys are copied by exact name. The dotted ones are matched whole, not as prefixes.
		/// </summary>
		private string[] SettingsToRetrieve =
			new[]
			{
				"DataLocation",
				"AutoSaveActive",
				"AutoSaveInterval",
				"DefaultEpochSize",
				"DefaultSelectionSignal",
				"HalfPageFlip",
				"MouseWheelScrollMode",
				"UnitSystem",
				"PaperSize",
				"WatermarkOpacity",
				"WatermarkLocation",
				"SetPaperSize",
				"PowerLineFrequency",
				"UserName",
				"UserEmail",
				"UserInitials",
				"CompanyName",
				"CompanyAddress",
				"CompanyEmail",
				"CompanyWebSite",
				"CompanyLogo",
				"UPnPTimeout",
				"EnableDataExchange",
				"ExchangeSystem",
				"StrictDataExchange",
				"AllowEditingOfPatientID",
				"T3.IgnoreSmallSegments",
				"T3.IgnoreDuration",
				"T3.AudioGain",
				"T3.SynchronizeTime",
				"DownloadFolderOption",
				"Report.Filename",
				"Report.SaveLocation",
				"Report.SaveToRecordingLocation",
				"AllowUsersToOpenALockedRecording",
				"CopyRecordingToTemp",
				"ArchiveName",
				"ArchiveCompress",
				"ArchiveDeleteRecording",
				"ArchiveSafeDelete",
				"ArchiveShowReport",
				"ArchiveDoNotArchiveAudioFiles",
				"ArchiveDoNotArchiveVideoFiles",
			};

		/// <summary>
		/// Any old key that begins with one of these is copied. For example, both "VLink" and
		/// "VLinkHost" match the prefix "VLink".
		/// </summary>
		private string[] PrefixesToRetrieve =
			new[]
			{
				"GDT.",
				"VLink",
			};

		#endregion Fields

		#region Properties

		public override string Label
		{
			get
			{
				return "Default Application Settings";
			}
		}

		#endregion Properties
	}

}

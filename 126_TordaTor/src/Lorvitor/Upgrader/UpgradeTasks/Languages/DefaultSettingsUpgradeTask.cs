namespace Lorvitor.Upgrader.UpgradeTasks.Languages
{
	using ComponentModel;
	using Constants = ComponentModel.Constants;
	using TordaTor.UpgradeTasks;
	using Helpers;

	public class DefaultSettingsUpgradeTask : UpgradeTask
	{
		#region Methods

		protected override void OnPerformUpgrade()
		{
			//Get the default Event type settings from DB
			SettingsPropertiesManager.SetDatabases(this.NewDb, null);
			var eventSettings = SettingsPropertiesManager.Load("EventType", string.Empty);

			//Fix The Known Single Click Locations
			UpgradeHelpers.FixKnownSingleClickLocationValues(eventSettings);

			//save back the event type settings
			SettingsPropertiesManager.Save(eventSettings);

			//fix connection timeout from the default settings
			var settings = SettingsPropertiesManager.Load("Settings", string.Empty);
			// Renamed so the timeout is written under ApplicationSettings.
			settings.Name = "ApplicationSettings";

			// An existing timeout is kept; the default is written only when the value is missing.
			if (settings.ValueExists("DirectoryExistsCheckTimeoutMilliseconds"))
				return;

			//if DirectoryExistsCheckTimeout is not exists then add default value
			settings.SetValue("DirectoryExistsCheckTimeoutMilliseconds",Constants.Settings.DirectoryExistsCheckTimeoutMilliseconds);
			// The save happens only on the missing-value path, since the method returns early
			// otherwise.
			SettingsPropertiesManager.Save(settings);

			
		}

		#endregion Methods

		#region Properties

		public override string Label
		{
			get
			{
				return "Language-Specific Properties";
			}
		}

		#endregion Properties
	}

}

namespace Lorvitor.Upgrader.UpgradeTasks.User
{
	using ComponentModel;
	using ApplicationModel.Settings;
	using Helpers;
	using TordaTor.UpgradeTasks;

	internal class LocalAppSettingsUpgradeTask : UpgradeTask
	{
		#region Methods

		protected override void OnPerformUpgrade()
		{
			SettingsProperties localSettings;

			// Load event types from app db
			SettingsPropertiesManager.SetDatabases(this.OldDb);
			SettingsPropertiesManager.Load("EventType");

			// Read settings from new db
			SettingsPropertiesManager.SetDatabases(this.NewDb);
			localSettings = SettingsPropertiesManager.Load("Settings");
			// Renamed so the values land under the ApplicationSettings name rather than the
			// Settings name they were loaded from.
			localSettings.Name = "ApplicationSettings";

			// Save in user db
			LocalAppSettings.Load();

			LocalAppSettings.AppSettings.DeviceNetworkAdapter = localSettings.GetStringValue("DeviceNetworkAdapter");
			// The stored integer is cast straight to FormWindowState with no range check.
			LocalAppSettings.MainWindow.WindowState = (System.Windows.Forms.FormWindowState)localSettings.GetIntValue("WindowState");
			LocalAppSettings.MainWindow.Width = localSettings.GetIntValue("Width");
			LocalAppSettings.MainWindow.Height = localSettings.GetIntValue("Height");
			LocalAppSettings.MainWindow.Top = localSettings.GetIntValue("Top");
			LocalAppSettings.MainWindow.Left = localSettings.GetIntValue("Left");

			LocalAppSettings.Save();

			// Given the new database explicitly, so the reset acts on the upgraded data and not
			// the old database.
			UpgradeHelpers.ResetEventDisplayTypes(this.NewDb);
		}

		#endregion Methods

		#region Properties

		public override string Label
		{
			get
			{
				return "Local App Settings";
			}
		}

		#endregion Properties
	}

}

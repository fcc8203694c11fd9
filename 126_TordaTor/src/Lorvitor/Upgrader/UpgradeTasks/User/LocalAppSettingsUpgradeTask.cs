/*
 * Moves per-machine values, namely the device network adapter and the main window placement, from
 * the new database's application settings into LocalAppSettings. It then resets event display
 * types on the new database.
 */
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
			SettingsPropertiesManager.SetDatabases(this.OldDb, null);
			// The loaded event types are not kept; only the Load call itself takes effect here.
			SettingsPropertiesManager.Load("EventType", string.Empty);

			// Read settings from new db
			SettingsPropertiesManager.SetDatabases(this.NewDb, null);
			localSettings = SettingsPropertiesManager.Load("Settings", string.Empty);
			localSettings.Name = "ApplicationSettings";

			// Save in user db
			LocalAppSettings.Load();

			LocalAppSettings.AppSettings.DeviceNetworkAdapter = localSettings.GetStringValue("DeviceNetworkAdapter", null);
			// Missing integers read as 0. For WindowState that means FormWindowState.Normal, and
			// for size and position it means zero.
			LocalAppSettings.MainWindow.WindowState = (System.Windows.Forms.FormWindowState)localSettings.GetIntValue("WindowState", 0);
			LocalAppSettings.MainWindow.Width = localSettings.GetIntValue("Width", 0);
			LocalAppSettings.MainWindow.Height = localSettings.GetIntValue("Height", 0);
			LocalAppSettings.MainWindow.Top = localSettings.GetIntValue("Top", 0);
			LocalAppSettings.MainWindow.Left = localSettings.GetIntValue("Left", 0);

			LocalAppSettings.Save();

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

/*
 * Removes FingerLink devices and their connections from a user database's upgraded copy. Devices
 * and connections are read from the old database, and A1 device ids are corrected in memory. The
 * FingerLink devices and connections found there are then deleted by Guid from the new database.
 * Nothing else is saved to the new database, and rooms are not read.
 */
namespace Lorvitor.Upgrader.UpgradeTasks.User
{
	using ComponentModel;
    using log4net;
    using LocalSettingsProviders;
	using TordaTor.UpgradeTasks;
    using System.Collections.Generic;
	using System.Linq;

	public class UserRoomAndDeviceSettingsUpgradeTask : UpgradeTask
	{
		#region Methods

		private static readonly ILog _logger = LogManager.GetLogger(typeof(UserRoomAndDeviceSettingsUpgradeTask));

		protected override void OnPerformUpgrade()
		{
			// Each user database will have essentially an empty DB so we're not going to migrate these

			// Migrates from user db
			var provider = new RoomAndDeviceLocalSettingsProvider(OldDb);
			var devices = provider.GetDevices();
			var deviceConnections = provider.GetRoomDeviceConnections();

			FixDevices(devices);
			
			var (fingerLinkDevices, fingerLinkConnections) = GetFingerLinkDevicesAndConnections(devices, deviceConnections);

			// Remove FingerLink devices and connections from destination db
			provider = new RoomAndDeviceLocalSettingsProvider(this.NewDb);

			// Deletion uses Guids found in the old database, so a FingerLink entry that exists
			// only in the new database is left alone.
			fingerLinkDevices.ForEach(d => provider.DeleteDevice(d.Guid));
			fingerLinkConnections.ForEach(dc => provider.DeleteRoomDeviceConnection(dc.DeviceGuid));
		}

		/// <summary>
		/// Static and free of side effects apart from logging. It only filters the given lists,
		/// returning the FingerLink devices and the connections whose DeviceGuid belongs to one of
		/// them.
		/// </summary>
		private static (List<DeviceInformation> fingerLinkDevices, List<RoomDeviceConnection> fingerLinkConnections) GetFingerLinkDevicesAndConnections(List<DeviceInformation> devices, List<RoomDeviceConnection> deviceConnections)
		{
			var fingerLinkGuids = new List<System.Guid>();
			var fingerLinkDevices = new List<DeviceInformation>();
			foreach (var existingDevice in devices.Where((d => d.Id == "TelmeTec.FingerLinkDevice")))
			{
				fingerLinkGuids.Add(existingDevice.Guid);
				fingerLinkDevices.Add(existingDevice);
			}

			var fingerLinkConnections = deviceConnections.Where(connection => fingerLinkGuids.Contains(connection.DeviceGuid)).ToList();

			// Logs only when at least one device or connection was found.
			if (fingerLinkDevices.Any() || fingerLinkConnections.Any())
			{
				_logger.Debug($"{fingerLinkDevices.Count} FingerLink devices found and {fingerLinkConnections.Count} Fingerlink Device Connections found for deletion");
			}

			return (fingerLinkDevices, fingerLinkConnections);
		}

		private void FixDevices(System.Collections.Generic.List<DeviceInformation> devices)
		{
			_logger.Info("Fixing A1s devices in rooms stored as A1 devices");
			foreach (var device in devices)
			{
				if (device.Id == "TelmeTec.A1OnlineDevice")
				{
					// Same rule as the default task: a serial starting with "100" or "110" turns
					// the A1 id into the A1S id.
					if (device.Serial.StartsWith("100") || device.Serial.StartsWith("110"))
					{
						_logger.Info($"Fixing device {device.Name} (SN:{device.Serial})");
						device.Id = "TelmeTec.A1SOnlineDevice";
					}
				}
			}
		}

		#endregion Methods

		#region Properties

		public override string Label
		{
			get
			{
				return "User Rooms and Devices";
			}
		}

		#endregion Properties
	}

}

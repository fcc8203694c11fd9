/*
 * Moves rooms, devices and room-device connections from the old database to the new one. All three
 * are first read into lists. Device ids are corrected, and FingerLink devices are dropped from
 * those lists in memory together with their connections. Only then does a provider on the new
 * database save what remains: rooms first, then devices, then connections.
 */
namespace Lorvitor.Upgrader.UpgradeTasks.Default
{
	using System;
	using ComponentModel;
    using log4net;
    using LocalSettingsProviders;
	using TordaTor.UpgradeTasks;
    using System.Collections.Generic;
	using System.Linq;

	public class DefaultRoomAndDeviceSettingsUpgradeTask : UpgradeTask
	{
		#region Methods

		private static readonly ILog _logger = LogManager.GetLogger(typeof(DefaultRoomAndDeviceSettingsUpgradeTask));

		protected override void OnPerformUpgrade()
		{
			// Migrates from app db
			var provider = new RoomAndDeviceLocalSettingsProvider(this.OldDb);
			var devices = provider.GetDevices();
			var rooms = provider.GetRooms();
			var deviceConnections = provider.GetRoomDeviceConnections();

			_logger.Info($"Found {rooms.Count} rooms, {devices.Count} devices and {deviceConnections.Count} connections");

			FixDevices(devices);
			RemoveFingerlink(devices, deviceConnections);

			// Save in destination db
			provider = new RoomAndDeviceLocalSettingsProvider(this.NewDb);
			rooms.ForEach(r => provider.SaveRoom(r));
			devices.ForEach(d => provider.SaveDevice(d));
			deviceConnections.ForEach(c => provider.SaveRoomDeviceConnection(c));
		}

        private void FixDevices(System.Collections.Generic.List<DeviceInformation> devices)
        {
            _logger.Info("Fixing A1s devices in rooms stored as A1 devices");
            foreach (var device in devices)
            {
                // Serials starting with "100" or "110" get the A1S id. For example, "1104321" is
                // changed, while "1204321" keeps the A1 id.
                if(device.Id == "TelmeTec.A1OnlineDevice")
                {
                    if (device.Serial.StartsWith("100") || device.Serial.StartsWith("110"))
                    {
                        _logger.Info($"Fixing device {device.Name} (SN:{device.Serial})");
                        device.Id = "TelmeTec.A1SOnlineDevice";
                    }
                }
            }
        }

		private void RemoveFingerlink(List<DeviceInformation> devices, List<RoomDeviceConnection> deviceConnections)
		{
			var fingerLinkGuids = new List<Guid>();
			var fingerLinkDevices = new List<DeviceInformation>();
			// Matches are collected first and removed in a second loop, because removing from
			// devices while Where is enumerating it would throw.
			foreach (var existingDevice in devices.Where((d => d.Id == "TelmeTec.FingerLinkDevice")))
			{
				fingerLinkGuids.Add(existingDevice.Guid);
				fingerLinkDevices.Add(existingDevice);
			}

			foreach (var device in fingerLinkDevices)
			{
				_logger.Debug($"Removing fingerlink device {device.Guid}");
				devices.Remove(device);
			}

			// ToList takes a snapshot of the matching connections, so Remove can change the list
			// during the loop. Connections are matched by the Guids of the removed devices.
			foreach (var connection in deviceConnections.Where(connection => fingerLinkGuids.Contains(connection.DeviceGuid)).ToList())
			{
				_logger.Debug($"Removing fingerlink device connection {connection.DeviceGuid}");
				deviceConnections.Remove(connection);
			}
		}

		#endregion Methods

		#region Properties

		public override string Label
		{
			get
			{
				return "Default Rooms and Devices";
			}
		}

		#endregion Properties
	}
}

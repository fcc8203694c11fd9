/*
 * Scans removable drives for devices and prints one semicolon-separated line per device when
 * device scanning is enabled. Each ready removable drive, apart from those named with A: or B:, is
 * probed for device.ini and scanned for recordings. With auto-detect on, the first such drive also
 * becomes the settings' device path.
 */
using System;
using System.IO;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
	internal class LorvitorScanDevicesTask : LorvitorCommandLineTask
	{
		internal static class Schema
		{
			internal const string SetupFileName = "setup.ini";
			internal const string DeviceFileName = "device.ini";

			internal const string DeviceType = "Type";
			internal const string Firmware = "Firmware";
			internal const string DigitalBoard = "DigitalBoard";

			internal const string DeviceInfo = "DeviceInfo";
			internal const string SerialNumber = "SerialNumber";
			internal const string Licensed = "Licensed";
			internal const string Name = "Name";
			internal const string Provider = "Provider";
			internal const string NA = "N/A";
		}

		public override string Name
		{
			get { return "Scan for Devices"; }
		}

		protected override bool Execute(LorvitorCommandContext context)
		{
			context.WriteToConsole("Scanning for devices...");
			ScanForDevices(context);
			context.WriteToConsole("Device scanning done.");
			return true;
		}

		private void ScanForDevices(LorvitorCommandContext context)
		{
			var drives = Directory.GetLogicalDrives();

			for (int i = 0; i < drives.Length; ++i)
			{
				var drive = drives[i];

				// Drives whose names contain A: or B: are skipped before DriveInfo is queried.
				if (!drive.Contains("A:") && !drive.Contains("B:"))
				{
					var info = new DriveInfo(drive);

					if (info.DriveType == DriveType.Removable && info.IsReady)
					{
						TestAndWriteOutDevice(info, context);
					}
				}
			}
		}

		private void TestAndWriteOutDevice(DriveInfo info, LorvitorCommandContext context)
		{
			var iniDevicePath = Path.Combine(info.Name, Schema.DeviceFileName);
			IniModel iniDevice = null;
			IniRoot deviceInfoRoot = null;
			IniRoot digitalBoardsRoot = null;
			IRecordingInfo recordingInfo = null;

			if (File.Exists(iniDevicePath))
			{
				iniDevice = IniFile.Open(iniDevicePath);

				// An unreadable device.ini ends the probe for this drive: no line is printed and
				// the drive is not taken as the device path.
				if (iniDevice == null)
					return;

				deviceInfoRoot = iniDevice[Schema.DeviceInfo];
				digitalBoardsRoot = iniDevice[Schema.DigitalBoard];
			}

			if (context.Settings.DeviceScan)
			{
				var device = context.Application.Scan(info.Name);
				if (device.Length > 0)
				{
					recordingInfo = device[0].Info;
				}
				// Fields are type, firmware, drive name, serial, licensed, free space in MiB to
				// one decimal (2147483648 bytes gives 2048.0), recording ID, and start time in
				// sortable format. Each is N/A when unavailable.
				context.WriteToConsole(string.Format("Device;{0};{1};{2};{3};{4};{5};{6};{7}",
					GetValue(deviceInfoRoot, Schema.DeviceType, Schema.NA),
					GetValue(digitalBoardsRoot, Schema.Firmware, Schema.NA),
					info.Name,
					GetValue(deviceInfoRoot, Schema.SerialNumber, Schema.NA),
					GetValue(deviceInfoRoot, Schema.Licensed, Schema.NA),
					Utilities.DoubleValueToString(Math.Round(((double)info.TotalFreeSpace / 1048576.0), 1)),
					recordingInfo != null ? recordingInfo.RecID : Schema.NA,
					(recordingInfo != null && recordingInfo.RecordingStart.HasValue) ? recordingInfo.RecordingStart.Value.ToString("s") : Schema.NA));
			}

			// Only an empty device path is filled, so with several devices the first qualifying
			// drive in enumeration order keeps it.
			if (context.Settings.AutoDetectDevice && 
				string.IsNullOrEmpty(context.Settings.DevicePath))
			{
				context.Settings.DevicePath = info.Name;
			}
		}

		private string GetValue(IniRoot deviceInfoRoot, string name, string defaultValue)
		{
			if (deviceInfoRoot != null && deviceInfoRoot.Contains(name))
				return deviceInfoRoot[name].Value;

			return defaultValue;
		}
	}
}

/*
 * Decides whether an update is offered. The firmware version the device reports is parsed and
 * compared with the version embedded for its id. Run returns true only when the embedded version
 * is newer.
 */
using System;
using System.Collections.Generic;
using BraneRix.DataEngine.DeviceSupport;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.AlsaVia
{
	public class UpdateAvailableState : IState
	{
		private readonly IWorkspace _workspace;

		static internal Version GetEmbeddedFirmwareVersion(DownloadDeviceInformation deviceInfo)
		{
			switch (deviceInfo.Id)
			{
				case "TelmeTec.A1Device":
					return LorvitorDeviceConstants.Versions.A1Firmware;
				case "TelmeTec.A1SDevice":
					return LorvitorDeviceConstants.Versions.A1SFirmware;
				case "TelmeTec.T3Device":
					return LorvitorDeviceConstants.Versions.T3Firmware;
				case "TelmeTec.T3SDevice":
					return LorvitorDeviceConstants.Versions.T3SFirmware;
				default:
					// A null version compares as not greater than the current one, so an unknown
					// id makes Run return false.
					return null;
			}
		}

		public UpdateAvailableState(IWorkspace workspace)
		{
			_workspace = workspace;
		}

		public Version CurrentFirmwareVersion
		{
			get
			{
				// "1.6.1+." becomes "1.6.1." and then "1.6.1". A string that Version cannot parse
				// still throws.
				var versionString = _workspace.SelectedDownloadDeviceInfo.FirmwareVersion.Replace("+", "");

				if (versionString.EndsWith("."))
				{
					versionString = versionString.Remove(versionString.Length - 1, 1);
				}

				return new Version(versionString);
			}
		}

		public bool Run()
		{
			var currentVersion = CurrentFirmwareVersion;
			var supportedVersion = GetEmbeddedFirmwareVersion(_workspace.SelectedDownloadDeviceInfo);

			return supportedVersion > currentVersion;
		}
	}
}

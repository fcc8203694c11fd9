using System.Collections.Generic;
using System.Drawing;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public delegate void DeviceUIBasic(IWorkspace workspace, IDevice deivce);
	public delegate bool DeviceUIBoolean(DeviceInformation deviceInfo);
	public delegate RecordingTemplate DeviceUITemplate(IWorkspace workspace, string deviceID, RecordingTemplate template, System.Func<string, string, bool> validateName);
	public delegate System.Windows.Forms.UserControl[] DeviceUIWizard(IWorkspace workspace, DeviceInformation deviceInfo);

	/// <summary>
	/// Device plugin. It supplies images, capabilities and dialogs for one device ID and registers
	/// its UI handlers with IDeviceUIHandler.
	/// </summary>
	public interface IDeviceUIPlugin : IPlugin
	{
		// Images for device type
		Image LargerImage { get; }
		Image LargeImage { get; }
		Image SmallImage { get; }

		// should be unique
		string DeviceID { get; }

		/// <summary>
		/// Caps is a set of flags that turns device features on in the UI.
		/// </summary>
		DeviceUICaps Caps { get; }
		bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo);
		void UpgradeFirmware(IWorkspace workspace, IDevice device);
		string Title { get; }
		void RegisterUIHandlers(IDeviceUIHandler handler);

		List<DeviceDescription> DeviceDescriptions(DeviceInformation deviceInformation);

		///<summary>
		/// Some plugins will not support serial number because they will not have a serial number
		///</summary>
		bool DisplaySerialNumber { get; }

		bool Resettable { get; }
		/// <summary>
		/// To be filled out for downloaders and non-data HW devices
		/// </summary>
		List<string> VirtualDeviceIDs { get; }
	}
}

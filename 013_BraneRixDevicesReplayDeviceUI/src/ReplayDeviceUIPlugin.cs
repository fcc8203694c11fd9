/*
 * Describes the playback device to the host: fixed device and plugin IDs, a display name, one logo
 * image and the capability to accept a device. Firmware upgrade is reported as unavailable and
 * does nothing. RegisterUIHandlers binds two named callbacks to the device ID. StartRecording
 * builds a one-page wizard holding a LocateRecordingWizardPage, while AddNewDevice supplies no
 * pages.
 */
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.Devices.ReplayDeviceUI.Properties;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.ReplayDeviceUI
{
	public class ReplayDeviceUIPlugin : DeviceUIPlugin
	{
		private Image _logoImage;

		public override string DeviceID
		{
			get { return "TelmeTec.PlaybackDevice"; }
		}

		public override Image LargerImage
		{
			get 
			{ 
				// All three image sizes share this one lazily loaded resource, so whichever getter
				// runs first loads it.
				if(_logoImage == null) 
					_logoImage = Resources.replayDevice;
				return _logoImage;     
			}
		}

        public override Image LargeImage
        {
			get
			{
				if(_logoImage == null) 
					_logoImage = Resources.replayDevice;
				return _logoImage;
			}
        }

		public override Image SmallImage
		{
			get 
			{ 
				if(_logoImage == null) 
					_logoImage = Resources.replayDevice;
				return _logoImage;
			}
		}

		public override bool FirmwareUpgradeAvailable( DeviceInformation device )
		{
			return false; //there is no firmware upgrade for this class
		}

		public override void UpgradeFirmware( IWorkspace workspace, IDevice device )
		{
			// Nothing to upgrade: see ReplayDevice.UpgradeFirmware
		}
	
		#region IPlugin Members

		public override string ID
		{
			get { return "TelmeTec.PlaybackDeviceUI"; }
		}

		public override string Name
		{
			get { return Strings.Playback; }
		}

		/// <summary>
		/// The device argument is not used; only the workspace is passed to the page.
		/// </summary>
		private static UserControl[] StartRecording( IWorkspace workspace, DeviceInformation device )
		{
            return new UserControl[]
                       {
                           new LocateRecordingWizardPage( workspace ), 
                       };
		}

		private static UserControl[] AddNewDevice( IWorkspace workspace, DeviceInformation device )
		{
			// Returns null rather than an empty array.
			return null;
		}

		public override DeviceUICaps Caps
		{
			get { return DeviceUICaps.AcceptsDevice; }
		}

		public override void RegisterUIHandlers( IDeviceUIHandler handler)
		{
			// Handlers are keyed by the device ID plus the callback name.
			handler.RegisterCallbackHandler(DeviceID, "StartRecording", new DeviceUIWizard(StartRecording));
			handler.RegisterCallbackHandler(DeviceID, "AddNewDevice", new DeviceUIWizard(AddNewDevice));
		}

		#endregion

	}
}

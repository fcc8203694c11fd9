using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.Devices.ResMedDevicesUI.Properties; 
using System.Drawing;

namespace BraneRix.Devices.ResMedDevicesUI
{
    /// <summary>
    /// UI plugin for the EasyCare data source; it shows one configuration page that points at the
    /// folder of data files.
    /// </summary>
    public class ResMedEasyCareDeviceUIPlugin : DeviceUIPlugin
    {
        /// <summary>
        /// Logos are loaded lazily from resources and then cached per plugin instance.
        /// </summary>
        private Image _largerImage;
        private Image _largeImage;
        private Image _smallImage;

        #region DeviceUIPlugin Members

        /// <summary>
        /// The device this plugin is intended for
        /// </summary>
        public override string DeviceID
        {
            get
            {
                // Callbacks are registered under this device ID, so it must equal the ID of the
                // device plugin.
                return "TelmeTec.ResMedEasyCare";
            }
        }

        /// <summary>
        /// Provides instrument logo for dashboard tiles, etc
        /// </summary>
        public override Image LargerImage
        {
            get
            {
                if (_largerImage == null)
                {
                    _largerImage = Resources.s9_Large;
                }
                return _largerImage;
            }
        }

        /// <summary>
        /// Provides instrument logo for dashboard tiles, etc
        /// </summary>
        public override Image LargeImage
        {
            get
            {
                if (_largeImage == null)
                {
                    _largeImage = Resources.s9_Medium;
                }
                return _largeImage;
            }
        }

        /// <summary>
        /// Provides instrument logo for dashboard tiles, etc
        /// </summary>
        public override Image SmallImage
        {
            get
            {
                if (_smallImage == null)
                {
                    _smallImage = Resources.s9_Small;
                }
                return _smallImage;
            }
        }

        /// <summary>
        /// Support firmware upgrade
        /// </summary>
        public override bool FirmwareUpgradeAvailable(IDevice device)
        {
            return false;
        }

        /// <summary>
        /// Unique identifier
        /// </summary>
        public override string ID
        {
            get
            {
                return "TelmeTec.ResMedEasyCareUI";
            }
        }

        /// <summary>
        /// Name of plugin (mostly device family, device name)
        /// </summary>
        public override string Name
        {
            get
            {
                return Strings.ResMedEasyCareInterfaceName;
            }
        }

        /// <summary>
        /// Builds the wizard for a new device, with the configuration page as its only page; the
        /// device argument is unused.
        /// </summary>
        private UserControl[] AddNewDevice(IWorkspace workspace, IDevice device)
        {
	        List<UserControl> controls = new List<UserControl>();
	        // The page needs the workspace to find an owner window for its folder dialog and to
	        // apply defaults on load.
	        controls.Add(new ResMedEasyCareDeviceConfiguration(workspace));
	        return controls.ToArray();
        }

        /// <summary>
        /// An existing device management plugin that is callable from the device banner in the Manage Device UI
        /// </summary>
        /// <param name="device">The device (NULL if not valid device)</param>
        private void ManageDevice(IWorkspace workspace, IDevice device)
        {
        }

        /// <summary>
        /// Device UI functionality desired by device
        /// </summary>
        public override DeviceUICaps Caps
        {
            get
            {
                // None is zero, so the result is AddNewDevice plus ManageDevice; ManageDevice is
                // advertised even though its handler shows nothing.
                return DeviceUICaps.None | DeviceUICaps.AddNewDevice | DeviceUICaps.ManageDevice;
            }
        }

        /// <summary>
        /// Register user interface callback handlers
        /// </summary>
        /// <param name="handler">Device UI handler</param>
        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            // Handler names must match the capability strings the host asks for, and both are
            // keyed by DeviceID.
            handler.RegisterCallbackHandler(DeviceID, "AddNewDevice", new DeviceUIWizard(AddNewDevice));
            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIBasic(ManageDevice));
        }
        #endregion
    }
}

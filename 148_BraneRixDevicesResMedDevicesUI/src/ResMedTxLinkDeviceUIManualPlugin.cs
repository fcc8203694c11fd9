using System;
using System.Linq;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.Devices.ResMedDevicesUI.Properties;
using System.Resources;
using System.Drawing;

namespace BraneRix.Devices.ResMedDevicesUI
{
    /// <summary>
    /// UI plugin for the manually added TxLink device; it only offers the add-device wizard through
    /// Caps, though a manage handler is also registered.
    /// </summary>
    public class ResMedTxLinkDeviceUIManualPlugin : DeviceUIPlugin
    {
        /// <summary>
        /// Logos are loaded from resources on first use and cached, so every later call returns the
        /// same Image instance.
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
                // Must match the device's own ID, since both callbacks are registered under this
                // key.
                return "TelmeTec.ResMedTxLinkManual";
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
                    _largerImage = Resources.txlink_large;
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
                    _largeImage = Resources.txlink_medium;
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
                    _smallImage = Resources.txlink_small;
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
                // Identifies this UI plugin and is distinct from DeviceID, which names the device
                // it serves.
                return "TelmeTec.ResMedTxLinkUIManual";
            }
        }

        /// <summary>
        /// Name of plugin (mostly device family, device name)
        /// </summary>
        public override string Name
        {
            get
            {
                return Strings.ResMedTxLinkName;
            }
        }

        /// <summary>
        /// Device UI functionality desired by device
        /// </summary>
        public override DeviceUICaps Caps
        {
            get
            {
                // Only AddNewDevice is advertised, although RegisterUIHandlers also registers a
                // ManageDevice callback.
                return DeviceUICaps.AddNewDeviceWizard;
            }
        }

        /// <summary>
        /// Register user interface callback handlers
        /// </summary>
        /// <param name="handler">Device UI handler</param>
        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            // The callback names must match the capability names the handler looks up, so
            // "AddNewDevice" and "ManageDevice" cannot be renamed here alone.
            handler.RegisterCallbackHandler(DeviceID, "AddNewDevice", new DeviceUIWizard(OnAddNewDevice));
            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIBasic(ManageDevice));
        }

        /// <summary>
        /// Add new device wizard
        /// </summary>
        /// <param name="workspace">The workspace w/device manager</param>
        /// <param name="device">The device (otherwise, null)</param>
        /// <returns>Array of controls to be inserted into a wizard</returns>
        private UserControl[] OnAddNewDevice(IWorkspace workspace, IDevice device)
        {
            // The wizard gets exactly one page; the device argument is ignored.
            UserControl[] controls = new UserControl[1];

            controls[0] = new ResMedTxLinkConfigurationPage();
            return controls;
        }

        /// <summary>
        /// An existing device management plugin that is callable from the device banner in the Manage Device UI
        /// </summary>
        /// <param name="device">The device (NULL if not valid device)</param>
        private void ManageDevice(IWorkspace workspace, IDevice device)
        {
            // The owner may be null when the workspace offers no window service; ShowDialog then
            // picks its own owner.
            IWin32Window owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
            using (ResMedTxLinkDeviceManagementDialog dlg = new ResMedTxLinkDeviceManagementDialog(device))
            {
                // The device manager saves only on OK, so a cancelled dialog writes nothing to
                // local or global data.
                if (dlg.ShowDialog(owner) == DialogResult.OK)
                {
                    workspace.Application.DeviceManager.Save(workspace.Application.LocalData, workspace.Application.GlobalData);
                }
            }
        }
        #endregion
    }
}

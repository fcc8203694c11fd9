/*
 * Supplies the UI for the A1S download device: images, identifiers, a resettable flag, a
 * firmware-upgrade capability, a firmware version check and its registered callbacks. The
 * configuration path first validates the device format. It then starts pressure calibration and
 * shows the same configuration wizard the A1 plugin uses. On an invalid format it clears the
 * workspace's current device instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.A1s;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.AlsaVia.A1;
using BraneRix.Devices.AlsaVia.Common;

namespace BraneRix.Devices.AlsaVia.A1S {
    public partial class LorvitorA1SDeviceUIPlugin : DeviceUIPlugin {
        
        public override Image LargerImage {
            get {
                return ImageResources.GetLargerImage();
            }
        }
        
        public override Image LargeImage {
            get {
                return ImageResources.GetLargerImage();
            }
        }
        
        public override Image SmallImage {
            get {
                return ImageResources.GetLargerImage();
            }
        }
        
        public override string DeviceID {
            get {
                return StringDecoder.GetString(1822767795);
            }
        }
        
        public override DeviceUICaps Caps {
            get {
                return DeviceUICaps.FirmwareUpgrade;
            }
        }
        
        public override string ID {
            get {
                return StringDecoder.GetString(1822767766);
            }
        }
        
        public override string Name {
            get {
                return Strings.LorvitorA1S;
            }
        }
        
        public override bool Resettable {
            get {
                return true;
            }
        }
        
        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo) {
            Version installedVersion;
            // The || short-circuits, so TryParse runs only for a matching Id. A different Id or an
            // unparsable version returns false, and installedVersion is read only after both
            // checks pass.
            if (deviceInfo.Id != StringDecoder.GetString(1822767795) || !Version.TryParse(deviceInfo.FirmwareVersion, out installedVersion)) {
                return false;
            }
            Version latestVersion = LorvitorDeviceConstants.Versions.A1SFirmware;
            return installedVersion < latestVersion;
        }
        
        /// <summary>
        /// Registers three callbacks under this device's DeviceID. The configuration,
        /// firmware-upgrade and template keys are the same decoded keys the A1 plugin uses for
        /// those actions.
        /// </summary>
        public override void RegisterUIHandlers(IDeviceUIHandler handler) {
            handler.RegisterCallbackHandler(DeviceID, StringDecoder.GetString(1822767619), new DeviceUIBasic(ShowConfigurationWizard));
            handler.RegisterCallbackHandler(DeviceID, StringDecoder.GetString(1822767853), new DeviceUIBasic(UpgradeFirmware));
            handler.RegisterCallbackHandler(DeviceID, StringDecoder.GetString(1822767643), new DeviceUITemplate(EditRecordingTemplate));
        }
        
        public override void UpgradeFirmware(IWorkspace workspace, IDevice device) {
            using (UpdateFirmwareDialog dialog = new UpdateFirmwareDialog(workspace)) {
                IWin32Window owner = ((IServiceProvider)workspace).GetService(typeof(IWin32Window)) as IWin32Window;
                dialog.ShowDialog(owner);
            }
        }
        
        private void ShowConfigurationWizard(IWorkspace workspace, IDevice device) {
            // The direct cast requires a LorvitorA1sDownloadDevice. Any other IDevice throws
            // InvalidCastException before anything is shown.
            LorvitorA1sDownloadDevice downloadDevice = (LorvitorA1sDownloadDevice)device;
            if (!DeviceUiUtilities.DeviceFormatIsValid(downloadDevice)) {
                // After a failed format check, CurrentDevice is cleared and the method returns, so
                // neither calibration nor the wizard runs.
                workspace.CurrentDevice = null;
                return;
            }
            // Calibration is started before the modal wizard opens, and the wizard receives this
            // same device object.
            downloadDevice.StartPressureCalibration();
            using (LorvitorPSGDeviceConfigurationWizard wizard = new LorvitorPSGDeviceConfigurationWizard(workspace, workspace.SubjectInfo, device)) {
                IWin32Window owner = ((IServiceProvider)workspace).GetService(typeof(IWin32Window)) as IWin32Window;
                wizard.ShowDialog(owner);
            }
        }
    }
}

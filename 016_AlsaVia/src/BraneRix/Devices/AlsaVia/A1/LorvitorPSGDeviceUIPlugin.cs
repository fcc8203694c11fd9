/*
 * Gives the host the UI for the A1 download device: images, identifiers, capability flags, a
 * firmware check and modal dialogs for configuration, recording templates and firmware upgrade.
 * RegisterUIHandlers binds each private callback to DeviceID plus a decoded action key, and the
 * host reaches those callbacks through these registrations. Each dialog is owned by the window the
 * workspace offers as an IWin32Window service. It is disposed once its modal loop ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.AlsaVia.A1 {
    public sealed class LorvitorPSGDeviceUIPlugin : DeviceUIPlugin {
        
        /// <summary>
        /// Returns an empty array, so the wizard callback registered for this device contributes no
        /// pages.
        /// </summary>
        private UserControl[] CreateWizardPages(IWorkspace workspace, DeviceInformation deviceInformation) {
            return new UserControl[0];
        }
        
        private void ShowConfigurationWizard(IWorkspace workspace, IDevice device) {
            // The using block disposes the wizard after ShowDialog returns. The dialog result is
            // not examined, so cancelling has no further effect here.
            using (LorvitorPSGDeviceConfigurationWizard wizard = new LorvitorPSGDeviceConfigurationWizard(workspace, workspace.SubjectInfo, device)) {
                // The as cast leaves owner null when the workspace supplies no IWin32Window
                // service.
                IWin32Window owner = ((IServiceProvider)workspace).GetService(typeof(IWin32Window)) as IWin32Window;
                wizard.ShowDialog(owner);
            }
        }
        
        /// <summary>
        /// Registered as a callback in RegisterUIHandlers, like the method below it. Both do
        /// nothing when invoked.
        /// </summary>
        private void OnDeviceActionIgnored(IWorkspace workspace, IDevice device) {
        }
        
        private void OnDeviceActionSkipped(IWorkspace workspace, IDevice device) {
        }
        
        /// <summary>
        /// Returns the wizard's edited template only when the user confirms with OK. A null
        /// workspace or any other dialog result returns null to the caller instead of a template.
        /// </summary>
        private RecordingTemplate EditRecordingTemplate(IWorkspace workspace, string name, RecordingTemplate template, Func<string, string, bool> nameValidator) {
            if (workspace == null) {
                return null;
            }
            using (LorvitorPSGRecordingTemplateWizard wizard = new LorvitorPSGRecordingTemplateWizard(workspace, template, name, true, nameValidator)) {
                IWin32Window owner = ((IServiceProvider)workspace).GetService(typeof(IWin32Window)) as IWin32Window;
                if (wizard.ShowDialog(owner) == DialogResult.OK) {
                    return wizard.RecordingTemplate;
                }
                return null;
            }
        }
        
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
                return ImageResources.GetSmallImage();
            }
        }
        
        public override string DeviceID {
            get {
                return StringDecoder.GetString(1822768010);
            }
        }
        
        public override string ID {
            get {
                return StringDecoder.GetString(1822768038);
            }
        }
        
        public override string Name {
            get {
                return Strings.LorvitorA1;
            }
        }
        
        public override DeviceUICaps Caps {
            get {
                // The flags combine bitwise to advertise the configure, start-recording,
                // stop-recording and firmware-upgrade actions together.
                return DeviceUICaps.Configure | DeviceUICaps.StartRecording | DeviceUICaps.StopRecording | DeviceUICaps.FirmwareUpgrade;
            }
        }
        
        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo) {
            if (deviceInfo.Id != StringDecoder.GetString(1822768010)) {
                return false;
            }
            Version latestVersion = LorvitorDeviceConstants.Versions.A1Firmware;
            Version installedVersion;
            // Every occurrence of a decoded token is removed from FirmwareVersion before parsing,
            // so a version carrying that token parses the same as one without it. Because of the
            // &&, a failed parse returns false without any comparison.
            return Version.TryParse(deviceInfo.FirmwareVersion.Replace(StringDecoder.GetString(1822767721), string.Empty), out installedVersion) && installedVersion < latestVersion;
        }
        
        public override void UpgradeFirmware(IWorkspace workspace, IDevice device) {
            using (UpdateFirmwareDialog dialog = new UpdateFirmwareDialog(workspace)) {
                IWin32Window owner = ((IServiceProvider)workspace).GetService(typeof(IWin32Window)) as IWin32Window;
                dialog.ShowDialog(owner);
            }
        }
        
        public override void RegisterUIHandlers(IDeviceUIHandler handler) {
            // Each registration pairs the DeviceID property with an action key and a delegate of
            // the matching shape. DeviceUIWizard is used for page creation, DeviceUITemplate for
            // template editing and DeviceUIBasic for the remaining actions.
            handler.RegisterCallbackHandler(DeviceID, StringDecoder.GetString(1822767713), new DeviceUIWizard(CreateWizardPages));
            handler.RegisterCallbackHandler(DeviceID, StringDecoder.GetString(1822767690), new DeviceUIBasic(OnDeviceActionIgnored));
            handler.RegisterCallbackHandler(DeviceID, StringDecoder.GetString(1822767669), new DeviceUIBasic(OnDeviceActionSkipped));
            handler.RegisterCallbackHandler(DeviceID, StringDecoder.GetString(1822767643), new DeviceUITemplate(EditRecordingTemplate));
            handler.RegisterCallbackHandler(DeviceID, StringDecoder.GetString(1822767619), new DeviceUIBasic(ShowConfigurationWizard));
            handler.RegisterCallbackHandler(DeviceID, StringDecoder.GetString(1822767853), new DeviceUIBasic(UpgradeFirmware));
        }
        
        public override List<string> VirtualDeviceIDs {
            get {
                // A new one-element list is built on every read, so changes a caller makes to it
                // never reach later reads.
                return new List<string> { StringDecoder.GetString(1822767831) };
            }
        }
    }
}

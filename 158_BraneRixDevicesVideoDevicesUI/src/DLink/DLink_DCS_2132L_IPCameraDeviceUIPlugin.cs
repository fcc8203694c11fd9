/*
 * Connects this camera model to the device UI. It supplies images, identifiers and capability
 * flags, and registers two callbacks under DeviceID. The RecordingTemplate callback packs the
 * plugin's name and image, plus the caller's template and name check, into a
 * CameraPropertiesContext and runs the template wizard on it. The ManageDevice callback opens a
 * VideoManagementDialog for the device.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;

using BraneRix.Devices.VideoDevicesUI.Common;
using BraneRix.Devices.VideoDevicesUI.Generic;
using BraneRix.Devices.VideoDevicesUI.Properties;

namespace BraneRix.Devices.VideoDevicesUI.DLink
{
    public sealed class DLink_DCS_2132L_IPCameraDeviceUIPlugin : DeviceUIPlugin
    {
        //
        // Public Properties
        //
        public override Image LargerImage
        {
            get { return Resources.DLink_DCS_2132L_Large; }
        }

        public override Image LargeImage
        {
            get { return Resources.DLink_DCS_2132L_Medium; }
        }

        public override Image SmallImage
        {
            get { return Resources.DLink_DCS_2132L_Small; }
        }

        public override string DeviceID
        {
            // Key under which RegisterUIHandlers files both callbacks. It differs from ID, which
            // names the plugin itself and is passed to the wizard as DeviceType.
            get { return "TelmeTec.DLinkDCS2132L"; }
        }

        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
        {
            // No firmware upgrade is ever reported for this model, and UpgradeFirmware below does
            // nothing.
            return false;
        }

        public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
        {
        }

		public override string ID
		{
			get { return "TelmeTec.DLinkDCS2132LUI"; }
		}

		public override string Name
		{
			get { return Strings.DLinkDCS2132LIPCamera; }
		}

        public override DeviceUICaps Caps
        {
            get { return DeviceUICaps.Manage | DeviceUICaps.Templates; }
        }

		#region Internal Methods

        // This method is called in an RCP application when ever a Recording Template needs
        // to be created
        private RecordingTemplate CreateRecordingTemplate(IWorkspace workspace, string deviceID, RecordingTemplate template, Func<string, string, bool> validateName)
		{
			// With no workspace there is no window service to ask for an owner, so no wizard is
			// shown and null is returned, the same result as a cancelled wizard.
			if (workspace == null)
				return null;

            // The template page calls ValidNameCallback with the typed name and this deviceID. If
            // it is null, every name passes that check.
            CameraPropertiesContext cameraContext = new CameraPropertiesContext
            {
                CameraDescription = string.Format(Strings.CameraUIDescription, Name),
                CameraImage = LargeImage,
                CameraTitle = Name,
                DeviceID = deviceID,
                DeviceType = ID,
                SupportsAudio = true,
                Template = template,
                ValidNameCallback = validateName,
                WizardTitle = Strings.DLinkTemplateWizard
            };
            using (CameraTemplateWizard wizard = new CameraTemplateWizard(cameraContext))
            {
                IWin32Window parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                // On OK the caller gets back its own template object, whose Name and Description
                // the template page writes in place. Any other result yields null.
                if (wizard.ShowDialog(parent) == DialogResult.OK)
                    return template;

                return null;
            }
		}

        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            // Both handlers are keyed by DeviceID and the delegate type shows the callback shape:
            // DeviceUIBasic for management, DeviceUITemplate for templates.
            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIBasic(ManageDevice));
            handler.RegisterCallbackHandler(DeviceID, "RecordingTemplate", new DeviceUITemplate(CreateRecordingTemplate));
        }

        private void ManageDevice(IWorkspace workspace, IDevice device)
        {
			// This is a device with state so we need to manage it!
			using (VideoManagementDialog videoManagementDialog = new VideoManagementDialog(device))
            {
                IWin32Window parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                videoManagementDialog.ShowDialog(parent);
            }
        }

		#endregion
	}
}

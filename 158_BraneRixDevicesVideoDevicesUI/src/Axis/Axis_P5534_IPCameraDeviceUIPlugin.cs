/*
 * Gives one camera model its desktop UI: images, identifiers, display name and capabilities, plus
 * two dialogs registered in RegisterUIHandlers. The callbacks are keyed by DeviceID.
 * "ManageDevice" opens a management dialog for an IDevice. "RecordingTemplate" runs a wizard over
 * a CameraPropertiesContext assembled from this plugin's name, image and ID. Each dialog is owned
 * by the window the workspace offers as its IWin32Window service.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.Devices.VideoDevicesUI.Common;

namespace BraneRix.Devices.VideoDevicesUI.Axis
{
    public sealed class Axis_P5534_IPCameraDeviceUIPlugin : DeviceUIPlugin
    {
        #region Images
        public override System.Drawing.Image LargerImage
        {
            get { return Properties.Resources.Axis_P5534_Large; }
        }

        public override System.Drawing.Image LargeImage
        {
            get { return Properties.Resources.Axis_P5534_Medium; }
        }

        public override System.Drawing.Image SmallImage
        {
            get { return Properties.Resources.Axis_P5534_Small; }
        }
        #endregion

        /// <summary>
        /// Key under which both UI callbacks are registered. It differs from ID, which the wizard
        /// is given as DeviceType.
        /// </summary>
        public override string DeviceID
        {
            get { return "TelmeTec.AxisP5534"; }
        }

        /// <summary>
        /// Always reports no upgrade, regardless of the device information passed.
        /// </summary>
        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
        {
            return false;
        }

        public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
        {
        }

        public override string ID
        {
            get { return "TelmeTec.AxisP5534UI"; }
        }

        public override string Name
        {
            get { return Strings.AxisP5534Name; }
        }

        /// <summary>
        /// Only the Manage capability is exposed.
        /// </summary>
        public override DeviceUICaps Caps
        {
            get 
            {
                return DeviceUICaps.Manage;
            }
        }


        /// <summary>
        /// Returns null without a dialog when workspace is null, and also when the wizard closes
        /// with a result other than OK, so null alone does not show which happened. An OK result
        /// returns the same template argument.
        /// </summary>
        private RecordingTemplate CreateRecordingTemplate(IWorkspace workspace, string deviceID, RecordingTemplate template, Func<string, string, bool> validateName)
        {
            if (workspace == null)
                return null;
            

            // The deviceID argument, not the DeviceID property, fills DeviceID here. SupportsAudio
            // is true for this model.
            CameraPropertiesContext context = new CameraPropertiesContext()
            {
                CameraDescription = string.Format(Strings.CameraUIDescription, Name),
                CameraImage = LargeImage,
                CameraTitle = Name,
                DeviceID = deviceID,
                DeviceType = ID,
                
                SupportsAudio  = true,
                Template = template,
                ValidNameCallback = validateName,
                WizardTitle = Strings.AxisTemplateWizard
            };
            using(CameraTemplateWizard wizard = new CameraTemplateWizard(context))
            {
                // The cast gives null if the service is absent or of another type, so the wizard
                // may have no owner window.
                var win32 = workspace.GetService(typeof(System.Windows.Forms.IWin32Window)) as System.Windows.Forms.IWin32Window;
                
                return wizard.ShowDialog(win32) == System.Windows.Forms.DialogResult.OK ? template : null;                
            }
        }

        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            // Each callback is registered under DeviceID with a string name. Each delegate type
            // must fit the signature of the private method it wraps.
            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIBasic(ManageDevice));
            handler.RegisterCallbackHandler(DeviceID, "RecordingTemplate", new DeviceUITemplate(CreateRecordingTemplate));
        }

        private void ManageDevice(IWorkspace workspace, IDevice device)
        {
            // The dialog is disposed when the using block exits, after the modal ShowDialog
            // returns. Its result is discarded.
            using (Generic.VideoManagementDialog dialog = new Generic.VideoManagementDialog(device))
            {
                var win32 = workspace.GetService(typeof(System.Windows.Forms.IWin32Window)) as System.Windows.Forms.IWin32Window;

                dialog.ShowDialog(win32);
            }
        }
    }
}

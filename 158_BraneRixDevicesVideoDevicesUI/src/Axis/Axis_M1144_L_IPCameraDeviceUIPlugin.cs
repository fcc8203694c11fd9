/*
 * Supplies the desktop UI for one camera model: its images, identifiers, display name and
 * capabilities, plus two dialogs hooked up through RegisterUIHandlers. The host gets the callbacks
 * registered under DeviceID. "ManageDevice" opens a management dialog for an IDevice.
 * "RecordingTemplate" runs a wizard over a CameraPropertiesContext built from this plugin's name,
 * image and ID. Both dialogs take their owner window from the workspace's IWin32Window service.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.Devices.VideoDevicesUI.Common;

namespace BraneRix.Devices.VideoDevicesUI.Axis
{
    public sealed class Axis_M1144_L_IPCameraDeviceUIPlugin : DeviceUIPlugin
    {
        #region Images
        public override System.Drawing.Image LargerImage
        {
            get { return Properties.Resources.Axis_M1144_L_Large; }
        }

        public override System.Drawing.Image LargeImage
        {
            get { return Properties.Resources.Axis_M1144_L_Medium; }
        }

        public override System.Drawing.Image SmallImage
        {
            get { return Properties.Resources.Axis_M1144_L_Small; }
        }
        #endregion

        /// <summary>
        /// Both UI callbacks are registered under this key. It differs from ID, which goes to the
        /// wizard as DeviceType.
        /// </summary>
        public override string DeviceID
        {
            get { return "TelmeTec.AxisM1144L"; }
        }

        /// <summary>
        /// Reports no upgrade, whatever device information is passed.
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
            get { return "TelmeTec.AxisM1144LUI"; }
        }

        public override string Name
        {
            get { return Strings.AxisM1144LName; }
        }

        /// <summary>
        /// Manage is the only capability advertised.
        /// </summary>
        public override DeviceUICaps Caps
        {
            get 
            {
                return DeviceUICaps.Manage;
            }
        }


        /// <summary>
        /// Returns null without showing anything when workspace is null, and also when the wizard
        /// closes with any result other than OK, so callers cannot tell these cases apart from the
        /// result. On OK it returns the template argument itself, not a new object.
        /// </summary>
        private RecordingTemplate CreateRecordingTemplate(IWorkspace workspace, string deviceID, RecordingTemplate template, Func<string, string, bool> validateName)
        {
            if (workspace == null)
                return null;
            

            // DeviceID here comes from the deviceID argument, not from the DeviceID property.
            // SupportsAudio is false for this model, unlike the other plugins shown.
            CameraPropertiesContext context = new CameraPropertiesContext()
            {
                CameraDescription = string.Format(Strings.CameraUIDescription, Name),
                CameraImage = LargeImage,
                CameraTitle = Name,
                DeviceID = deviceID,
                DeviceType = ID,
                
                SupportsAudio  = false,
                Template = template,
                ValidNameCallback = validateName,
                WizardTitle = Strings.AxisTemplateWizard
            };
            using(CameraTemplateWizard wizard = new CameraTemplateWizard(context))
            {
                // The as-cast yields null if the workspace has no such service or it is of another
                // type, leaving the wizard with no owner window.
                var win32 = workspace.GetService(typeof(System.Windows.Forms.IWin32Window)) as System.Windows.Forms.IWin32Window;
                
                return wizard.ShowDialog(win32) == System.Windows.Forms.DialogResult.OK ? template : null;                
            }
        }

        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            // Both callbacks are keyed by DeviceID plus a string name. Each delegate type must
            // match the signature of the private method it wraps.
            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIBasic(ManageDevice));
            handler.RegisterCallbackHandler(DeviceID, "RecordingTemplate", new DeviceUITemplate(CreateRecordingTemplate));
        }

        private void ManageDevice(IWorkspace workspace, IDevice device)
        {
            // The dialog is disposed when the using block ends, after the modal ShowDialog
            // returns. Its result is ignored.
            using (Generic.VideoManagementDialog dialog = new Generic.VideoManagementDialog(device))
            {
                var win32 = workspace.GetService(typeof(System.Windows.Forms.IWin32Window)) as System.Windows.Forms.IWin32Window;

                dialog.ShowDialog(win32);
            }
        }
    }
}

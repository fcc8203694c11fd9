/*
 * Device UI plugin that hooks one device ID into the host's device UI handler. RegisterUIHandlers
 * binds four callback names to private static methods. StartRecording returns no wizard pages and
 * ManageDevice does nothing. RecordingTemplate runs the PSG recording template wizard, and
 * StartImpedanceCheck starts a check and shows a modal form. The rest of the class supplies
 * images, identifiers, capabilities and a firmware comparison.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.UI.Core;

namespace BraneRix.Devices.AlsaVia.PSG
{
    public sealed class LorvitorA1OnlineDeviceUIPlugin : DeviceUIPlugin
    {
        private static UserControl[] StartRecording(IWorkspace workspace, IDevice device)
        {
            return new UserControl[] { };
        }

        private static void ManageDevice(IWorkspace workspace, IDevice device)
        {
        }

        private static RecordingTemplate CreateRecordingTemplate(IWorkspace workspace, string deviceid, RecordingTemplate template, Func<string, string, bool> validateName)
        {
            // Without a workspace there is no owner window or wizard, so the call yields null, the
            // same as a cancelled wizard.
            if (workspace == null)
                return null;

            using (LorvitorPSGRecordingTemplateWizard wiz = new LorvitorPSGRecordingTemplateWizard(workspace, template, deviceid, false, validateName))
            {
                // The owner may be null if the workspace offers no IWin32Window service.
                IWin32Window owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                if (wiz.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                {
                    // Returns the same instance that was handed to the wizard, not a copy.
                    return template;
                }
                else
                {
                    return null;
                }

            }
        }

        /// <summary>
        /// LargerImage and LargeImage return the same resource.
        /// </summary>
        public override System.Drawing.Image LargerImage
        {
            get
            {
                return Properties.Resources.LorvitorPSGDeviceImage;
            }
        }

        public override Image LargeImage
        {
            get
            {
                return Properties.Resources.LorvitorPSGDeviceImage;
            }
        }

        public override Image SmallImage
        {
            get
            {
                return Properties.Resources.Lorvitor_PSG_Front_Small;
            }
        }

        public override string DeviceID
        {
            get
            {
                return "TelmeTec.A1OnlineDevice";
            }
        }

        public override bool FirmwareUpgradeAvailable(IDevice device)
        {
            string pluginid = device.ID;
            // Only a device whose ID equals this exact string is compared. Every other device, and
            // any firmware string that Version.TryParse rejects, gives false.
            if (pluginid == "TelmeTec.A1Device")
            {
                Version current = LorvitorDeviceConstants.Version_PSGFirmware;
                Version devicefw;
                if (Version.TryParse(device.DeviceInfo.FirwareVersion, out devicefw))
                {
                    // Compared against LorvitorDeviceConstants.Version_PSGFirmware; e.g. device 1.2
                    // below 1.3 returns true, equal versions return false.
                    if (devicefw < current)
                        return true;
                }
            }

            return false;
        }

        public override string ID
        {
            get { return "TelmeTec.A1DeviceUI"; }
        }

        public override string Name
        {
            get { return BraneRix.CommonStrings.Strings.LorvitorA1;}
        }

        public override DeviceUICaps Caps
        {
            get { return DeviceUICaps.SPPRecording; }
        }

        private static void StartImpedanceCheck(IWorkspace workspace, IDevice device)
        {
            // Devices that do not implement IImpedanceCheckDevice are ignored: no check is started
            // and no form appears.
            IImpedanceCheckDevice checkDevice = device as IImpedanceCheckDevice;
            if (checkDevice != null)
            {
                checkDevice.StartImpedanceCheck();

                SleepHeadForm form = new SleepHeadForm(device, workspace);
                IAppService sKnowService = (IAppService)workspace.GetService(typeof(IAppService));
                form.StartPosition = FormStartPosition.CenterScreen;
                // Blocks until the form closes, with the main form as owner. The form is disposed
                // only after ShowDialog returns.
                form.ShowDialog(sKnowService.MainForm);
                form.Dispose();
            }
        }

        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            // Each callback is registered under DeviceID plus a fixed name string.
            handler.RegisterCallbackHandler(DeviceID, "StartRecording", new DeviceUIWizard(StartRecording));
            handler.RegisterCallbackHandler(DeviceID, "RecordingTemplate", new DeviceUITemplate(CreateRecordingTemplate));
            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIBasic(ManageDevice));

            handler.RegisterCallbackHandler(DeviceID, "StartImpedanceCheck", new DeviceUIBasic(StartImpedanceCheck));
        }
    }
}

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls.DeviceManager;
using System.Drawing;
using System.Windows.Forms;
using QuadeZo.ObtaVo;

namespace QuadeZo.ObtaVoUI
{
    #region LifelinesNeuroR40DeviceUIPlugin
    /// <summary>
    /// Device UI plugin for the Neuro R40 amplifier. It offers editing only and never offers a
    /// firmware upgrade.
    /// </summary>
    public class LifelinesNeuroR40DeviceUIPlugin : DeviceUIPlugin
    {
        public override Image LargerImage => Images.Get(Images.Item.LifelinesNeuroR40MontageLarger);
        public override Image LargeImage => Images.Get(Images.Item.LifelinesNeuroR40MontageLarge);
        public override Image SmallImage => Images.Get(Images.Item.LifelinesNeuroR40MontageSmall);
        public override string DeviceID => typeof(LifelinesNeuroR40Device).FullName;
        public override DeviceUICaps Caps => DeviceUICaps.Edit;
        public override string ID => "LifelinesNeuroR40DeviceUIPlugin";
        public override string Name => Strings.LifelinesNeuroR40;
        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo) => false;
        public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
        {
            throw new System.NotSupportedException();
        }

        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            // Adding a new device and editing one both open the same connection page.
            handler.RegisterCallbackHandler(DeviceID, "Edit", new DeviceUIWizard(Edit));
            handler.RegisterCallbackHandler(DeviceID, "AddNew", new DeviceUIWizard(Edit));
            handler.RegisterCallbackHandler(DeviceID, "Check", new DeviceUIBasic(Check));
        }

        static void Check(IWorkspace ws, IDevice d)
        {
            // Devices without the extended impedance interface get no check window.
            if (!(d is IImpedanceCheckDeviceExtended impedanceDevice))
            {
                return;
            }
            impedanceDevice.StartImpedanceCheck();
            var im = impedanceDevice.ImpedanceModel;
            if (im == null)
            {
                // The check has already started, so it is stopped before returning when no model
                // is available.
                impedanceDevice.StopImpedanceCheck();
                return;
            }
            var showImpedanceForm = new LifelinesR40ImpedanceForm(im);
            var appService = (IAppService)ws.GetService(typeof(IAppService));
            showImpedanceForm.StartPosition = FormStartPosition.CenterScreen;
            // The dialog is modal, so the impedance check keeps running until the window closes.
            showImpedanceForm.ShowDialog(appService.MainForm);
            // A form shown with ShowDialog is hidden, not disposed, when it closes.
            showImpedanceForm.Dispose();
            impedanceDevice.StopImpedanceCheck();
        }

        UserControl[] Edit(IWorkspace ws, DeviceInformation deviceInfo)
        {
            return new UserControl[]
            {
                new DeviceConnectionPage(
                        new LifelinesR40MontageControl(deviceInfo),
                        LargeImage,
                        deviceInfo.TypeName,
                        Strings.LifelinesNeuroR40Description,
                        string.Empty)
            };
        }
    }
    #endregion
}

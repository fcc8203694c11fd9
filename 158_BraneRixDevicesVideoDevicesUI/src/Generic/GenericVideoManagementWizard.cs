/*
 * Management wizard for a generic video device. A properties page and a recording page share one
 * DeviceUIContext, and applying copies the context's DeviceProperties onto the device and saves
 * the device list to local data.
 */
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.VideoDevicesUI.Properties;

namespace BraneRix.Devices.VideoDevicesUI.Generic
{
    internal class GenericVideoManagementWizard : WizardDialog
    {
        DeviceUIContext _context;

        public GenericVideoManagementWizard(DeviceUIContext context)
        {
            _context = context;
            Text = Resources.VideoDeviceManagement;

            GenericVideoPropetiesPage pp = new GenericVideoPropetiesPage();
            pp.DeviceUIContext = context;
            Wizard.AddWizardPage(pp);

            GenericVideoRecordingPage rp = new GenericVideoRecordingPage();
            rp.DeviceUIContext = context;
            Wizard.AddWizardPage(rp);
        }

        public override void OnApply()
        {
            base.OnApply();
            // Base handling runs first. Then the device's properties are replaced by the context's
            // set, and Save is called on the whole Devices collection.
            _context.Device.Properties = _context.DeviceProperties;
            _context.Application.DeviceManager.Devices.Save(_context.Application.LocalData);
        }
    }
}

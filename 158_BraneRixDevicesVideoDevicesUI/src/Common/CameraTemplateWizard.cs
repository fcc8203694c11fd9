/*
 * Builds the two-page template wizard at a fixed 700 by 660 size. Both pages share one context
 * instance, so the name and description that the first page writes back land on it.
 */
using BraneRix.UI.Forms;

namespace BraneRix.Devices.VideoDevicesUI.Common
{
    internal class CameraTemplateWizard : WizardDialog
    {
        public CameraTemplateWizard(CameraPropertiesContext cameraContext)
        {
            this.Text = cameraContext.WizardTitle;

            this.Width = 700;
            this.Height = 660;

            this.Wizard.AddWizardPage(new CameraTemplatePropetiesPage(cameraContext));
            this.Wizard.AddWizardPage(new CameraDevicePropertiesPage(cameraContext));
        }
    }
}

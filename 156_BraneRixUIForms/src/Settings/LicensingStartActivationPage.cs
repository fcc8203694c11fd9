// Written from its caller LicensingWizard and the wizard's strings: the first page of
// the licence activation wizard, shown only when no licence file exists. It explains what the licence
// package is; the next page (LorvitorLicensingActivateFilePage) selects and checks it.
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    public class LicensingStartActivationPage : WizardPage
    {
        private readonly Label _descriptionLabel;

        public LicensingStartActivationPage()
        {
            Title = BraneRix.CommonStrings.Strings.LicenseActivationWizardInitialPageTitle;
            _descriptionLabel = new Label { Dock = DockStyle.Fill, Padding = new Padding(8), Text = BraneRix.CommonStrings.Strings.LicenseActivationWizardInitialPageDescription };
            Controls.Add(_descriptionLabel);
        }
    }
}

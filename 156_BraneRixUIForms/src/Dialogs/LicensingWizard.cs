using System;
using System.Windows.Forms;
using BraneRix.UI.Forms.Settings;
using BraneRix.Licensing;

namespace BraneRix.UI.Forms.Dialogs
{
    using CommonStrings = BraneRix.CommonStrings.Strings;
    /// <summary>
    /// A Wizard that lets users enter an activation code for non-demand applications
    /// </summary>
    public class LicensingWizard : WizardDialog
    {
        private LorvitorLicensingActivateFilePage _activateLicensePage;
        /// <summary>
        /// Creates new LicensingWizard instance.
        /// </summary>
        public LicensingWizard()
            : this(null)
        {
            // The chained constructor has already added the pages. The no-argument form also sets
            // an icon and a taskbar entry.
            this.Icon = Properties.Resources.SignalWorkshop;
            this.ShowInTaskbar = true;
        }

        /// <summary>
        /// Creates new LicensingWizard instance.
        /// </summary>
        /// <param name="confirmationMessage"></param>
        public LicensingWizard(String confirmationMessage)
        {
            StartPosition = FormStartPosition.CenterScreen;
            Text = CommonStrings.LicenseActivation;
            // The start page appears only when no licence file exists; otherwise the wizard opens
            // straight on the activation page.
            if (!LicenseReader.LicenseFileExists)
            {
                Wizard.AddWizardPage(new LicensingStartActivationPage());
            }
            _activateLicensePage = new LorvitorLicensingActivateFilePage(confirmationMessage);
            Wizard.AddWizardPage(_activateLicensePage);
        }

        /// <summary>
        /// if the license was activated or not
        /// </summary>
        public bool LicenseActivated
        {
            // The activation page is always created, so this never reads a null page.
            get {return _activateLicensePage.LicenseActivated;}
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicensingWizard));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "LicensingWizard";
            this.ShowInTaskbar = true;
            this.ResumeLayout(false);
        }
    }
}

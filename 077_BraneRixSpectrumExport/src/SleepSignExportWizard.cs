/*
 * Builds the spectrum export wizard from four pages, added in a fixed order: output location,
 * output format, processing method, then signal selection. All four pages share one
 * ExportParameters instance, and only the signal page also receives the workspace.
 */
using BraneRix.ComponentModel;
using BraneRix.SpectrumExport.Properties;

namespace BraneRix.SpectrumExport
{
    public class SleepSignExportWizard : BraneRix.UI.Forms.WizardDialog
    {
        public SleepSignExportWizard(IWorkspace workspace, ExportParameters parameters)
            : base()
        {
            Wizard.AddWizardPage(new OutputLocationPage(parameters));
            Wizard.AddWizardPage(new OutputFormatPage(parameters));
            Wizard.AddWizardPage(new ProcessingMethodPage(parameters));
            Wizard.AddWizardPage(new SignalSelectionPage(workspace, parameters));

            this.Text = Resources.SleepSignExportWizard_Title;
        }
        /// <summary>
        /// Returns a fixed help identifier for this dialog.
        /// </summary>
        protected override int HelpID
        {
            get
            {
                return 1412;
            }
        }
    }
}

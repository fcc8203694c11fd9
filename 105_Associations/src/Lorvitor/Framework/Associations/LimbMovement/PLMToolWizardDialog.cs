/*
 * Wizard dialog for PLM settings, built on a SignalSelection around the manager and a
 * PlmSettingsPage that also receives the application settings. The first Finish applies the
 * settings. A failed Apply keeps the settings page open, automatic settings close the dialog at
 * once, and any other case swaps in a SignalRunPage with a Finish button while the dialog stays
 * open. The finishPage flag links OnFinish and OnFormClosing so the dialog can't close with an OK
 * result during that second stage.
 */
using Associations.Engine;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lorvitor.Framework.Associations.LimbMovement
{
    public class PLMToolWizardDialog : WizardDialog
    {
        private readonly SignalSelection ruleManager;
        private bool finishPage = false;
        private IContainer components = null;

        public PLMToolWizardDialog(IAppSettings appSettings, PLMAssociationManager manager)
        {
            InitializeComponent();

            Text = Strings.Analysis_PLM_UpdatePLM;

            ruleManager = new SignalSelection(manager);

            SetFinishButtonLabel(Strings.Apply);
            SetRestoreDefaultsAsButton();

            this.Wizard.AddWizardPage(new PlmSettingsPage(appSettings, this.ruleManager));
        }

        protected override void OnFinish()
        {
            if (!finishPage)
            {
                // When Apply fails, the method returns without closing, and the user stays on the
                // settings page.
                if (!Apply())
                    return;
                // Only non-automatic settings go on to the run page.
                if (!ruleManager.GetSettings().IsAutomatic)
                {
                    Wizard.RemoveWizardPages();
                    SetFinishButtonLabel(Strings.Finish);

                    var resultsPage = new SignalRunPage(this.ruleManager);
                    Wizard.AddWizardPage(resultsPage);
                    Wizard.ActivatePage(resultsPage);

                    finishPage = true;
                    return;
                }
            }

            // Cleared before base.OnFinish so that OnFormClosing lets this close through.
            finishPage = false;

            base.OnFinish();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Refuses an OK close while the run page is showing, so leaving that stage goes
            // through OnFinish.
            if (DialogResult == DialogResult.OK && finishPage)
            {
                e.Cancel = true;
                return;
            }

            base.OnFormClosing(e);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // RespiratoryUpdateWizardDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(487, 522);
            Name = "RespiratoryUpdateWizardDialog";
            Text = "RespiratoryUpdateWizardDialog";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

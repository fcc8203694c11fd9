/*
 * Wizard dialog for editing association rules, built on a RuleManagerHolder that wraps the given
 * manager and is shared with its pages. Finish works in two stages. On the first press, the pages'
 * settings are applied. If that succeeds and the holder has no automatic rules, the settings page
 * is replaced by a ProgressResultsPage, the button becomes Finish and the dialog stays open. The
 * next press closes the dialog through the base class. The finishPage flag carries this stage
 * between OnFinish and OnFormClosing.
 */
using BraneRix.UI.Forms;
using System.ComponentModel;
using Associations.Engine;
using Lorvitor.CommonStrings;
using System.Windows.Forms;

namespace Lorvitor.Framework.Associations.Arousals
{
    public class ArousalToolWizardDialog : WizardDialog
    {
        private readonly RuleManagerHolder ruleManager;
        private bool finishPage = false;
        private IContainer components = null;

        public ArousalToolWizardDialog(AssociationRuleManager manager)
        {
            InitializeComponent();

            Text = Strings.ArousalTool;

            var ruleManager = new RuleManagerHolder();
            ruleManager.SetRuleManager(manager);
            this.ruleManager = ruleManager;

            SetFinishButtonLabel(Strings.Apply);
            SetRestoreDefaultsAsButton();

            this.Wizard.AddWizardPage(new RulesSettingsPage(this.ruleManager));
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // ArousalUpdateWizardDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 535);
            Name = "ArousalUpdateWizardDialog";
            Text = "ArousalUpdateWizardDialog";
            ResumeLayout(false);
            PerformLayout();
        }

        protected override void OnFinish()
        {
            bool remainOpen = false;

            // Apply runs only in the first stage. If it returns false, or automatic rules exist,
            // remainOpen stays false and the dialog finishes at once.
            if (!finishPage && Apply())
            {
                if (!ruleManager.HasAutomaticRules())
                {
                    Wizard.RemoveWizardPages();
                    SetFinishButtonLabel(Strings.Finish);

                    var resultsPage = new ProgressResultsPage(this.ruleManager);
                    Wizard.AddWizardPage(resultsPage);
                    Wizard.ActivatePage(resultsPage);

                    finishPage = true;
                    remainOpen = true;
                }
            }

            if (remainOpen)
                return;

            // Clearing the flag before base.OnFinish stops OnFormClosing from cancelling the close
            // that follows.
            finishPage = false;

            base.OnFinish();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // While the results page is the active stage, a close with an OK result is refused.
            // The dialog can then only finish through OnFinish, which clears the flag first.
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
    }
}

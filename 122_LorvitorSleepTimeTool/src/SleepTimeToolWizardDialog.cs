/*
 * Runs a two-stage wizard: an info page with an Apply button, then, once the user confirms, a
 * results page with a Finish button. The applying flag joins the stages, so the second Finish
 * press ends the dialog, and closing is blocked while the flag is set with an OK result.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.SleepTimeTool
{
	public class SleepTimeToolWizardDialog : WizardDialog
	{
		private bool applying;
		/// <summary>
		/// Handed to the results page; the dialog never calls it itself.
		/// </summary>
		private Action refresh;
		private IContainer components;
		
		public SleepTimeToolWizardDialog(Action value)
		{
			InitializeComponent();
			
			// set members
			refresh = value;
			
			// set strings
			this.Text = Strings.SleepTimeTool;
			SetFinishButtonLabel(Strings.Apply);
			
			// add pages
			Wizard.AddWizardPage(new SleepTimeToolInfoPage());
		}

		protected override void OnFinish()
		{
			// Second press: the flag is cleared before the base finish, so the closing check no
			// longer cancels.
			if (applying) {
				applying = false;
				base.OnFinish();
				return;
			}
			
			// complete only if confirmed
			WaitCursor.Unset();
			if (MessageBoxEx.Show(this, "This will not affect currently-inserted media." + Strings.SleepTimeToolConfirmation, Strings.SleepTimeTool, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes) {
				return;
			}
			
			// remove existing pages
			Wizard.RemoveWizardPages();
			
			// set strings
			SetFinishButtonLabel(Strings.Finish);
			
			// add pages
			var resultsPage = new SleepTimeToolResultsPage(refresh);
			
			Wizard.AddWizardPage(resultsPage);
			Wizard.ActivatePage(resultsPage);
			
			// Set last, so declining the prompt leaves the wizard on its first stage.
			applying = true;
		}
		
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// don't allow a completed dialog to be closed
			if (DialogResult == DialogResult.OK && applying) {
				e.Cancel = true;
			} else {
				base.OnFormClosing(e);
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SleepTimeToolWizardDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 310);
			this.Name = "SleepTimeToolWizardDialog";
			this.Text = "SleepTimeToolWizardDialog";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}

using System;
using System.ComponentModel;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

using BraneRix.UI.Forms;

namespace Lorvitor.DetectorUI.LimbMovement
{
	/// <summary>
	/// This is a plugin that implements PLMS updating in an opened workspace
	/// It calls the workspace update and close first before updating the analysis.
	/// </summary>
	public sealed class UpdatePLMPlugin : ToolPlugin
	{
		/// <summary>
		/// Default constructor. DO NO put any initialization here, use the Initialize method instead
		/// </summary>
		public UpdatePLMPlugin() 
		{
		}

		/// <summary>
		/// Plugin Run, it starts the tool.
		/// </summary>
		/// <param name="workspace">IWorkspace - The study/file that is open.  Do not save this.</param>
		/// <param name="supressUI">bool - true surpresses any UI</param>
		public override void RunTool(IWorkspace workspace, bool supressUI = false)
		{
			// Without a loaded workspace there is nothing to analyse, so the tool exits silently.
			if(workspace == null || workspace.IsLoaded == false)
				return;

			// The parent may be null when the workspace offers no window; the dialog then has no
			// owner.
			IWin32Window parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

			using(PLMToolWizardDialog dlg = new PLMToolWizardDialog(workspace))
			{
				dlg.ShowDialog(parent);
			}
		}


		/// <summary>
		/// Specifies that this plugin wishes to be "cached" once constructed and available for future
		/// RunTool calls.
		/// </summary>
		public override bool IsWorkspacePlugin
		{
			get { return true; }
		}

		/// <summary>
		/// A unique ID for this plugin, must never change.
		/// </summary>
		public override String ID
		{
			// The ID must stay fixed across releases because it identifies the plugin.
			get { return "9F6D4366-7C7E-4B70-8928-D900780AC80A"; }
		}

		/// <summary>
		/// A plugin name for this plugin.
		/// </summary>
		public override String Name
		{
			get { return Strings.Analysis_PLM_UpdatePLM; }
		}
	}

	public class PLMToolWizardDialog : WizardDialog
	{
		private readonly IWorkspace _workspace;
		private readonly ConfigurationInfo _configInfo;
		private bool _passedSingleLimb;
		private IContainer components;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PLMToolWizardDialog(IWorkspace workspace)
		{
			InitializeComponent();

			Text = Strings.Analysis_PLM_UpdatePLM;
            _workspace = workspace;
            _configInfo = new ConfigurationInfo();

            base.SetFinishButtonLabel(Strings.Apply);

			base.Wizard.AddWizardPage(new PLMSettingsPage(_workspace, _configInfo));
		}

		/// <summary>
		/// OnFinish, this is where we run the tool.
		/// </summary>
		/// <remarks>Running and updating the analysis can take several minutes and thus, to demonstrate
		/// activity, we switch immediately to displaying results.</remarks>
		protected override void OnFinish()
		{
			// The first Finish press applies the settings and swaps in the results page; only the
			// second press closes the wizard. The flag toggles between these two states.
			if(_passedSingleLimb == false)
			{
				// If applying fails the wizard stays on the settings page and the flag stays
				// false, so the user can correct and retry.
				if(base.Apply() == false)
					return;
				base.Wizard.RemoveWizardPages();
				base.SetFinishButtonLabel(Strings.Finish);

				// Results are bound to whichever scoring is active at the moment of applying.
				PLMResultPage page = new PLMResultPage(_configInfo, _workspace.Recording.Scorings.Active);

				base.Wizard.AddWizardPage(page);
				base.Wizard.ActivatePage(page);
				_passedSingleLimb = true;
				return;
			}
			// Reset before closing so a reused dialog would start again at the settings step.
			_passedSingleLimb = false;

			base.OnFinish();
		}

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // if DialogResult == OK, user has gone through wizard and is done.
            if((DialogResult == DialogResult.OK) && (_passedSingleLimb == true))
            {
	            e.Cancel = true;
	            return;
            }
            base.OnFormClosing(e);
        }


		/// <summary>
		/// Disposes of resources.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if(disposing == true)
			{
				if(components != null) 
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // WizardDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(487, 522);
            this.Name = "WizardDialog";
            this.Text = "WizardDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
	}
}

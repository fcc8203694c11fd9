/*
 * Hosts a Wizard control above a button bar and keeps the buttons in step with the wizard's
 * position and validity. On Load it subscribes to ActivePageChanged and StatusChanged, both
 * handled by one method that runs UpdateButtonStatus and then UpdateControlVisibility. Finish runs
 * Wizard.Apply, then the OnApply hook, then closes with DialogResult.OK. Only a close with
 * DialogResult.Cancel makes OnFormClosing call Wizard.Cancel. Subclasses customise the dialog by
 * overriding OnFinish, OnFinish2, OnApply and OnCancel and by calling the protected button
 * helpers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms
{
	public class WizardDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Wizard _wizardContainer;
		private Panel _buttonPanel;
		private Button _cancelButton;
		private Button _previousButton;
		private Button _nextButton;
		private Button _finishButton;
        private SplitButton _restoreDefaultsButton;
        private System.Windows.Forms.ContextMenuStrip _restoreDefaultsMenuStrip;
		private string _finishButtonLabel = Strings.Finish;
        private ToolStripMenuItem restoreCurrentToolStripMenuItem;
        private ToolStripMenuItem reToolStripMenuItem;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button _finishButton2;
        private Panel panel1;

		public WizardDialog()
		{
			InitializeComponent();
			
			this._previousButton.AutoSize = true; 
            this._restoreDefaultsButton.AutoSize = true; 
			this._nextButton.AutoSize = true; 
			this._finishButton.AutoSize = true;
			this._finishButton2.AutoSize = true;
			this._cancelButton.AutoSize = true;

			// The resource-supplied finish text is compared with a fixed literal and, when equal,
			// replaced by the localised Strings.Finish.
			if ( this._finishButton.Text == "Beenden" )
			{
				this._finishButton.Text = Strings.Finish;
			}
		}


		// the help topic of the wizard; F1 opens the manual (AppUtilities.ShowHelp), wizards override the topic
		protected virtual int HelpID => 0;

		// used to set a new name for the finish button
		public void SetFinishButtonLabel( string label )
		{
			// The label is copied to the button only in UpdateControlVisibility, so it appears at
			// Load or on the next page or status change.
			this._finishButtonLabel = label;
		}

		private void WizardDialog_Load(object sender, System.EventArgs e)
		{
			this._wizardContainer.ActivePageChanged += new EventHandler(_wizardContainer_ActivePageChanged);
			this._wizardContainer.StatusChanged += new EventHandler(_wizardContainer_ActivePageChanged);
			this.UpdateButtonStatus();

			this.UpdateControlVisibility();

			// Enter triggers Next, not Finish.
			this.AcceptButton = this._nextButton;
            this._previousButton.AutoSize = true; 


		}

		private void UpdateControlVisibility()
		{
			// set the label for the finish button
			this._finishButton.Text = this._finishButtonLabel;


			// if the there is only once wizard page 
			if ( this._wizardContainer.WizardPages.Length <= 1 )
			{
				this._nextButton.Visible = false;
				this._previousButton.Visible = false;
				this._wizardContainer.ShowNumberedItems = false;
			}
			else
			{
				// Buttons are only shown here; hiding them at either end is left to
				// UpdateButtonStatus, which runs just before this method.
				if ( !this._wizardContainer.IsAtEnd )
				{
					this._nextButton.Visible = true;
				}
																				 
				if ( !this._wizardContainer.IsAtBeginning )
				{
					this._previousButton.Visible = true;
				}
				this._wizardContainer.ShowNumberedItems = true;
			}

			if (this._wizardContainer.ActivePage != null)
			{
				this._cancelButton.Visible = this._wizardContainer.ActivePage.CanCancel;
			}

		}

		private void _wizardContainer_ActivePageChanged(object sender, System.EventArgs e)
		{
			this.UpdateButtonStatus();
			this.UpdateControlVisibility();
		}

		public Wizard Wizard
		{
			get { return this._wizardContainer; }
		}

        private void _finishButton_Click(object sender, EventArgs e)
        {
            Lorvitor.ApplicationModel.WaitCursor.Set();
            try
            {
                OnFinish();
            }
            finally
            {
                Lorvitor.ApplicationModel.WaitCursor.Unset();
            }

        }

        private void _finishButton2_Click(System.Object sender, System.EventArgs e)
        {
            Lorvitor.ApplicationModel.WaitCursor.Set();
            try
            {
                OnFinish2();
            }
            finally
            {
                Lorvitor.ApplicationModel.WaitCursor.Unset();
            }
        }

		protected virtual void OnFinish()
		{
			// A SettingsException from Wizard.Apply is reported and returns false, so the dialog
			// stays open and OnApply is not called. Other exceptions pass up to the click handler,
			// whose finally still resets the wait cursor.
			if (!this.Apply())
				return;
			


			// call the on apply virtual method
			this.OnApply();
			// close the dialog
			this.OnClose();

		}


        protected virtual void OnFinish2()
        {
            OnFinish();
        }


		protected bool Apply()
		{
			try
			{
				this._wizardContainer.Apply();
			}
			catch(BraneRix.UI.Forms.Settings.SettingsException exp)
			{
				Lorvitor.SystemUI.MessageBoxEx.Show("Error: " + exp.Message);
				return false;
				
			}
			return true;
		}

		protected virtual void OnClose()
		{
			 
			try
			{
				// Setting OK before Close makes OnFormClosing return early, so Wizard.Cancel is
				// not run after a successful finish.
				this.DialogResult = DialogResult.OK;
				this.Close();
				
			}
			catch( Exception e)
			{
				Lorvitor.SystemUI.MessageBoxEx.Show( this, String.Format(Strings.WizardError, e.Message), Strings.WizardErrirCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
				
			}

		}

		private void _nextButton_Click(object sender, System.EventArgs e)
		{
			this._wizardContainer.Next();				
		}

		private void UpdateButtonStatus()
		{
			try
			{
				// Any exception, for example from a null ActivePage, is swallowed by the catch
				// below, and the remaining buttons are left as they were.
				if (this._wizardContainer.IsAtEnd)
				{
						this._nextButton.Visible = false;
				}
				else
				{
						this._nextButton.Enabled = this._wizardContainer.ActivePage.IsValid;
				}

				if (this._wizardContainer.IsAtBeginning)
				{
					this._previousButton.Visible = false;
				}
				else
				{
					this._previousButton.Enabled = this._wizardContainer.ActivePage.CanBack;
				}

				// Both finish buttons follow the wizard-wide IsValid, while Next follows only the
				// active page. Because of this, a later status change can override what
				// EnableFinishButton2 set.
				this._finishButton.Enabled = this._wizardContainer.IsValid;
				this._finishButton2.Enabled = this._wizardContainer.IsValid;
				this._restoreDefaultsButton.Visible = this._wizardContainer.ActivePage.CanRestoreDefaults;

			}
			catch {}
		}

		private void _previousButton_Click(object sender, System.EventArgs e)
		{
			this._wizardContainer.Back();		
		}

		protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
		{
			// Escape also reaches here with Cancel, because the form's CancelButton is the cancel
			// button.
			if( this.DialogResult != DialogResult.Cancel)
			{
				return;
			}

			this._wizardContainer.Cancel();
		}

		private void ButtonPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

			using (System.Drawing.Pen pen = new System.Drawing.Pen( System.Drawing.Color.SteelBlue ))
			{
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				e.Graphics.DrawLine(pen, 0, 2, this._buttonPanel.Width, 2); 
			}
			
	
		}

       

		public virtual void OnApply()
		{
	
			// for now - do nothing
		}

		public virtual void OnCancel()
		{
	
			// for now - do nothing
		}

        protected void EnableFinishButton2(string label)
        {
            _finishButton2.Text = label;
            // Its click runs OnFinish2, which by default just calls OnFinish.
            _finishButton2.Enabled= true;
            _finishButton2.Visible= true;
        }

        protected void SetRestoreDefaultsAsButton()
        {
            // Without the split menu, clicking the button restores only the current page's
            // defaults.
            this._restoreDefaultsButton.SplitMenuStrip = null;
        }
		
        private void WizardDialog_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so F1 reaches the form even when a child
            // control has focus.
            if(e.KeyCode == Keys.F1)
            {
                Lorvitor.ApplicationModel.AppUtilities.ShowHelp(this);
            }
        }

        private void restoreCurrentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Wizard.ActivePage?.RestoreDefaults(false);
        }

        private void reToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The second menu item passes true, asking the page to restore everything; the first
            // item and a plain button click pass false.
            Wizard.ActivePage?.RestoreDefaults(true);
        }

        private void _restoreDefaultsButton_ButtonClick(object sender, EventArgs e)
        {
            Wizard.ActivePage?.RestoreDefaults(false);
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            // Only the hook runs here; the form then closes through the button's
            // DialogResult.Cancel, and OnFormClosing calls Wizard.Cancel.
            OnCancel();

        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        ///  	This method initializes the component
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardDialog));
			this._buttonPanel = new System.Windows.Forms.Panel();
            this._previousButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._cancelButton = new System.Windows.Forms.Button();
            this._finishButton = new System.Windows.Forms.Button();
            this._finishButton2 = new System.Windows.Forms.Button();
            this._nextButton = new System.Windows.Forms.Button();
            this._restoreDefaultsButton = new SplitButton();
            this._restoreDefaultsMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restoreCurrentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._wizardContainer = new Wizard();
            this.panel1 = new System.Windows.Forms.Panel();
            this._buttonPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this._restoreDefaultsMenuStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _buttonPanel
            // 
            this._buttonPanel.BackColor = System.Drawing.Color.White;
            this._buttonPanel.Controls.Add(this._previousButton);
            this._buttonPanel.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this._buttonPanel, "_buttonPanel");
            this._buttonPanel.Name = "_buttonPanel";
            this._buttonPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ButtonPanel_Paint);
            // 
            // _previousButton
            // 
            resources.ApplyResources(this._previousButton, "_previousButton");
            this._previousButton.Name = "_previousButton";
            this._previousButton.UseVisualStyleBackColor = true;
            this._previousButton.Click += new System.EventHandler(this._previousButton_Click);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._finishButton);
            this.flowLayoutPanel1.Controls.Add(this._finishButton2);
            this.flowLayoutPanel1.Controls.Add(this._nextButton);
            this.flowLayoutPanel1.Controls.Add(this._restoreDefaultsButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.CausesValidation = false;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _finishButton
            // 
            resources.ApplyResources(this._finishButton, "_finishButton");
            this._finishButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this._finishButton.Name = "_finishButton";
            this._finishButton.UseVisualStyleBackColor = true;
            this._finishButton.Click += new System.EventHandler(this._finishButton_Click);
            // 
            // _finishButton2
            // 
            resources.ApplyResources(this._finishButton2, "_finishButton2");
            this._finishButton2.DialogResult = System.Windows.Forms.DialogResult.None;
            this._finishButton2.Name = "_finishButton2";
            this._finishButton2.UseVisualStyleBackColor = true;
            this._finishButton2.Click += new System.EventHandler(this._finishButton2_Click);
            // 
            // _nextButton
            // 
            resources.ApplyResources(this._nextButton, "_nextButton");
            this._nextButton.Name = "_nextButton";
            this._nextButton.UseVisualStyleBackColor = true;
            this._nextButton.Click += new System.EventHandler(this._nextButton_Click);
            // 
            // _restoreDefaultsButton
            // 
            this._restoreDefaultsButton.AlwaysShowDropDown = false;
            resources.ApplyResources(this._restoreDefaultsButton, "_restoreDefaultsButton");
            this._restoreDefaultsButton.ContextMenuStrip = this._restoreDefaultsMenuStrip;
            this._restoreDefaultsButton.Name = "_restoreDefaultsButton";
            this._restoreDefaultsButton.SplitMenuStrip = this._restoreDefaultsMenuStrip;
            this._restoreDefaultsButton.UseVisualStyleBackColor = true;
            this._restoreDefaultsButton.Click += new System.EventHandler(this._restoreDefaultsButton_ButtonClick);
            // 
            // _restoreDefaultsMenuStrip
            // 
            this._restoreDefaultsMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreCurrentToolStripMenuItem,
            this.reToolStripMenuItem});
            this._restoreDefaultsMenuStrip.Name = "_restoreDefaultsMenuStrip";
            this._restoreDefaultsMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this._restoreDefaultsMenuStrip, "_restoreDefaultsMenuStrip");
            // 
            // restoreCurrentToolStripMenuItem
            // 
            this.restoreCurrentToolStripMenuItem.Name = "restoreCurrentToolStripMenuItem";
            resources.ApplyResources(this.restoreCurrentToolStripMenuItem, "restoreCurrentToolStripMenuItem");
            this.restoreCurrentToolStripMenuItem.Click += new System.EventHandler(this.restoreCurrentToolStripMenuItem_Click);
            // 
            // reToolStripMenuItem
            // 
            this.reToolStripMenuItem.Name = "reToolStripMenuItem";
            resources.ApplyResources(this.reToolStripMenuItem, "reToolStripMenuItem");
            this.reToolStripMenuItem.Click += new System.EventHandler(this.reToolStripMenuItem_Click);
            // 
            // _wizardContainer
            // 
            this._wizardContainer.ActivePage = null;
            resources.ApplyResources(this._wizardContainer, "_wizardContainer");
            this._wizardContainer.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._wizardContainer.Name = "_wizardContainer";
            this._wizardContainer.ShowNumberedItems = true;
            this._wizardContainer.StepDescription = "";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this._wizardContainer);
            this.panel1.Name = "panel1";
            // 
            // WizardDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.CausesValidation = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._buttonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.WizardDialog_Load);
            this.KeyUp += new KeyEventHandler(this.WizardDialog_KeyUp);
            this._buttonPanel.ResumeLayout(false);
            this._buttonPanel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this._restoreDefaultsMenuStrip.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

	 



	}


}

/*
 * An About box. It shows the program version as "major.minor - build", an optional licensee line
 * and a home-page link. It also has buttons to update the licence or to read the EULA. The update
 * button runs a LicensingWizard and raises RestartRequired only when the wizard reports an
 * activated licence; whoever shows the dialog is left to handle the restart. The layout and texts
 * come from InitializeComponent and the form's resources.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;

using TD.SandDock;

using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.Viewer.Dialogs;

namespace BraneRix.Viewer
{
	public class AboutDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private TD.SandDock.TabPage _aboutTab;
		private PictureBox pictureBox1;
		private Label _nameAndVersionLabel;
		private Label label1;
		private LinkLabel _homePageLink;
		private Panel panel1;
		private Button _okButton;
		private TD.SandDock.TabControl _licenseTab;
		private Label _licensedToLabel;
		private Button _updateLicenseButton;
		private Button _viewLicenseAgreementButton;

		public AboutDialog()
		{
			InitializeComponent();

			Version currentVersion = Program.GetVersion();
			// For example, version 3.2.1045 ends the label with "3.2 - 1045"; the revision number
			// is not shown.
			_nameAndVersionLabel.Text = "NeuroScoreVersion " + String.Format("{0}.{1} - {2}", currentVersion.Major, currentVersion.Minor, currentVersion.Build);

			string licensedToText = Utility.LicensedToText();
			// The licensee label is made visible only when the text is non-empty.
			if (licensedToText.Length > 0)
			{
				_licensedToLabel.Text = licensedToText;
				_licensedToLabel.Visible = true;
			}

			// The EULA button is hidden when no EULA path is known.
			_viewLicenseAgreementButton.Visible = (PathInfo.EULAPath != null);
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
			// Draws a light-gray separator one pixel below the panel's top edge, across the form's
			// width.
			e.Graphics.DrawLine(Pens.LightGray, 0, 1, this.Width, 1);
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The link text itself is launched. Any failure to start it is ignored.
			try
			{
				Process.Start(_homePageLink.Text);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Raised after a successful licence activation, so that the owner of the dialog can
		/// restart the application.
		/// </summary>
		public event EventHandler RestartRequired;

		void OnUpdateLicenseClick(object sender, EventArgs e)
		{
			using(LicensingWizard wizard = new LicensingWizard(Resources.Strings.RestartToUpdateLicense))
			{
				wizard.ShowDialog();
				// The event fires only when the wizard activated a licence and at least one
				// handler is attached.
				if (wizard.LicenseActivated && RestartRequired != null)
				{
					RestartRequired(this, new EventArgs());
				}
			}
		}

		void OnViewLicenseAgreementClick(object sender, EventArgs e)
		{
			string eulaPath = PathInfo.EULAPath;
			if (eulaPath != null)
			{
				// The whole EULA file is read into one string before the dialog opens. The reader
				// is closed in the finally block even if showing the dialog throws.
				StreamReader reader = null;
				try
				{
					reader = File.OpenText(eulaPath);

					using(ViewEULADialog dlg = new ViewEULADialog(reader.ReadToEnd()))
					{
						dlg.ShowDialog(this);
					}
				}
				finally
				{
					if (reader != null)
					{
						reader.Close();
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
			this._aboutTab = new TD.SandDock.TabPage();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._nameAndVersionLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this._homePageLink = new System.Windows.Forms.LinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this._viewLicenseAgreementButton = new System.Windows.Forms.Button();
			this._updateLicenseButton = new System.Windows.Forms.Button();
			this._okButton = new System.Windows.Forms.Button();
			this._licenseTab = new TD.SandDock.TabControl();
			this._licensedToLabel = new System.Windows.Forms.Label();
			this._aboutTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			this._licenseTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// _aboutTab
			// 
			this._aboutTab.Controls.Add(this.pictureBox1);
			this._aboutTab.Controls.Add(this._nameAndVersionLabel);
			this._aboutTab.Controls.Add(this.label1);
			this._aboutTab.Controls.Add(this._homePageLink);
			this._aboutTab.Controls.Add(this.panel1);
			resources.ApplyResources(this._aboutTab, "_aboutTab");
			this._aboutTab.Name = "_aboutTab";
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = global::BraneRix.Viewer.Properties.Resources.logo1;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// _nameAndVersionLabel
			// 
			resources.ApplyResources(this._nameAndVersionLabel, "_nameAndVersionLabel");
			this._nameAndVersionLabel.Name = "_nameAndVersionLabel";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "label1";
			// 
			// _homePageLink
			// 
			resources.ApplyResources(this._homePageLink, "_homePageLink");
			this._homePageLink.Name = "_homePageLink";
			this._homePageLink.TabStop = true;
			this._homePageLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._viewLicenseAgreementButton);
			this.panel1.Controls.Add(this._updateLicenseButton);
			this.panel1.Controls.Add(this._okButton);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// _viewLicenseAgreementButton
			// 
			resources.ApplyResources(this._viewLicenseAgreementButton, "_viewLicenseAgreementButton");
			this._viewLicenseAgreementButton.Name = "_viewLicenseAgreementButton";
			this._viewLicenseAgreementButton.UseVisualStyleBackColor = true;
			this._viewLicenseAgreementButton.Click += new System.EventHandler(this.OnViewLicenseAgreementClick);
			// 
			// _updateLicenseButton
			// 
			resources.ApplyResources(this._updateLicenseButton, "_updateLicenseButton");
			this._updateLicenseButton.Name = "_updateLicenseButton";
			this._updateLicenseButton.UseVisualStyleBackColor = true;
			this._updateLicenseButton.Click += new System.EventHandler(this.OnUpdateLicenseClick);
			// 
			// _okButton
			// 
			resources.ApplyResources(this._okButton, "_okButton");
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._okButton.Name = "_okButton";
			this._okButton.UseVisualStyleBackColor = true;
			// 
			// _licenseTab
			// 
			this._licenseTab.BorderStyle = TD.SandDock.Rendering.BorderStyle.None;
			this._licenseTab.Controls.Add(this._aboutTab);
			resources.ApplyResources(this._licenseTab, "_licenseTab");
			this._licenseTab.Name = "_licenseTab";
			this._licenseTab.Renderer = new TD.SandDock.Rendering.MilborneRenderer();
			// 
			// _licensedToLabel
			// 
			resources.ApplyResources(this._licensedToLabel, "_licensedToLabel");
			this._licensedToLabel.Name = "_licensedToLabel";
			// 
			// AboutDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this._okButton;
			this.Controls.Add(this._licensedToLabel);
			this.Controls.Add(this._licenseTab);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this._aboutTab.ResumeLayout(false);
			this._aboutTab.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this._licenseTab.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}

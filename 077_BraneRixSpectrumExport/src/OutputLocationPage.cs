/*
 * Wizard page for the export folder: Load copies OutputPath into the text box, and the browse
 * button can replace it with a folder picked in a dialog. Each edit raises a status change, and
 * OnApply writes the text back and offers to create a missing folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BraneRix.UI.Forms;

namespace BraneRix.SpectrumExport
{
	public class OutputLocationPage : WizardPage
	{
		private ExportParameters _parameters;
		private IContainer components;
		private Label locationLabel;
		private TextBox locationTextBox;
		private Button browseButton;

		public OutputLocationPage(ExportParameters parameters)
		{
			InitializeComponent();
			_parameters = parameters;
			_title = Resources.OutputLocation_Title;
			_description = Resources.OutputLocation_Message;
		}

		/// <summary>
		/// Only null or empty text fails; the folder need not exist, since OnApply can create it.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				return !string.IsNullOrEmpty(this.locationTextBox.Text);
			}
		}

		public override Image Picture
		{
			get
			{
				return Resources.PageTwo;
			}
		}

		private void OnPageLoad(object sender, EventArgs e)
		{
			this.locationTextBox.Text = _parameters.OutputPath;
		}

		/// <summary>
		/// The dialog opens at the current text, cancelling keeps the text, and the finally block
		/// disposes the dialog on every path.
		/// </summary>
		private void OnBrowseClick(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			try
			{
				folderBrowserDialog.Description = Resources.OutputLocation_Browse_Message;
				folderBrowserDialog.SelectedPath = this.locationTextBox.Text;
				if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
				{
					this.locationTextBox.Text = folderBrowserDialog.SelectedPath;
					return;
				}
			}
			finally
			{
				((IDisposable)folderBrowserDialog).Dispose();
			}
		}

		public override void OnApply()
		{
			// Stored before the existence check, so the path is kept even if creation is declined
			// or fails.
			_parameters.OutputPath = this.locationTextBox.Text;

			if (!Directory.Exists(this.locationTextBox.Text))
			{
				if (MessageBox.Show(this, Resources.OutputLocation_Location_Not_Exists_Message, Resources.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					try
					{
						Directory.CreateDirectory(this.locationTextBox.Text);
						return;
					}
					catch
					{
						// The exception is dropped after this message; OnApply still returns
						// normally.
						MessageBox.Show(this, Resources.OutputLocation_Cant_Create_Location_Message, Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
		}

		private void OnLocationTextChanged(object sender, EventArgs e)
		{
			// Raised on every edit because IsValid depends only on this text.
			base.RaiseStatusChanged();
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
			this.locationLabel = new System.Windows.Forms.Label();
			this.locationTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.locationLabel.AutoSize = true;
			this.locationLabel.Location = new System.Drawing.Point(16, 15);
			this.locationLabel.Name = "label1";
			this.locationLabel.Size = new System.Drawing.Size(86, 13);
			this.locationLabel.TabIndex = 0;
			this.locationLabel.Text = "Output Location";
			// 
			// location
			// 
			this.locationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.locationTextBox.Location = new System.Drawing.Point(19, 32);
			this.locationTextBox.Name = "location";
			this.locationTextBox.Size = new System.Drawing.Size(333, 20);
			this.locationTextBox.TabIndex = 1;
			this.locationTextBox.TextChanged += new System.EventHandler(this.OnLocationTextChanged);
			// 
			// browseAction
			// 
			this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browseButton.Location = new System.Drawing.Point(358, 29);
			this.browseButton.Name = "browseAction";
			this.browseButton.Size = new System.Drawing.Size(29, 23);
			this.browseButton.TabIndex = 2;
			this.browseButton.Text = "...";
			this.browseButton.UseVisualStyleBackColor = true;
			this.browseButton.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// OutputLocationPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.locationTextBox);
			this.Controls.Add(this.locationLabel);
			this.Name = "OutputLocationPage";
			this.Size = new System.Drawing.Size(405, 278);
			this.Load += new System.EventHandler(this.OnPageLoad);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

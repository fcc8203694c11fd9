/*
 * Shows a modal dialog that reports whether the workspace's recording has already been published
 * and lets the user tick which report sheets to export. The constructor builds the controls and
 * applies localized texts, the Load handler fills the info label and the checklist from the
 * workspace, and the caller reads ReportExports after the dialog closes. The checklist holds only
 * display names, so ReportExports maps each ticked name back to sheet objects by matching
 * DisplayName against the workspace's sheets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.VLINKInterface.Properties;

namespace BraneRix.VLINKInterface
{
	/// <summary>
	/// Summary description for VLinkPublishDialog.
	/// </summary>
	public class VLinkPublishDialog : Form
	{
		#region Members

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private IWorkspace _workspace;

		#endregion Members

		#region Constructors

		public VLinkPublishDialog(IWorkspace workspace)
		{
			// Must run before the text assignments below, because it creates the controls they
			// write to; the localized strings then replace the English texts the designer sets.
			InitializeComponent();
			Text = Strings.VLink_PublishRecordingDialog;
			_reportGroupBox.Text = Strings.ExportReport;
			_selectReportsLabel.Text = Strings.VLink_SelectReportsToExport;
			_okButton.Text = Strings.OK;
			_cancelButton.Text = Strings.Cancel;
			_workspace = workspace;
		}

		#endregion Constructors

		#region Event Handlers

		private void VLinkPublishDialog_Load(object sender, EventArgs e)
		{
			// With a null workspace the label stays empty and the checklist stays empty, so
			// ReportExports returns an empty array without touching the workspace.
			if (_workspace != null)
			{
				if (_workspace.Properties.GetBoolValue("VLink.Published", false))
				{
					var publishedDate = _workspace.Properties.GetStringValue("VLink.PublishedDate", string.Empty);
					if (string.IsNullOrEmpty(publishedDate))
					{
						_infoLabel.Text = Strings.VLink_RecordingHasBeenPublished;
					}
					else
					{
						// The stored date is a compact ISO string that is converted to a DateTime
						// before formatting; an empty value falls back to the message without a
						// date.
						var date = publishedDate.CompactISOAsDateTime();
						_infoLabel.Text = string.Format(Strings.VLink_RecordingHasBeenPublishedAt, date);
					}
				}
				else
				{
					_infoLabel.Text = Strings.VLink_RecordingHasNotBeenPublished;
				}

				//List reports
				foreach (var sheet in _workspace.Sheets)
				{
					// Only report sheets are offered, and only their display names are stored as
					// checklist items.
					if (sheet is IReportSheet)
					{
						_reportsExportListBox.Items.Add(sheet.DisplayName);
					}
				}
			}
		}

		#endregion Event Handlers

		#region Helper Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._infoLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._reportGroupBox = new System.Windows.Forms.GroupBox();
            this._reportsExportListBox = new System.Windows.Forms.CheckedListBox();
            this._selectReportsLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._reportGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(13, 224);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(418, 27);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.CausesValidation = false;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._cancelButton.Location = new System.Drawing.Point(343, 3);
            this._cancelButton.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._okButton.Location = new System.Drawing.Point(262, 3);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 0;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _infoLabel
            // 
            this._infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._infoLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._infoLabel.Location = new System.Drawing.Point(46, 19);
            this._infoLabel.Name = "_infoLabel";
            this._infoLabel.Size = new System.Drawing.Size(385, 41);
            this._infoLabel.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BraneRix.VLINKInterface.Properties.Resources.Info_Bubble_24_n_p;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(10, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(25, 27);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // _reportGroupBox
            // 
            this._reportGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._reportGroupBox.Controls.Add(this._reportsExportListBox);
            this._reportGroupBox.Controls.Add(this._selectReportsLabel);
            this._reportGroupBox.Location = new System.Drawing.Point(10, 69);
            this._reportGroupBox.Name = "_reportGroupBox";
            this._reportGroupBox.Size = new System.Drawing.Size(421, 146);
            this._reportGroupBox.TabIndex = 1;
            this._reportGroupBox.TabStop = false;
            this._reportGroupBox.Text = "Export Report";
            // 
            // _reportsExportListBox
            // 
            this._reportsExportListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._reportsExportListBox.CheckOnClick = true;
            this._reportsExportListBox.FormattingEnabled = true;
            this._reportsExportListBox.IntegralHeight = false;
            this._reportsExportListBox.Location = new System.Drawing.Point(6, 36);
            this._reportsExportListBox.Name = "_reportsExportListBox";
            this._reportsExportListBox.Size = new System.Drawing.Size(409, 104);
            this._reportsExportListBox.TabIndex = 1;
            // 
            // _selectReportsLabel
            // 
            this._selectReportsLabel.AutoSize = true;
            this._selectReportsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._selectReportsLabel.Location = new System.Drawing.Point(7, 20);
            this._selectReportsLabel.Name = "_selectReportsLabel";
            this._selectReportsLabel.Size = new System.Drawing.Size(125, 13);
            this._selectReportsLabel.TabIndex = 0;
            this._selectReportsLabel.Text = "Select Reports to Export:";
            // 
            // VLinkPublishDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(443, 259);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._infoLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._reportGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "VLinkPublishDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VLink Publish Recording";
            this.Load += new System.EventHandler(this.VLinkPublishDialog_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.VLinkPublishDialog_KeyUp);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._reportGroupBox.ResumeLayout(false);
            this._reportGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
        private FlowLayoutPanel flowLayoutPanel1;
        private Button _cancelButton;
        private Button _okButton;
        private Label _infoLabel;
        private PictureBox pictureBox1;
        private GroupBox _reportGroupBox;
        private Label _selectReportsLabel;
        private CheckedListBox _reportsExportListBox;

        #endregion Helper Methods

        public ISheet[] ReportExports {
			get
			{
				var publishReportsList = new List<ISheet>();
				// Nothing is ticked when the list is empty, so this guard also keeps a null
				// workspace from being read.
				if (this._reportsExportListBox.CheckedItems.Count > 0)
				{
					foreach (var item in this._reportsExportListBox.CheckedItems)
					{
						string reportSheetName = item.ToString();
						// Every sheet whose DisplayName equals the ticked text is added, so two
						// sheets sharing a name both end up in the result.
						foreach (var sheet in this._workspace.Sheets)
						{
							if (sheet.DisplayName == reportSheetName)
							{
								publishReportsList.Add(sheet);
							}
						}
					}
				}

				return publishReportsList.ToArray();
			}
		}

		private void VLinkPublishDialog_KeyUp(object sender, KeyEventArgs e)
		{
			// The form sets KeyPreview, so F1 reaches this handler even while a child control has
			// focus.
			if (e.KeyCode == Keys.F1)
			{
				AppUtilities.ShowHelp(this);
			}
		}
	}
}

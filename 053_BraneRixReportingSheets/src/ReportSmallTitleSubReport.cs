/*
 * Renders a one-section title band holding a bold report title and a company information box, with
 * its settings taken from Context.Properties. The detail section's Format event runs
 * OnDetailFormat, which reads the ShowCompanyInfo flag under the key defined by
 * ReportTitleEditor.Schema and the ReportTitle string. It then splits the print width between the
 * two controls and builds the company text from the workspace's application settings. Context must
 * be assigned before the report formats, because the handler dereferences it without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using DataDynamics.ActiveReports;
using System.Resources;
using System.Windows.Forms;

using CommonStrings = BraneRix.CommonStrings.Strings;

namespace BraneRix.ReportingSheets
{
    public class ReportSmallTitleSubReport : ActiveReport, IReportPart
    {
        #region Schema

        /// <summary>
        /// Keys this report reads from Context.Properties.
        /// </summary>
        private static class Schema
        {
            internal const string ReportTitle = "ReportTitle";
        }

        #endregion
        #region Designer generated fields

        private IReportContext _context;
        private Detail detail;
		private global::System.ComponentModel.Container components = null;
		private DataDynamics.ActiveReports.TextBox _companyName;
		private DataDynamics.ActiveReports.Label _reportTitleLabel;

        #endregion

		#region IReportPart properties

		/// <summary>
		/// Always false, so this part never asks to be kept with the part after it.
		/// </summary>
		public bool KeepWithNext
		{
			get { return false; }
		}

		#endregion

		public ReportSmallTitleSubReport()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates the detail section and its controls;
			// before that call detail is null.
			Utils.UpdateTranslations(this.detail.Controls);
		}
        #region Event handlers

		/// <summary>
		/// Wired to detail.Format in InitializeComponent, so it runs each time the detail section
		/// is formatted, before it is printed.
		/// </summary>
		private void OnDetailFormat(object sender, EventArgs e)
        {
			// Update the title from the control bag
			bool showCompanyName = true;

			// The company box is shown by default; the stored value is used only when the key
			// exists and holds a bool.
			if (Context.Properties.ValueExists(ReportTitleEditor.Schema.ShowCompanyInfo, typeof (bool)))
				showCompanyName = (bool) Context.Properties[ReportTitleEditor.Schema.ShowCompanyInfo];

			// Set Visibility
			_companyName.Visible = showCompanyName;

			if (showCompanyName)
			{
				// The title shrinks to leave room for the company box, which is placed right after
				// it; for example, a PrintWidth of 6.5 and a box width of 2.5 give a title width
				// of 4.0 and a box Left of 0.0625 + 4.0 = 4.0625.
				_reportTitleLabel.Width = PrintWidth - _companyName.Width;
				_companyName.Left = _reportTitleLabel.Left + _reportTitleLabel.Width;
			}
			else
				_reportTitleLabel.Width = PrintWidth;

			// Without this key the label keeps whatever text it already has.
			if (Context.Properties.ValueExists(Schema.ReportTitle))
				_reportTitleLabel.Text = (string)Context.Properties[Schema.ReportTitle];

			// Without a workspace the company box keeps its designer text.
			if (Context.Workspace != null)
			{
				// Any exception raised while reading the settings is swallowed, and the company
				// box keeps the text it had before.
				try
				{
					if (Context.Workspace.Application.Settings != null)
					{
						// An empty company name hides the box even when ShowCompanyInfo is true,
						// overriding the visibility set above.
						if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyName))
						{
							// The text of this field could be bound to an expression
							// instead of updating at run time here.
							string companyInfo = Context.Workspace.Application.Settings.CompanyName;

							// Each optional field that is not empty goes on its own line after the
							// name; a name and an email alone give two lines.
							if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyAddress))
							{
								companyInfo += Environment.NewLine;
								companyInfo += Context.Workspace.Application.Settings.CompanyAddress;
							}

							if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyWebSite))
							{
								companyInfo += Environment.NewLine;
								companyInfo += Context.Workspace.Application.Settings.CompanyWebSite;
							}

							if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyEmail))
							{
								companyInfo += Environment.NewLine;
								companyInfo += Context.Workspace.Application.Settings.CompanyEmail;
							}

							_companyName.Text = companyInfo;
						}
						else
						{
							_companyName.Text = string.Empty;
							_companyName.Visible = false;
						}
					}
				}
				catch
				{
				}
			}

		}

		#endregion

        #region IReportPart implementation

        /// <summary>
        /// The host sets this before formatting; OnDetailFormat reads Context.Properties and
        /// Context.Workspace from it.
        /// </summary>
        public IReportContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			//
			// Component setup goes here
			//
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportSmallTitleSubReport));
			this._companyName = new DataDynamics.ActiveReports.TextBox();
			this._reportTitleLabel = new DataDynamics.ActiveReports.Label();
			this.detail = new DataDynamics.ActiveReports.Detail();
			((System.ComponentModel.ISupportInitialize)(this._companyName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._reportTitleLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// _companyName
			// 
			this._companyName.Border.BottomColor = System.Drawing.Color.Black;
			this._companyName.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._companyName.Border.LeftColor = System.Drawing.Color.Black;
			this._companyName.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._companyName.Border.RightColor = System.Drawing.Color.Black;
			this._companyName.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._companyName.Border.TopColor = System.Drawing.Color.Black;
			this._companyName.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._companyName.Height = 0.1875F;
			this._companyName.HyperLink = null;
			this._companyName.Left = 4F;
			this._companyName.Name = "_companyName";
			this._companyName.Style = "ddo-char-set: 0; font-weight: normal; font-size: 9.75pt; ";
			this._companyName.Text = "Unkown Institution";
			this._companyName.Top = 0.0625F;
			this._companyName.Width = 2.5F;
			// 
			// _reportTitleLabel
			// 
			this._reportTitleLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._reportTitleLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._reportTitleLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._reportTitleLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._reportTitleLabel.Border.RightColor = System.Drawing.Color.Black;
			this._reportTitleLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._reportTitleLabel.Border.TopColor = System.Drawing.Color.Black;
			this._reportTitleLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._reportTitleLabel.Height = 0.375F;
			this._reportTitleLabel.HyperLink = null;
			this._reportTitleLabel.Left = 0.0625F;
			this._reportTitleLabel.MultiLine = false;
			this._reportTitleLabel.Name = "_reportTitleLabel";
			this._reportTitleLabel.Style = "ddo-char-set: 0; text-align: left; font-weight: bold; font-size: 20.25pt; white-" +
				"space: nowrap; vertical-align: top; ";
			this._reportTitleLabel.Text = "A Cool Report";
			this._reportTitleLabel.Top = 0.0625F;
			this._reportTitleLabel.Width = 6.4375F;
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._companyName,
            this._reportTitleLabel});
			this.detail.Height = 0.46875F;
			this.detail.Name = "detail";
			this.detail.Format += new System.EventHandler(this.OnDetailFormat);
			// 
			// ReportSmallTitleSubReport
			// 
			this.MasterReport = false;
			this.PageSettings.PaperHeight = 11.69F;
			this.PageSettings.PaperWidth = 8.27F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; fon" +
                        "t-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-styl" +
                        "e: italic; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this._companyName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._reportTitleLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}

		#endregion

	}
}

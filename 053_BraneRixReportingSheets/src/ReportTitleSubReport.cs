/*
 * An ActiveReports sub-report prints a report title above a block of company details in a single
 * detail section. Before that section is laid out, OnDetailFormat reads the title and a
 * "ShowCompanyInfo" flag from Context.Properties. It then builds the company text from the
 * workspace application settings. Context has to be assigned before the report runs, since the
 * handler reads it without a null check.
 */
using System.Drawing;
using System.ComponentModel;
using System;
using System.Resources;
using DataDynamics.ActiveReports.Document;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.ReportingSheets 

{
	public class ReportTitleSubReport : DataDynamics.ActiveReports.ActiveReport , IReportPart
	{
        #region => Member Variables <=
        /// <summary>
        /// This stays null until the host sets Context. OnDetailFormat dereferences it directly, so
        /// running the report without a context throws.
        /// </summary>
        private IReportContext _context = null;
        private DataDynamics.ActiveReports.Detail detail;
        private Container components = null;
        private DataDynamics.ActiveReports.TextBox _companyName;
        private DataDynamics.ActiveReports.Label _reportTitleLabel;
        private DataDynamics.ActiveReports.Label label1;
        #endregion

        #region => Constructor <=
        public ReportTitleSubReport()
        {
            InitializeComponent();

            // This runs after InitializeComponent because the detail section and its controls
            // exist only from that point.
            Utils.UpdateTranslations(this.detail.Controls);
        }
        #endregion

        public bool KeepWithNext
        {
            get { return false; }
        }
        #region -> Event Handlers <-

        private void OnDetailFormat(object sender, EventArgs e)
        {
            // The flag defaults to true when the property is missing or is not a bool.
            bool showCompanyInfo = true;

            if (Context.Properties.ValueExists("ShowCompanyInfo", typeof(bool)))
            {
                showCompanyInfo = (bool)Context.Properties["ShowCompanyInfo"];
            }

            this._companyName.Visible = showCompanyInfo;
            // With a PrintWidth of 6.5, both controls become 6.0 wide. Starting at Left 0.125,
            // they end at 6.125, inside the printable width.
            this._reportTitleLabel.Width = (float)this.PrintWidth - .5f;
            this._companyName.Width = (float)this.PrintWidth - .5f;

            // Without a "ReportTitle" property, the label keeps its designer text.
            if (Context.Properties.ValueExists(Schema.ReportTitle) )
            {
                _reportTitleLabel.Text = (string)Context.Properties[Schema.ReportTitle];
            }

            if (Context.Workspace != null)
            {

                // Any exception raised while reading settings is swallowed, and _companyName keeps
                // whatever text it already had. The same happens when Workspace or Settings is
                // null.
                try
                {

                    if (Context.Workspace.Application.Settings != null)
                    {

                        if (!string.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyName))
                        {
                            // The company name comes first, then address, web site and email, each
                            // added on a new line only if non-empty. For example, name "N" and
                            // email "E" give "N" + NewLine + "E".
                            string address = Context.Workspace.Application.Settings.CompanyName;

                            if (!string.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyAddress))
                            {
                                address += Environment.NewLine;
                                address += Context.Workspace.Application.Settings.CompanyAddress;
                            }

                            if (!string.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyWebSite))
                            {
                                address += Environment.NewLine;
                                address += Context.Workspace.Application.Settings.CompanyWebSite;
                            }

                            if (!string.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyEmail))
                            {
                                address += Environment.NewLine;
                                address += Context.Workspace.Application.Settings.CompanyEmail;
                            }

                            this._companyName.Text = address;
                        }
                        else
                        {
                            this._companyName.Text = string.Empty;
                            // An empty company name hides the block even when ShowCompanyInfo was
                            // true, overriding the visibility set above.
                            this._companyName.Visible = false;
                        }

                    }

                }
                catch
                {
                }
            }
        }

        #endregion
        #region -> Properties <-

        /// <summary>
        /// Gets/Sets the Report's Property Context
        /// </summary>
        public IReportContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        private static class Schema
        {
            internal const string ReportTitle = "ReportTitle";
        }
        #endregion




        #region Designer-Created Code
        protected override void Dispose(bool disposing)
        {
             if(disposing)
             {
                 if (components != null) 
                 {
                    components.Dispose();
                 }
             }
             base.Dispose(disposing);
         }

        #region ActiveReport Designer generated code

        /// <summary>
        /// The designer sets up one detail section whose Format event is wired to OnDetailFormat.
        /// It also marks this report as a non-master part with an 8.27 by 11.69 page.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportTitleSubReport));
            this._companyName = new DataDynamics.ActiveReports.TextBox();
            this._reportTitleLabel = new DataDynamics.ActiveReports.Label();
            this.label1 = new DataDynamics.ActiveReports.Label();
            this.detail = new DataDynamics.ActiveReports.Detail();
            ((System.ComponentModel.ISupportInitialize)(this._companyName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reportTitleLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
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
            this._companyName.Height = 0.0625F;
            this._companyName.HyperLink = null;
            this._companyName.Left = 0.125F;
            this._companyName.Name = "_companyName";
            this._companyName.Style = "ddo-char-set: 0; font-weight: normal; font-size: 9.75pt; ";
            this._companyName.Text = "Unkown Institution";
            this._companyName.Top = 0.375F;
            this._companyName.Width = 6.25F;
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
            this._reportTitleLabel.Left = 0.125F;
            this._reportTitleLabel.Name = "_reportTitleLabel";
            this._reportTitleLabel.Style = "ddo-char-set: 0; text-align: center; font-weight: bold; font-size: 21.75pt; vert" +
                "ical-align: middle; ";
            this._reportTitleLabel.Text = "A Cool Report";
            this._reportTitleLabel.Top = 0F;
            this._reportTitleLabel.Width = 6.25F;
            // 
            // label1
            // 
            this.label1.Border.BottomColor = System.Drawing.Color.Black;
            this.label1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.LeftColor = System.Drawing.Color.Black;
            this.label1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.RightColor = System.Drawing.Color.Black;
            this.label1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.TopColor = System.Drawing.Color.Black;
            this.label1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Height = 0.0625F;
            this.label1.HyperLink = null;
            this.label1.Left = 0.1875F;
            this.label1.Name = "label1";
            this.label1.Style = "";
            this.label1.Text = null;
            this.label1.Top = 0.4375F;
            this.label1.Width = 1F;
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._companyName,
            this._reportTitleLabel,
            this.label1});
            this.detail.Height = 0.5F;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.OnDetailFormat);
            // 
            // ReportTitleSubReport
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11.69F;
            this.PageSettings.PaperWidth = 8.27F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: nor" +
                        "mal; font-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; fo" +
                        "nt-style: italic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this._companyName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reportTitleLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion

        #endregion
    }
}

/*
 * Wraps a list of report parts in an ActiveReports page that has a settings-driven header and
 * footer. A caller sets Workspace and Title, then calls AddSubReport to put the parts around the
 * detail section. When the report runs, the header and footer Format handlers read label templates
 * from the workspace settings and pass each one to ProcessText. ProcessText fills in bracketed
 * fields and answers the report-title field with Title. If Workspace is null, each handler stops
 * at its first settings read, and the empty catch leaves the labels blank.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.ReportEngine;
using Section = DataDynamics.ActiveReports.Section;

#endregion

namespace BraneRix.ReportingSheets
{
    public class Report2 : ActiveReport
    {
        #region Constructors

        public Report2()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds one group header that holds a SubReport for each part that is an ActiveReport,
        /// each as wide as PrintWidth; other parts are skipped. A null or empty list changes
        /// nothing. Every call inserts a new header and footer pair directly around detail, so a
        /// later call's pair sits inside an earlier one.
        /// </summary>
        internal void AddSubReport(List<IReportPart> partList)
        {
            if (partList != null)
            {
                if (partList.Count > 0)
                {
                    var report = new GroupHeader();
                    bool keepWithNext = false;
                    foreach (var part in partList)
                    {
                        if (part is ActiveReport)
                        {
                            var subReport = new SubReport();
                            subReport.Width = PrintWidth;
                            subReport.Report = part as ActiveReport;
                            report.Controls.Add(subReport);
                            // The flags are ORed, so a single part with KeepWithNext set keeps the
                            // whole group header together.
                            keepWithNext |= part.KeepWithNext;
                        }
                    }
                    if (keepWithNext)
                    {
                        report.KeepTogether = true;
                    }
                    // Inserting the header at detail's index moves detail down one place, so the
                    // index is read again. For example, with [pageHeader, detail, pageFooter], the
                    // header goes in at 1, detail moves to 2, and the footer goes in at 3.
                    int detailIndex = Sections.IndexOf(detail);
                    Sections.Insert(detailIndex, report);
                    detailIndex = Sections.IndexOf(detail);
                    var rep = new GroupFooter();
                    // The footer only closes the group; with zero height it adds no space to the
                    // page.
                    rep.Height = 0;
                    Sections.Insert(detailIndex + 1, rep);
                }
            }
        }

        private void pageFooter_Format(object sender, EventArgs e)
        {
            try
            {
                // The labels are cleared first, so that if a settings read or a parse throws, the
                // footer shows blanks rather than the text from the previous page.
                _footerLowerLeft.Text = string.Empty;
                _footerLowerRight.Text = string.Empty;
                _footerUpperCenter.Text = string.Empty;
                _footerUpperLeft.Text = string.Empty;
                _footerUpperRight.Text = string.Empty;

                // Each setting key has a default template, and ProcessText replaces its bracketed
                // tokens, such as [ReportTitle], when the page is formatted.
                ProcessText(_footerLowerLeft,
                    _workspace.Application.Settings.GetStringValue("Report.Footer.LowerLeft",
                        Strings.Report_CreateOn + " [CurrentDateTime]"));
                ProcessText(_footerLowerRight,
                    _workspace.Application.Settings.GetStringValue("Report.Footer.LowerRight", "[ReportTitle]"));
                ProcessText(_footerUpperCenter,
                    _workspace.Application.Settings.GetStringValue("Report.Footer.UpperCenter", string.Empty));
                ProcessText(_footerUpperLeft,
                    _workspace.Application.Settings.GetStringValue("Report.Footer.UpperLeft",
                        "[SubjectName], [SubjectID]"));
                ProcessText(_footerUpperRight,
                    _workspace.Application.Settings.GetStringValue("Report.Footer.UpperRight", string.Empty));

                // Every footer label spans the full print width, so the alignment set below
                // decides where its text appears; the upper-center and upper-right labels keep
                // their designer alignment.
                _footerLowerLeft.Width = PrintWidth;
                _footerLowerRight.Width = PrintWidth;
                _footerUpperLeft.Width = PrintWidth;
                _pageInfo.Width = PrintWidth;
                _footerUpperRight.Width = PrintWidth;
                _footerUpperCenter.Width = PrintWidth;

                // Makes a new 8-point font in the label's existing family, because Font objects
                // are immutable.
                _footerLowerLeft.Font = new Font(_footerLowerLeft.Font.FontFamily, 8);
                _footerLowerLeft.ForeColor = Color.Gray;
                _footerLowerLeft.Alignment = TextAlignment.Left;

                _footerLowerRight.Font = new Font(_footerLowerRight.Font.FontFamily, 8);
                _footerLowerRight.ForeColor = Color.Gray;
                _footerLowerRight.Alignment = TextAlignment.Right;

                _pageInfo.Font = new Font(_pageInfo.Font.FontFamily, 8);
                _pageInfo.ForeColor = Color.Gray;
                _pageInfo.Alignment = TextAlignment.Center;

                _footerUpperLeft.Font = new Font(_footerUpperLeft.Font.FontFamily, 8);
                _footerUpperLeft.ForeColor = Color.Gray;
                _footerUpperLeft.Alignment = TextAlignment.Left;
            }
            catch
            {
            }
        }

        private void pageHeader_Format(object sender, EventArgs e)
        {
            try
            {
                _headingLowerLeft.Text = string.Empty;
                _headingUpperLeft.Text = string.Empty;
                ProcessText(_headingLowerLeft,
                    _workspace.Application.Settings.GetStringValue("Report.Header.LowerLeft", string.Empty));
                ProcessText(_headingUpperLeft,
                    _workspace.Application.Settings.GetStringValue("Report.Header.UpperLeft", string.Empty));
                // Puts the logo on the right half and the headings on the left half; with
                // PrintWidth 7, the logo starts at 3.5 and is 3.5 wide.
                _companyLogo.Left = PrintWidth / 2;
                _companyLogo.Width = PrintWidth / 2;
                _headingLowerLeft.Width = PrintWidth / 2;
                _headingUpperLeft.Width = PrintWidth / 2;
                if (_workspace.Application.Settings != null)
                {
                    // An empty logo path removes the image and collapses the header to zero
                    // height. Otherwise the file is loaded, and a missing or unreadable file makes
                    // FromFile throw, which the catch absorbs.
                    if (_workspace.Application.Settings.CompanyLogo != string.Empty)
                    {
                        var image = Image.FromFile(_workspace.Application.Settings.CompanyLogo);
                        if (image != null)
                        {
                            _companyLogo.Image = Image.FromFile(_workspace.Application.Settings.CompanyLogo);
                        }
                    }
                    else
                    {
                        _companyLogo.Image = null;
                        pageHeader.Height = 0;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses a new parser on each call. Its handler fills only the field named reporttitle, in
        /// any letter case, using Title; the workspace is passed to the parser as the context for
        /// the string being processed.
        /// </summary>
        private void ProcessText(Label label, string labelString)
        {
            var parser = new TextFieldParser();
            parser.UnknownFieldFound += (sender, args) =>
                {
                    if (string.Compare(args.FieldName, "reporttitle", StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        args.Value = Title;
                    }
                };
            label.Text = parser.ProcessString(labelString, _workspace);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Supplies both the settings and the parser context, so it must be set before the report
        /// is run.
        /// </summary>
        private IWorkspace _workspace;
        private string _title;

        #endregion

        #region Design Fields

        private PageHeader pageHeader;
        private Detail detail;
        private PageFooter pageFooter;
        private ReportInfo _pageInfo;
        private Label _footerLowerRight;
        private Picture _companyLogo;
        private Label _footerLowerLeft;
        private Label _footerUpperLeft;
        private Label _footerUpperCenter;
        private Label _footerUpperRight;
        private Label _headingUpperLeft;
        private Label _headingLowerLeft;

        #endregion

        #region Active Report Designer generated code

        /// <summary>
        /// Lays out a page 8.27 by 11.69 inches (A4) with 0.2-inch margins and a 7-inch print
        /// width. It wires the header and footer Format handlers and adds the sections in the order
        /// header, detail, footer, which AddSubReport relies on to find detail.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Report2));
            this._pageInfo = new ReportInfo();
            this._footerLowerRight = new Label();
            this._footerLowerLeft = new Label();
            this._footerUpperLeft = new Label();
            this.pageHeader = new PageHeader();
            this._companyLogo = new Picture();
            this.detail = new Detail();
            this.pageFooter = new PageFooter();
            this._footerUpperCenter = new Label();
            this._footerUpperRight = new Label();
            this._headingUpperLeft = new Label();
            this._headingLowerLeft = new Label();
            ((System.ComponentModel.ISupportInitialize)(this._pageInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._footerLowerRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._footerLowerLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._footerUpperLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._companyLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._footerUpperCenter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._footerUpperRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._headingUpperLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._headingLowerLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // _pageInfo
            // 
            this._pageInfo.Border.BottomColor = Color.Black;
            this._pageInfo.Border.BottomStyle = BorderLineStyle.None;
            this._pageInfo.Border.LeftColor = Color.Black;
            this._pageInfo.Border.LeftStyle = BorderLineStyle.None;
            this._pageInfo.Border.RightColor = Color.Black;
            this._pageInfo.Border.RightStyle = BorderLineStyle.None;
            this._pageInfo.Border.TopColor = Color.Black;
            this._pageInfo.Border.TopStyle = BorderLineStyle.None;
            this._pageInfo.FormatString = "{PageNumber} / {PageCount}";
            this._pageInfo.Height = 0.1875F;
            this._pageInfo.Left = 0F;
            this._pageInfo.Name = "_pageInfo";
            resources.ApplyResources(this._pageInfo, "_pageInfo");
            this._pageInfo.Top = 0.1875F;
            this._pageInfo.Width = 7F;
            // 
            // _footerLowerRight
            // 
            this._footerLowerRight.Border.BottomColor = Color.Black;
            this._footerLowerRight.Border.BottomStyle = BorderLineStyle.None;
            this._footerLowerRight.Border.LeftColor = Color.Black;
            this._footerLowerRight.Border.LeftStyle = BorderLineStyle.None;
            this._footerLowerRight.Border.RightColor = Color.Black;
            this._footerLowerRight.Border.RightStyle = BorderLineStyle.None;
            this._footerLowerRight.Border.TopColor = Color.Black;
            this._footerLowerRight.Border.TopStyle = BorderLineStyle.None;
            this._footerLowerRight.Height = 0.1875F;
            this._footerLowerRight.HyperLink = null;
            this._footerLowerRight.Left = 0F;
            this._footerLowerRight.Name = "_footerLowerRight";
            resources.ApplyResources(this._footerLowerRight, "_footerLowerRight");
            this._footerLowerRight.Top = 0.1875F;
            this._footerLowerRight.Width = 7F;
            // 
            // _footerLowerLeft
            // 
            this._footerLowerLeft.Border.BottomColor = Color.Black;
            this._footerLowerLeft.Border.BottomStyle = BorderLineStyle.None;
            this._footerLowerLeft.Border.LeftColor = Color.Black;
            this._footerLowerLeft.Border.LeftStyle = BorderLineStyle.None;
            this._footerLowerLeft.Border.RightColor = Color.Black;
            this._footerLowerLeft.Border.RightStyle = BorderLineStyle.None;
            this._footerLowerLeft.Border.TopColor = Color.Black;
            this._footerLowerLeft.Border.TopStyle = BorderLineStyle.None;
            this._footerLowerLeft.Height = 0.1875F;
            this._footerLowerLeft.HyperLink = null;
            this._footerLowerLeft.Left = 0F;
            this._footerLowerLeft.Name = "_footerLowerLeft";
            resources.ApplyResources(this._footerLowerLeft, "_footerLowerLeft");
            this._footerLowerLeft.Top = 0.1875F;
            this._footerLowerLeft.Width = 7F;
            // 
            // _footerUpperLeft
            // 
            this._footerUpperLeft.Border.BottomColor = Color.Black;
            this._footerUpperLeft.Border.BottomStyle = BorderLineStyle.None;
            this._footerUpperLeft.Border.LeftColor = Color.Black;
            this._footerUpperLeft.Border.LeftStyle = BorderLineStyle.None;
            this._footerUpperLeft.Border.RightColor = Color.Black;
            this._footerUpperLeft.Border.RightStyle = BorderLineStyle.None;
            this._footerUpperLeft.Border.TopColor = Color.Black;
            this._footerUpperLeft.Border.TopStyle = BorderLineStyle.None;
            this._footerUpperLeft.Height = 0.1875F;
            this._footerUpperLeft.HyperLink = null;
            this._footerUpperLeft.Left = 0F;
            this._footerUpperLeft.Name = "_footerUpperLeft";
            resources.ApplyResources(this._footerUpperLeft, "_footerUpperLeft");
            this._footerUpperLeft.Top = 0F;
            this._footerUpperLeft.Width = 7F;
            // 
            // pageHeader
            // 
            this.pageHeader.Controls.AddRange(new ARControl[] {
                this._companyLogo,
                this._headingUpperLeft,
                this._headingLowerLeft});
            this.pageHeader.Height = 0.40625F;
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.Format += new EventHandler(this.pageHeader_Format);
            // 
            // _companyLogo
            // 
            this._companyLogo.Border.BottomColor = Color.Black;
            this._companyLogo.Border.BottomStyle = BorderLineStyle.None;
            this._companyLogo.Border.LeftColor = Color.Black;
            this._companyLogo.Border.LeftStyle = BorderLineStyle.None;
            this._companyLogo.Border.RightColor = Color.Black;
            this._companyLogo.Border.RightStyle = BorderLineStyle.None;
            this._companyLogo.Border.TopColor = Color.Black;
            this._companyLogo.Border.TopStyle = BorderLineStyle.None;
            this._companyLogo.Height = 0.375F;
            this._companyLogo.Image = null;
            this._companyLogo.ImageData = null;
            this._companyLogo.Left = 3.375F;
            this._companyLogo.LineWeight = 0F;
            this._companyLogo.Name = "_companyLogo";
            this._companyLogo.PictureAlignment = PictureAlignment.TopRight;
            this._companyLogo.SizeMode = SizeModes.Zoom;
            this._companyLogo.Top = 0F;
            this._companyLogo.Width = 3.625F;
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Height = 0F;
            this.detail.Name = "detail";
            // 
            // pageFooter
            // 
            this.pageFooter.Controls.AddRange(new ARControl[] {
                this._pageInfo,
                this._footerLowerRight,
                this._footerUpperCenter,
                this._footerUpperRight,
                this._footerUpperLeft,
                this._footerLowerLeft});
            this.pageFooter.Height = 0.3854167F;
            this.pageFooter.Name = "pageFooter";
            this.pageFooter.Format += new EventHandler(this.pageFooter_Format);
            // 
            // _footerUpperCenter
            // 
            this._footerUpperCenter.Border.BottomColor = Color.Black;
            this._footerUpperCenter.Border.BottomStyle = BorderLineStyle.None;
            this._footerUpperCenter.Border.LeftColor = Color.Black;
            this._footerUpperCenter.Border.LeftStyle = BorderLineStyle.None;
            this._footerUpperCenter.Border.RightColor = Color.Black;
            this._footerUpperCenter.Border.RightStyle = BorderLineStyle.None;
            this._footerUpperCenter.Border.TopColor = Color.Black;
            this._footerUpperCenter.Border.TopStyle = BorderLineStyle.None;
            this._footerUpperCenter.Height = 0.1875F;
            this._footerUpperCenter.HyperLink = null;
            this._footerUpperCenter.Left = 0F;
            this._footerUpperCenter.Name = "_footerUpperCenter";
            resources.ApplyResources(this._footerUpperCenter, "_footerUpperCenter");
            this._footerUpperCenter.Top = 0F;
            this._footerUpperCenter.Width = 7F;
            // 
            // _footerUpperRight
            // 
            this._footerUpperRight.Border.BottomColor = Color.Black;
            this._footerUpperRight.Border.BottomStyle = BorderLineStyle.None;
            this._footerUpperRight.Border.LeftColor = Color.Black;
            this._footerUpperRight.Border.LeftStyle = BorderLineStyle.None;
            this._footerUpperRight.Border.RightColor = Color.Black;
            this._footerUpperRight.Border.RightStyle = BorderLineStyle.None;
            this._footerUpperRight.Border.TopColor = Color.Black;
            this._footerUpperRight.Border.TopStyle = BorderLineStyle.None;
            this._footerUpperRight.Height = 0.1875F;
            this._footerUpperRight.HyperLink = null;
            this._footerUpperRight.Left = 0F;
            this._footerUpperRight.Name = "_footerUpperRight";
            resources.ApplyResources(this._footerUpperRight, "_footerUpperRight");
            this._footerUpperRight.Top = 0F;
            this._footerUpperRight.Width = 7F;
            // 
            // _headingUpperLeft
            // 
            this._headingUpperLeft.Border.BottomColor = Color.Black;
            this._headingUpperLeft.Border.BottomStyle = BorderLineStyle.None;
            this._headingUpperLeft.Border.LeftColor = Color.Black;
            this._headingUpperLeft.Border.LeftStyle = BorderLineStyle.None;
            this._headingUpperLeft.Border.RightColor = Color.Black;
            this._headingUpperLeft.Border.RightStyle = BorderLineStyle.None;
            this._headingUpperLeft.Border.TopColor = Color.Black;
            this._headingUpperLeft.Border.TopStyle = BorderLineStyle.None;
            this._headingUpperLeft.Height = 0.1875F;
            this._headingUpperLeft.HyperLink = null;
            this._headingUpperLeft.Left = 0F;
            this._headingUpperLeft.Name = "_headingUpperLeft";
            resources.ApplyResources(this._headingUpperLeft, "_headingUpperLeft");
            this._headingUpperLeft.Top = 0F;
            this._headingUpperLeft.Width = 3.375F;
            // 
            // _headingLowerLeft
            // 
            this._headingLowerLeft.Border.BottomColor = Color.Black;
            this._headingLowerLeft.Border.BottomStyle = BorderLineStyle.None;
            this._headingLowerLeft.Border.LeftColor = Color.Black;
            this._headingLowerLeft.Border.LeftStyle = BorderLineStyle.None;
            this._headingLowerLeft.Border.RightColor = Color.Black;
            this._headingLowerLeft.Border.RightStyle = BorderLineStyle.None;
            this._headingLowerLeft.Border.TopColor = Color.Black;
            this._headingLowerLeft.Border.TopStyle = BorderLineStyle.None;
            this._headingLowerLeft.Height = 0.1875F;
            this._headingLowerLeft.HyperLink = null;
            this._headingLowerLeft.Left = 0F;
            this._headingLowerLeft.Name = "_headingLowerLeft";
            resources.ApplyResources(this._headingLowerLeft, "_headingLowerLeft");
            this._headingLowerLeft.Top = 0.1875F;
            this._headingLowerLeft.Width = 3.375F;
            // 
            // Report2
            // 
            this.MasterReport = false;
            this.PageSettings.Margins.Bottom = 0.2F;
            this.PageSettings.Margins.Left = 0.2F;
            this.PageSettings.Margins.Right = 0.2F;
            this.PageSettings.Margins.Top = 0.2F;
            this.PageSettings.PaperHeight = 11.69F;
            this.PageSettings.PaperWidth = 8.27F;
            this.PrintWidth = 7F;
            this.Sections.Add(this.pageHeader);
            this.Sections.Add(this.detail);
            this.Sections.Add(this.pageFooter);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ddo-char-set: 204; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this._pageInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._footerLowerRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._footerLowerLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._footerUpperLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._companyLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._footerUpperCenter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._footerUpperRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._headingUpperLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._headingLowerLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}

namespace BraneRix.ReportingSheets
{
    using System;
    using DataDynamics.ActiveReports;
    using DataDynamics.ActiveReports.Document;
    
    /// <summary>
    /// Summary description for MarkerValueSubReport.
    /// </summary>
    partial class MarkerValueSubReport
    {
        private DataDynamics.ActiveReports.Detail detail;
        private DataDynamics.ActiveReports.Picture _SignalOverviewImage;
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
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
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MarkerValueSubReport));
      this.detail = new DataDynamics.ActiveReports.Detail();
      this._SignalOverviewImage = new DataDynamics.ActiveReports.Picture();
      ((System.ComponentModel.ISupportInitialize)(this._SignalOverviewImage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      // 
      // detail
      // 
      this.detail.ColumnSpacing = 0F;
      this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
                  this._SignalOverviewImage});
      this.detail.Height = 0.2291667F;
      this.detail.KeepTogether = true;
      this.detail.Name = "detail";
      this.detail.Format += new System.EventHandler(this.OnFormatSection);
      // 
      // _SignalOverviewImage
      // 
      this._SignalOverviewImage.Border.BottomColor = System.Drawing.Color.Black;
      this._SignalOverviewImage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._SignalOverviewImage.Border.LeftColor = System.Drawing.Color.Black;
      this._SignalOverviewImage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._SignalOverviewImage.Border.RightColor = System.Drawing.Color.Black;
      this._SignalOverviewImage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._SignalOverviewImage.Border.TopColor = System.Drawing.Color.Black;
      this._SignalOverviewImage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._SignalOverviewImage.Height = 0.125F;
      this._SignalOverviewImage.Image = null;
      this._SignalOverviewImage.ImageData = null;
      this._SignalOverviewImage.Left = 0F;
      this._SignalOverviewImage.LineColor = System.Drawing.Color.Gainsboro;
      this._SignalOverviewImage.LineWeight = 0F;
      this._SignalOverviewImage.Name = "_SignalOverviewImage";
      this._SignalOverviewImage.Top = 0.0625F;
      this._SignalOverviewImage.Width = 6.5F;
      // 
      // _report
      // 
      this.MasterReport = false;
      this.PageSettings.Margins.Bottom = 0.2F;
      this.PageSettings.Margins.Left = 0.2F;
      this.PageSettings.Margins.Right = 0.2F;
      this.PageSettings.Margins.Top = 0.2F;
      this.PageSettings.MirrorMargins = true;
      this.PageSettings.PaperHeight = 11.69F;
      this.PageSettings.PaperWidth = 8.27F;
      this.PrintWidth = 6.510417F;
      this.Sections.Add(this.detail);
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font" +
                  "-size: 10pt; color: Black; ", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: ital" +
                  "ic; ", "Heading2", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
      ((System.ComponentModel.ISupportInitialize)(this._SignalOverviewImage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}

/*
 * Supplies a report part made of one detail section holding a single rich text box, whose text is
 * set when that section is formatted. InitializeComponent creates the controls and hooks
 * OnDetailFormat to the section's Format event. The part reads its data only through the Context
 * property, which must be assigned before the report runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using DataDynamics.ActiveReports.Document;

namespace BraneRix.ReportingSheets
{
    public class ActiveAssociationsSubReport : DataDynamics.ActiveReports.ActiveReport, IReportPart
    {

        //ControlType:Code 
        private DataDynamics.ActiveReports.Detail detail;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private DataDynamics.ActiveReports.RichTextBox _notesField;
        
        public ActiveAssociationsSubReport()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }


        #region IReportPart Members

        /// <summary>
        /// Returns false for every instance, so this part never requests to stay on the same page
        /// as the part that follows it.
        /// </summary>
        public bool KeepWithNext
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Runs each time the detail section is formatted. When a workspace is present, it replaces
        /// the box text with the literal Rules; otherwise the text applied from resources in
        /// InitializeComponent stays.
        /// </summary>
        private void OnDetailFormat(object sender, EventArgs e)
        {
            if (Context.Workspace != null)
            {
                string summary = string.Empty;

                System.Text.StringBuilder summaryOut = new System.Text.StringBuilder();

                summaryOut.Append("Rules");

                _notesField.Text = summaryOut.ToString();
            }
        }

        #region IReportPart Members

        public IReportContext Context
        {
            get;
            set;
        }
        #endregion
        #region ActiveReports Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The base report disposes its own
            // sections and controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region dataDynamicsDesignerSupport
        #region ActiveReports Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BraneRix.ReportingSheets.ActiveAssociationsSubReport));
            this.detail = new DataDynamics.ActiveReports.Detail();
            this._notesField = new DataDynamics.ActiveReports.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._notesField});
            this.detail.Height = 0.2291667F;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.OnDetailFormat);
            // 
            // _notesField
            // 
            this._notesField.Border.BottomColor = System.Drawing.Color.Black;
            this._notesField.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesField.Border.LeftColor = System.Drawing.Color.Black;
            this._notesField.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesField.Border.RightColor = System.Drawing.Color.Black;
            this._notesField.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesField.Border.TopColor = System.Drawing.Color.Black;
            this._notesField.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesField.Height = 0.125F;
            this._notesField.Left = 0.125F;
            this._notesField.Name = "_notesField";
            resources.ApplyResources(this._notesField, "_notesField");
            this._notesField.Top = 0.0625F;
            this._notesField.Width = 6.3125F;
            // 
            // ActiveAssociationsSubReport
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11.69F;
            this.PageSettings.PaperWidth = 8.27F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; f" +
                        "ont-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style" +
                        ": italic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
        #endregion
        #endregion
    }
}

/*
 * Renders the detector comments of the active scoring group as one block of text in a report part,
 * optionally headed by the group's name. Display settings come from the report context's property
 * bag under the keys in AnalysisProtocolSubReportEditor.Schema, which the editor writes on Apply.
 * OnDetailFormat reads those settings into fields, builds the text, and passes each comment key
 * through CanUseComment, which consults the fields filled earlier in the same call. Context must
 * be assigned before formatting starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.ReportingSheets
{
	
	public class AnalysisProtocolSubReport : DataDynamics.ActiveReports.ActiveReport, IReportPart
	{
	    private IReportContext _context;
	    /// <summary>
	    /// Filtering switch; false means every comment key is accepted. It keeps its last value
	    /// when the property bag has no boolean under its key.
	    /// </summary>
	    private bool _filterSelection;
	    private bool _displayScoring = true;
	    /// <summary>
	    /// Detector IDs permitted when filtering is on. Entries accumulate across format calls;
	    /// Contains gives the same answer whether or not an ID appears more than once.
	    /// </summary>
	    List<string> _ids = new List<string>();

		//ControlType:Code 
		private DataDynamics.ActiveReports.Detail detail;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

	    private DataDynamics.ActiveReports.RichTextBox _notesField;

        public AnalysisProtocolSubReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Must follow InitializeComponent, because the detail controls only exist once the
            // designer code has created them.
            Utils.UpdateTranslations(detail.Controls);
		}

	    #region IReportPart Members

	    public bool KeepWithNext
	    {
	        get { return false; }
	    }

	    #endregion

	    private void OnDetailFormat(object sender, EventArgs e)
	    {
	        if (Context.Workspace != null)
	        {
                string summary = string.Empty;

                // Each setting overrides its field only if it is present with the expected type.
                // An absent or mistyped value leaves the current field value, which starts as no
                // filtering and scoring name shown.
                if (Context.Properties.ValueExists(BraneRix.ReportingSheets.AnalysisProtocolSubReportEditor.Schema.DisplayOption, typeof(bool)))
	            {
                    _filterSelection = (bool)Context.Properties[BraneRix.ReportingSheets.AnalysisProtocolSubReportEditor.Schema.DisplayOption];
	            }

                if (Context.Properties.ValueExists(BraneRix.ReportingSheets.AnalysisProtocolSubReportEditor.Schema.Summary, typeof(string)))
                {
                    summary = (string)Context.Properties[BraneRix.ReportingSheets.AnalysisProtocolSubReportEditor.Schema.Summary];
                    if (!string.IsNullOrEmpty(summary))
                    {
                        // The summary stores one ID per line. For example, A\r\nB\r\n yields A and
                        // B, and the empty trailing piece is dropped.
                        _ids.AddRange(summary.Split(new string[]{"\r\n"},StringSplitOptions.RemoveEmptyEntries));
                    }
                }

                if (Context.Properties.ValueExists(BraneRix.ReportingSheets.AnalysisProtocolSubReportEditor.Schema.DisplayScoring, typeof(bool)))
                {
                    _displayScoring = (bool)Context.Properties[BraneRix.ReportingSheets.AnalysisProtocolSubReportEditor.Schema.DisplayScoring];
                }

	            System.Text.StringBuilder summaryOut = new System.Text.StringBuilder();

                // Get analysis comments
                IScoringComments analysisComments = Context.Workspace.Recording.Scorings.Active.Group.Comments[ScoringCommentCategory.Detector];
                if (_displayScoring)
                {
                    summaryOut.AppendLine(string.Format(BraneRix.CommonStrings.Strings.ScoringNameFormat, Context.Workspace.Recording.Scorings.Active.Group.Name));
                }
                // Output order follows the key order of the comments collection, and an empty
                // comment adds no line.
                foreach (string commentKey in analysisComments.Keys)
                {
                    if (CanUseComment(commentKey))
                    {
                        string comment = analysisComments[commentKey];
                        if (!string.IsNullOrEmpty(comment))
                        {
                            summaryOut.AppendLine(comment);
                        }
                    }
                }

                _notesField.Text = summaryOut.ToString();
	        }
	    }

	    /// <summary>
	    /// With filtering on, a key passes only if it is among the stored IDs. With IDs A and B, a
	    /// comment under C is left out.
	    /// </summary>
	    private bool CanUseComment(string key)
	    {
	        if (!_filterSelection)
	            return true;

	        return _ids.Contains(key);
	    }

	    #region IReportPart Members

	    public IReportContext Context
	    {
	        get
	        {
	            return _context;
	        }
	        set
	        {
	            _context = value;
	        }
	    }

	    #endregion
	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region dataDynamicsDesignerSupport
		#region ActiveReports Designer generated code
		private void InitializeComponent()
		{
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BraneRix.ReportingSheets.AnalysisProtocolSubReport));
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
            // AnalysisProtocolSubReport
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
    }
}

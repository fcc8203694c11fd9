/*
 * Renders a recording's subject notes and, optionally, its interpretation notes as a one-section
 * ActiveReports sub-report. The host assigns Context before the report runs. Formatting the detail
 * section reads the notes from Context.Workspace and the ShowInterpNotes flag from
 * Context.Properties. Notes that begin with an RTF header have their workspace fields replaced and
 * are loaded as RTF; other notes are loaded as plain text.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;

namespace BraneRix.ReportingSheets
{
    public class SubjectNotesSubReport : ActiveReport, IReportPart
    {
        private IReportContext _context;

		private Detail detail;
		private Container components = null;
		private RichTextBox _notesField;
		private RichTextBox _interpText;

        public SubjectNotesSubReport()
        {
            InitializeComponent();

			// Translations are applied to the detail section's controls once, right after
			// InitializeComponent creates them.
			Utils.UpdateTranslations(detail.Controls);

        }
        #region IReportPart Members

        public bool KeepWithNext
        {
            get { return false; }
        }

        private void OnDetailFormat(object sender, EventArgs e)
        {
			if (Context.Workspace != null)
			{
				// Interpretation notes are shown unless the properties hold ShowInterpNotes set to
				// false.
				bool showInterpNotes = true;
				if (Context.Properties.ValueExists("ShowInterpNotes"))
				{
					showInterpNotes = (bool)Context.Properties["ShowInterpNotes"];
				}
				// the subject notes may not contain any rtf tags, so check to see if they exist.
				if (Context.Workspace.Recording.Info.SubjectInfo.Notes.StartsWith(@"{\rtf1"))
				{
					string notes = Context.Workspace.Recording.Info.SubjectInfo.Notes;
					notes = BraneRix.UI.Core.Utility.ReplaceFieldsWithValues(notes, Context.Workspace);
					_notesField.RTF = notes;
				}
				else
				{
					_notesField.Text = Context.Workspace.Recording.Info.SubjectInfo.Notes;
				}
				if (showInterpNotes)
				{
					// InitializeComponent hides this box, so it appears only on this path.
					_interpText.Visible = true;
					// the interpretation notes may not contain any rtf tags, so check to see if they exist.
					if (Context.Workspace.Recording.Info.InterpretationNotes.StartsWith(@"{\rtf1"))
					{
						string interps = Context.Workspace.Recording.Info.InterpretationNotes;
						interps = BraneRix.UI.Core.Utility.ReplaceFieldsWithValues(interps, Context.Workspace);
						_interpText.RTF = interps;
					}
					else
					{
						_interpText.Text = Context.Workspace.Recording.Info.InterpretationNotes;
					}
				}
			}
        }

        public IReportContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region ActiveReport Generated Code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubjectNotesSubReport));
			this._notesField = new DataDynamics.ActiveReports.RichTextBox();
			this._interpText = new DataDynamics.ActiveReports.RichTextBox();
			this.detail = new DataDynamics.ActiveReports.Detail();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// _notesField
			// 
			this._notesField.AutoReplaceFields = true;
			this._notesField.Border.BottomColor = System.Drawing.Color.Black;
			this._notesField.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._notesField.Border.LeftColor = System.Drawing.Color.Black;
			this._notesField.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._notesField.Border.RightColor = System.Drawing.Color.Black;
			this._notesField.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._notesField.Border.TopColor = System.Drawing.Color.Black;
			this._notesField.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._notesField.Font = new System.Drawing.Font("Arial", 10F);
			this._notesField.Height = 0.0625F;
			this._notesField.Left = 0.125F;
			this._notesField.Name = "_notesField";
			resources.ApplyResources(this._notesField, "_notesField");
			this._notesField.Top = 0.0625F;
			this._notesField.Width = 6.3125F;
			// 
			// _interpText
			// 
			this._interpText.AutoReplaceFields = true;
			this._interpText.Border.BottomColor = System.Drawing.Color.Black;
			this._interpText.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._interpText.Border.LeftColor = System.Drawing.Color.Black;
			this._interpText.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._interpText.Border.RightColor = System.Drawing.Color.Black;
			this._interpText.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._interpText.Border.TopColor = System.Drawing.Color.Black;
			this._interpText.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._interpText.Font = new System.Drawing.Font("Arial", 10F);
			this._interpText.Height = 0.0625F;
			this._interpText.Left = 0.125F;
			this._interpText.Name = "_interpText";
			resources.ApplyResources(this._interpText, "_interpText");
			this._interpText.Top = 0.25F;
			this._interpText.Visible = false;
			this._interpText.Width = 6.3125F;
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._notesField,
            this._interpText});
			this.detail.Height = 0.375F;
			this.detail.Name = "detail";
			this.detail.Format += new System.EventHandler(this.OnDetailFormat);
			// 
			// SubjectNotesSubReport
			// 
			this.MasterReport = false;
			this.PageSettings.PaperHeight = 11.69F;
			this.PageSettings.PaperWidth = 8.27F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; " +
			"font-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}

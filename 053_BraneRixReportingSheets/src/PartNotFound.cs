/*
 * Stands in for a report section whose id could not be resolved, printing a single label that
 * names the missing id. It binds no data and reads no properties. Context is only stored, and
 * KeepWithNext is always false, so the placeholder never forces itself onto the same page as the
 * following part.
 */
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
	/// <summary>
	/// Report part shown in place of a report section that could not be found.
	/// </summary>


	public class PartNotFound : ActiveReport, IReportPart {

		private DataDynamics.ActiveReports.Detail Content;
		private System.ComponentModel.Container components;
		private DataDynamics.ActiveReports.Label _notFoundLabel;

		#region Class Implementation

		public PartNotFound(string id) {
			InitializeComponent();
			// The null provider formats in the current culture, inserting the id into the
			// translated Strings.ReportSectionNotFound text.
			_notFoundLabel.Text = string.Format(null, Strings.ReportSectionNotFound, id);
		}

		#endregion

		#region IReportPart Members

		public bool KeepWithNext {
			get {
				return false;
			}
		}

		IReportContext _context;
		public IReportContext Context {
			get {
				return _context;
			}
			set {
				_context = value;
			}
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region ActiveReport Designer generated code

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartNotFound));
			this.Content = new DataDynamics.ActiveReports.Detail();
			this._notFoundLabel = new DataDynamics.ActiveReports.Label();
			((System.ComponentModel.ISupportInitialize)(this._notFoundLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// Content
			// 
			this.Content.ColumnSpacing = 0F;
			this.Content.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
				this._notFoundLabel});
			this.Content.Height = 0.3541667F;
			this.Content.Name = "Content";
			// 
			// _notFoundLabel
			// 
			this._notFoundLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._notFoundLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._notFoundLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._notFoundLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._notFoundLabel.Border.RightColor = System.Drawing.Color.Black;
			this._notFoundLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._notFoundLabel.Border.TopColor = System.Drawing.Color.Black;
			this._notFoundLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._notFoundLabel.Height = 0.1875F;
			this._notFoundLabel.HyperLink = null;
			this._notFoundLabel.Left = 0.125F;
			this._notFoundLabel.Name = "_notFoundLabel";
			resources.ApplyResources(this._notFoundLabel, "_notFoundLabel");
			this._notFoundLabel.Top = 0.0625F;
			this._notFoundLabel.Width = 6.25F;
			// 
			// PartNotFound
			// 
			this.MasterReport = false;
			this.PageSettings.PaperHeight = 11F;
			this.PageSettings.PaperWidth = 8.5F;
			this.Sections.Add(this.Content);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this._notFoundLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

		#endregion
	}
}

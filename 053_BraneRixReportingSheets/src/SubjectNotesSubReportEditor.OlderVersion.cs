/*
 * Edits a single setting of a subject-notes sub-report, whether event notes are shown, through one
 * checkbox backed by a PropertyBag. The constructor seeds the bag with true. Load copies the
 * stored value into the checkbox, Apply writes the checkbox back, and each toggle raises
 * DataSourceChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.ReportEngine;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
    public class SubjectNotesSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
		#region -------------------------------------------------- Constructors
		/// <summary>
		/// The localized text replaces the designer's fixed caption. The default is stored under
		/// the same key that Load and Apply use.
		/// </summary>
		public SubjectNotesSubReportEditor()
		{
			InitializeComponent();
			this._cbShowEventNotes.Text = Strings.Report_ShowInterpNotes;
			this._propBag = new PropertyBag();
			this._propBag["_showEventNotes"] = true;
		}
		#endregion

		#region -------------------------------------------------- Object Members
		public event EventHandler DataSourceChanged;

		public bool CanClose
		{
			get { return true; }
		}

		bool ITaskControl.Closing()
		{
			return true;
		}

		void ITaskControl.Apply()
		{
			this._propBag["_showEventNotes"] = this._cbShowEventNotes.Checked;
		}

		public bool HasInfo { get { return false; } }

		public int HelpID { get { return 0; } }

		/// <summary>
		/// Values that are not a PropertyBag, null included, are ignored. A bag assigned before
		/// Load replaces the seeded default.
		/// </summary>
		public object DataSource
		{
			get { return _propBag; }
			set
			{
				if (value is PropertyBag)
				{
					_propBag = value as PropertyBag;
				}
			}
		}

		public IWorkspace Workspace
		{
			set
			{
				_workspace = value;
			}
			get { return _workspace; }
		}

		public void RaiseDataSourceChangedEvent()
		{
			if (DataSourceChanged != null)
			{
				DataSourceChanged(this, System.EventArgs.Empty);
			}
		}
		#endregion

		#region -------------------------------------------------- Member Methods
		/// <summary>
		/// The key is checked without a type, so the stored value is cast straight to bool. A bag
		/// that lacks the key shows the box checked.
		/// </summary>
		private void _notesSubreport_Load(object sender, EventArgs e)
		{
			if (this._propBag.ValueExists("_showEventNotes"))
			{
				this._cbShowEventNotes.Checked = (bool)_propBag["_showEventNotes"];
			}
			else
			{
				this._cbShowEventNotes.Checked = true;
			}
		}

		private void _cbShowInterpNotes_CheckedChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		#endregion

		#region -------------------------------------------------- IDisposable
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// The fixed caption set here is overwritten by the constructor once this returns.
		/// </summary>
		private void InitializeComponent()
		{
			this._cbShowEventNotes = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _cbShowEventNotes
			// 
			this._cbShowEventNotes.AutoSize = true;
			this._cbShowEventNotes.Location = new System.Drawing.Point(20, 22);
			this._cbShowEventNotes.Name = "_cbShowEventNotes";
			this._cbShowEventNotes.Size = new System.Drawing.Size(143, 17);
			this._cbShowEventNotes.TabIndex = 0;
			this._cbShowEventNotes.Text = "Show Interpretative Notes";
			this._cbShowEventNotes.UseVisualStyleBackColor = true;
			this._cbShowEventNotes.CheckedChanged += new System.EventHandler(this._cbShowInterpNotes_CheckedChanged);
			// 
			// SubjectNotesSubReportEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._cbShowEventNotes);
			this.Name = "SubjectNotesSubReportEditor";
			this.Size = new System.Drawing.Size(533, 64);
			this.Load += new System.EventHandler(this._notesSubreport_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region -------------------------------------------------- Member Fields
		PropertyBag _propBag;

		IWorkspace _workspace;

		private System.ComponentModel.IContainer components = null;
		#endregion

		private System.Windows.Forms.CheckBox _cbShowEventNotes;
	}
}

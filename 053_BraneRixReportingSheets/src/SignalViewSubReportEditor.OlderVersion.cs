/*
 * Edits the settings of a signal-view sub-report in a task pane and keeps them in a PropertyBag
 * that a host can read or replace through DataSource. On Load, if Workspace has been set, the
 * control fills the group and type lists from the workspace and then copies stored values from the
 * bag into the controls. ITaskControl.Apply copies the control values back into the bag under the
 * same keys. Each edit raises DataSourceChanged. The Validating handlers keep focus in a numeric
 * box until its text parses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ReportEngine;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.ReportingSheets
{
	public class SignalViewSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
	{
		#region -------------------------------------------------- Constructors
		/// <summary>
		/// The bag is created here so it exists even if DataSource is never assigned. Checking
		/// _radioByGroup fires RadioSignalType_OnModified, which enables _groups and disables
		/// _signalsType. Checking _radioSelectAll fires OnModified, which disables both time boxes.
		/// No DataSourceChanged handler can be attached yet, so those raises reach no one.
		/// </summary>
		public SignalViewSubReportEditor()
		{
			_propBag = new PropertyBag();
			InitializeComponent();


			this._radioByGroup.Text = Strings.Report_GroupBySignalClassification;
			this._rbSignalType.Text = Strings.Report_GroupBySignalType;
			this._timeGroupbox.Text = Strings.Report_TimeStartEndGroup;
			this._radioSelectAll.Checked = true;
			this._radioByGroup.Checked = true;
			this._cbShowTitle.Checked = false;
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

		/// <summary>
		/// Writes the control state into the bag under keys that LoadPropertyBag reads back. The
		/// group ID is written only when a group is selected. The height and the times are written
		/// only when their text parses, so an entry that does not parse leaves the value already
		/// stored for that key. The type is stored as the combo's Text rather than as a list item.
		/// </summary>
		void ITaskControl.Apply()
		{
			this._propBag["_showBySignalGroup"] = _radioByGroup.Checked;
			if (_groups.SelectedItem != null)
			{
				this._propBag["_signalGroupID"] = ((ISignalGroup)_groups.SelectedItem).ID;
			}
			this._propBag["_type"] = _signalsType.Text;
			int px;
			if (int.TryParse(_taskBarHeight.Text, out px))
			{
				this._propBag["_taskBarHeight"] = px;
			}
			this._propBag["_barColor"] = ColorTranslator.ToHtml(this._barColorBrowser.SelectedColor);
			this._propBag["_selectAll"] = _radioSelectAll.Checked;
			this._propBag["_useTimeSpan"] = _cbShowTitle.Checked;
			// One variable serves both times, and each key is written only if its own parse
			// succeeds. Parsing with the invariant culture matches the invariant formatting in
			// LoadPropertyBag, so "1.5" round-trips under any locale.
			double time = 0;
			if (Utilities.TryParseInvariant(this._timeStart.Text, ref time))
			{
				this._propBag["_timeStart"] = time;
			}

			if (Utilities.TryParseInvariant(this._timeEnd.Text, ref time))
			{
				this._propBag["_timeEnd"] = time;
			}
		}

		public bool HasInfo { get { return false; } }

		public int HelpID { get { return 0; } }

		/// <summary>
		/// Returns the live bag, so writes made by Apply show up in whatever object holds it. A
		/// value that is not a PropertyBag, null included, is ignored and the current bag is kept.
		/// Assigning a bag after Load does not refresh the controls, because only Load calls
		/// LoadPropertyBag.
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
		/// Does nothing unless Workspace was set before the control loads. The lists are filled
		/// before LoadPropertyBag runs, because selecting the stored group needs the group items to
		/// be present. Setting _useChartView.Checked can itself refill the type list through
		/// radioChartView_CheckedChanged.
		/// </summary>
		private void _signalSource_Load(object sender, EventArgs e)
		{
			if (this._workspace != null)
			{
				this.SuspendLayout();
				_useChartView.Enabled = this._workspace.IsLoaded;
				_useChartView.Checked = this._workspace.IsLoaded;
				FillGroups();
				FillSignalTypes();
				this.ResumeLayout();

				LoadPropertyBag();
			}
		}

		/// <summary>
		/// Each key is applied only when it is present with the expected type; a missing key leaves
		/// the constructor or designer default. Setting the controls fires their change handlers,
		/// so DataSourceChanged is raised while loading.
		/// </summary>
		private void LoadPropertyBag()
		{
			if (this._propBag.ValueExists("_showBySignalGroup", typeof(bool)))
			{
				bool _showBySignalGroup = (bool)this._propBag["_showBySignalGroup"];
				if (_showBySignalGroup)
				{
					this._radioByGroup.Checked = true;
				}
				else
				{
					this._rbSignalType.Checked = true;
				}
			}

			if (this._propBag.ValueExists("_signalGroupID", typeof(string)))
			{
				string _signalGroupID = (string)this._propBag["_signalGroupID"];

				// If the workspace no longer finds the stored group ID, the first group is
				// selected, or nothing is selected when the list is empty.
				ISignalGroup grp = this._workspace.Application.SignalTypes.FindGroup(_signalGroupID);
				if (grp != null)
				{
					this._groups.SelectedItem = grp;
				}
				else
				{
					if (this._groups.Items.Count > 0) this._groups.SelectedIndex = 0;
				}
			}

			if (this._propBag.ValueExists("_type", typeof(string)))
			{
				string _type = (string)this._propBag["_type"];
				if (!string.IsNullOrEmpty(_type))
				{
					this._signalsType.Text = _type;
				}
			}


			if (this._propBag.ValueExists("_barColor", typeof(string)))
			{
				string _barColor = (string)this._propBag["_barColor"];
				if (!string.IsNullOrEmpty(_barColor))
				{
					Color clr = ColorTranslator.FromHtml(_barColor);
					this._barColorBrowser.SelectedColor = clr;
				}
			}

			if (this._propBag.ValueExists("_taskBarHeight", typeof(int)))
			{
				int _taskBarHeight = (int)this._propBag["_taskBarHeight"];
				// This is the same exclusive range as in taskBarHeight_Validating: a stored 11
				// through 1999 is shown, while 10 or 2000 leaves the box unchanged.
				if (_taskBarHeight > 10 && _taskBarHeight < 2000)
				{
					this._taskBarHeight.Text = _taskBarHeight.ToString();
				}
			}

			if (this._propBag.ValueExists("_selectAll", typeof(bool)))
			{
				this._radioSelectAll.Checked = (bool)this._propBag["_selectAll"];
			}

			if (this._propBag.ValueExists("_useTimeSpan", typeof(bool)))
			{
				this._cbShowTitle.Checked = (bool)this._propBag["_useTimeSpan"];
			}

			if (this._propBag.ValueExists("_timeStart", typeof(double)))
			{
				double val = (double)this._propBag["_timeStart"];
				this._timeStart.Text = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

			if (this._propBag.ValueExists("_timeEnd", typeof(double)))
			{
				double val = (double)this._propBag["_timeEnd"];
				this._timeEnd.Text = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Lists the type of each signal in the recording, one entry per signal, only when the
		/// workspace is loaded, the recording has signals and _useChartView is checked. Otherwise
		/// it lists the application-wide types. It needs a non-null _workspace, which both callers
		/// check.
		/// </summary>
		private void FillSignalTypes()
		{
			this._signalsType.Items.Clear();
			if (_workspace.IsLoaded && this._workspace.Recording.Signals.Count > 0 && _useChartView.Checked)
			{
				foreach (ISignal signal in this._workspace.Recording.Signals)
				{
					_signalsType.Items.Add(signal.Type);
				}
			}
			else
			{
				this._signalsType.Items.AddRange(this._workspace.Application.SignalTypes.Types);
			}
		}

		/// <summary>
		/// The items are the group objects themselves, so Apply can cast SelectedItem back to
		/// ISignalGroup to read its ID.
		/// </summary>
		private void FillGroups()
		{
			this._groups.Items.Clear();
			foreach (ISignalGroup grp in this._workspace.Application.SignalTypes.Groups)
			{
				this._groups.Items.Add(grp);
			}
		}


		private void radioChartView_CheckedChanged(object sender, EventArgs e)
		{
			if (this._workspace != null)
			{
				this.FillSignalTypes();
			}
		}

		/// <summary>
		/// Wired to _radioSelectAll: the start and end boxes are enabled only while it is
		/// unchecked.
		/// </summary>
		private void OnModified(object sender, EventArgs e)
		{
			this._timeEnd.Enabled = !_radioSelectAll.Checked;
			this._timeStart.Enabled = !_radioSelectAll.Checked;
			RaiseDataSourceChangedEvent();
		}

		/// <summary>
		/// Wired only to _radioByGroup. Both radio buttons sit in one panel, so checking
		/// _rbSignalType unchecks _radioByGroup and the event still lands here. Exactly one of the
		/// two lists is enabled at a time.
		/// </summary>
		private void RadioSignalType_OnModified(object sender, EventArgs e)
		{
			if (this._radioByGroup.Checked)
			{
				this._groups.Enabled = true;
				this._signalsType.Enabled = false;
			}
			else
			{
				this._groups.Enabled = false;
				this._signalsType.Enabled = true;
			}
			RaiseDataSourceChangedEvent();
		}

		/// <summary>
		/// Accepts only whole numbers strictly between 10 and 2000. Otherwise it shows an error and
		/// sets e.Cancel, which keeps focus in the box. Clear removes every error on this provider,
		/// including errors set for the time boxes.
		/// </summary>
		private void taskBarHeight_Validating(object sender, CancelEventArgs e)
		{
			int val;

			if (int.TryParse(this._taskBarHeight.Text, out val))
			{
				if (val > 10 && val < 2000)
				{
					this._errorProvider.Clear();
				}
				else
				{
					this._errorProvider.SetError(this._taskBarHeight, string.Format(Strings.Input_ValueOutOfRangeFmt_2, 10, 2000));
					e.Cancel = true;
				}
			}
			else
			{
				this._errorProvider.SetError(this._taskBarHeight, Strings.Input_NumberFormatErrorMsg);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Checks the start time with the same invariant parse that Apply uses. A failure marks the
		/// box and keeps focus in it.
		/// </summary>
		private void startTime_Validating(object sender, CancelEventArgs e)
		{
			double val = 0;
			if (Utilities.TryParseInvariant(this._timeStart.Text, ref val))
			{
				this._errorProvider.Clear();
			}
			else
			{
				this._errorProvider.SetError(this._timeStart, Strings.Input_NumberFormatErrorMsg);
				e.Cancel = true;
			}
		}

		private void endTime_Validating(object sender, CancelEventArgs e)
		{
			double val = 0;
			if (Utilities.TryParseInvariant(this._timeEnd.Text, ref val))
			{
				this._errorProvider.Clear();
			}
			else
			{
				this._errorProvider.SetError(this._timeEnd, Strings.Input_NumberFormatErrorMsg);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// This handler and the ones below only forward an edit as DataSourceChanged; the bag
		/// itself changes only in Apply.
		/// </summary>
		private void _groups_SelectedIndexChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		private void _signalsType_SelectedIndexChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		private void timeEnd_TextChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		private void timeStart_TextChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		private void _taskBarHeight_TextChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		private void colorBrowser_ColorChanged(object sender, EventArgs e)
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

		#region -------------------------------------------------- InitializeComponent
		/// <summary>
		/// Designer layout: most sizes, positions and captions come from the resource file through
		/// ApplyResources. The change and Validating events are wired here to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalViewSubReportEditor));
			this._groups = new System.Windows.Forms.ComboBox();
			this._signalGroupBox = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._radioByGroup = new System.Windows.Forms.RadioButton();
			this._rbSignalType = new System.Windows.Forms.RadioButton();
			this._signalsType = new System.Windows.Forms.ComboBox();
			this._useChartView = new System.Windows.Forms.CheckBox();
			this._barGroupBox = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanelC = new System.Windows.Forms.TableLayoutPanel();
			this._barColorBrowser = new BraneRix.UI.Forms.Controls.ColorButton();
			this._lblBarColor = new System.Windows.Forms.Label();
			this._lblHeight = new System.Windows.Forms.Label();
			this._taskBarHeight = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this._lblBarHeight = new System.Windows.Forms.Label();
			this._timeEnd = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this._lblTimeStart = new System.Windows.Forms.Label();
			this._timeStart = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this._lblTimeEnd = new System.Windows.Forms.Label();
			this._radioSelectAll = new System.Windows.Forms.CheckBox();
			this._timeGroupbox = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._cbShowTitle = new System.Windows.Forms.CheckBox();
			this._signalGroupBox.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this._barGroupBox.SuspendLayout();
			this.tableLayoutPanelC.SuspendLayout();
			this._timeGroupbox.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _groups
			// 
			this._groups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._groups.FormattingEnabled = true;
			resources.ApplyResources(this._groups, "_groups");
			this._groups.Name = "_groups";
			this._groups.SelectedIndexChanged += new System.EventHandler(this._groups_SelectedIndexChanged);
			// 
			// _signalGroupBox
			// 
			this._signalGroupBox.Controls.Add(this._cbShowTitle);
			this._signalGroupBox.Controls.Add(this.flowLayoutPanel1);
			resources.ApplyResources(this._signalGroupBox, "_signalGroupBox");
			this._signalGroupBox.Name = "_signalGroupBox";
			this._signalGroupBox.TabStop = false;
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this._radioByGroup);
			this.flowLayoutPanel1.Controls.Add(this._groups);
			this.flowLayoutPanel1.Controls.Add(this._rbSignalType);
			this.flowLayoutPanel1.Controls.Add(this._signalsType);
			this.flowLayoutPanel1.Controls.Add(this._useChartView);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// _radioByGroup
			// 
			resources.ApplyResources(this._radioByGroup, "_radioByGroup");
			this._radioByGroup.Name = "_radioByGroup";
			this._radioByGroup.TabStop = true;
			this._radioByGroup.UseVisualStyleBackColor = true;
			this._radioByGroup.CheckedChanged += new System.EventHandler(this.RadioSignalType_OnModified);
			// 
			// _rbSignalType
			// 
			resources.ApplyResources(this._rbSignalType, "_rbSignalType");
			this._rbSignalType.Name = "_rbSignalType";
			this._rbSignalType.TabStop = true;
			this._rbSignalType.UseVisualStyleBackColor = true;
			// 
			// _signalsType
			// 
			this._signalsType.FormattingEnabled = true;
			resources.ApplyResources(this._signalsType, "_signalsType");
			this._signalsType.Name = "_signalsType";
			this._signalsType.SelectedIndexChanged += new System.EventHandler(this._signalsType_SelectedIndexChanged);
			// 
			// _useChartView
			// 
			resources.ApplyResources(this._useChartView, "_useChartView");
			this._useChartView.Cursor = System.Windows.Forms.Cursors.Default;
			this._useChartView.Name = "_useChartView";
			this._useChartView.UseVisualStyleBackColor = true;
			this._useChartView.CheckedChanged += new System.EventHandler(this.radioChartView_CheckedChanged);
			// 
			// _barGroupBox
			// 
			this._barGroupBox.Controls.Add(this.tableLayoutPanelC);
			resources.ApplyResources(this._barGroupBox, "_barGroupBox");
			this._barGroupBox.Name = "_barGroupBox";
			this._barGroupBox.TabStop = false;
			// 
			// tableLayoutPanelC
			// 
			resources.ApplyResources(this.tableLayoutPanelC, "tableLayoutPanelC");
			this.tableLayoutPanelC.Controls.Add(this._barColorBrowser, 1, 1);
			this.tableLayoutPanelC.Controls.Add(this._lblBarColor, 0, 1);
			this.tableLayoutPanelC.Controls.Add(this._lblHeight, 2, 0);
			this.tableLayoutPanelC.Controls.Add(this._taskBarHeight, 1, 0);
			this.tableLayoutPanelC.Controls.Add(this._lblBarHeight, 0, 0);
			this.tableLayoutPanelC.Name = "tableLayoutPanelC";
			// 
			// _barColorBrowser
			// 
			this._barColorBrowser.DefaultColor = System.Drawing.Color.Black;
			this._barColorBrowser.Image = ((System.Drawing.Image)(resources.GetObject("_barColorBrowser.Image")));
			resources.ApplyResources(this._barColorBrowser, "_barColorBrowser");
			this._barColorBrowser.Name = "_barColorBrowser";
			this._barColorBrowser.Palette = BraneRix.UI.Core.ColorPalette.Solid;
			this._barColorBrowser.SelectedColor = System.Drawing.Color.Black;
			this._barColorBrowser.ColorChanged += new System.EventHandler(this.colorBrowser_ColorChanged);
			// 
			// _lblBarColor
			// 
			resources.ApplyResources(this._lblBarColor, "_lblBarColor");
			this._lblBarColor.Name = "_lblBarColor";
			// 
			// _lblHeight
			// 
			resources.ApplyResources(this._lblHeight, "_lblHeight");
			this._lblHeight.Name = "_lblHeight";
			// 
			// _taskBarHeight
			// 
			resources.ApplyResources(this._taskBarHeight, "_taskBarHeight");
			this._taskBarHeight.Name = "_taskBarHeight";
			this._taskBarHeight.TextChanged += new System.EventHandler(this._taskBarHeight_TextChanged);
			this._taskBarHeight.Validating += new System.ComponentModel.CancelEventHandler(this.taskBarHeight_Validating);
			// 
			// _lblBarHeight
			// 
			resources.ApplyResources(this._lblBarHeight, "_lblBarHeight");
			this._lblBarHeight.Name = "_lblBarHeight";
			// 
			// _timeEnd
			// 
			resources.ApplyResources(this._timeEnd, "_timeEnd");
			this._timeEnd.Name = "_timeEnd";
			this._timeEnd.TextChanged += new System.EventHandler(this.timeEnd_TextChanged);
			this._timeEnd.Validating += new System.ComponentModel.CancelEventHandler(this.endTime_Validating);
			// 
			// _lblTimeStart
			// 
			resources.ApplyResources(this._lblTimeStart, "_lblTimeStart");
			this._lblTimeStart.Name = "_lblTimeStart";
			// 
			// _timeStart
			// 
			resources.ApplyResources(this._timeStart, "_timeStart");
			this._timeStart.Name = "_timeStart";
			this._timeStart.TextChanged += new System.EventHandler(this.timeStart_TextChanged);
			this._timeStart.Validating += new System.ComponentModel.CancelEventHandler(this.startTime_Validating);
			// 
			// _lblTimeEnd
			// 
			resources.ApplyResources(this._lblTimeEnd, "_lblTimeEnd");
			this._lblTimeEnd.Name = "_lblTimeEnd";
			// 
			// _radioSelectAll
			// 
			resources.ApplyResources(this._radioSelectAll, "_radioSelectAll");
			this._radioSelectAll.Cursor = System.Windows.Forms.Cursors.Default;
			this._radioSelectAll.Name = "_radioSelectAll";
			this._radioSelectAll.UseVisualStyleBackColor = true;
			this._radioSelectAll.CheckedChanged += new System.EventHandler(this.OnModified);
			// 
			// _timeGroupbox
			// 
			this._timeGroupbox.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this._timeGroupbox, "_timeGroupbox");
			this._timeGroupbox.Name = "_timeGroupbox";
			this._timeGroupbox.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this._lblTimeStart, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._timeStart, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this._lblTimeEnd, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._radioSelectAll, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._timeEnd, 1, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// _cbShowTitle
			// 
			resources.ApplyResources(this._cbShowTitle, "_cbShowTitle");
			this._cbShowTitle.Name = "_cbShowTitle";
			this._cbShowTitle.UseVisualStyleBackColor = true;
			// 
			// SignalViewSubReportEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._timeGroupbox);
			this.Controls.Add(this._barGroupBox);
			this.Controls.Add(this._signalGroupBox);
			this.Name = "SignalViewSubReportEditor";
			this.Load += new System.EventHandler(this._signalSource_Load);
			this._signalGroupBox.ResumeLayout(false);
			this._signalGroupBox.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this._barGroupBox.ResumeLayout(false);
			this._barGroupBox.PerformLayout();
			this.tableLayoutPanelC.ResumeLayout(false);
			this.tableLayoutPanelC.PerformLayout();
			this._timeGroupbox.ResumeLayout(false);
			this._timeGroupbox.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region -------------------------------------------------- Member Fields
		/// <summary>
		/// Holds the stored settings; it is replaced through DataSource and written by Apply.
		/// </summary>
		PropertyBag _propBag;

		/// <summary>
		/// Source of the groups, types and recording signals. It is null until Workspace is set,
		/// and while it is null Load skips both filling and loading.
		/// </summary>
		IWorkspace _workspace;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ErrorProvider _errorProvider;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		private System.Windows.Forms.Label _lblBarColor;
		private System.Windows.Forms.Label _lblBarHeight;
		private System.Windows.Forms.Label _lblHeight;
		private System.Windows.Forms.Label _lblTimeEnd;
		private System.Windows.Forms.Label _lblTimeStart;
		private BraneRix.UI.Forms.Controls.NumericTextBox _taskBarHeight;
		private System.Windows.Forms.ComboBox _groups;
		private System.Windows.Forms.CheckBox _useChartView;

		private System.Windows.Forms.ComboBox _signalsType;
		private System.Windows.Forms.GroupBox _barGroupBox;
		private System.Windows.Forms.GroupBox _signalGroupBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelC;
		private System.Windows.Forms.GroupBox _timeGroupbox;
		private BraneRix.UI.Forms.Controls.ColorButton _barColorBrowser;
		private BraneRix.UI.Forms.Controls.NumericTextBox _timeEnd;
		private BraneRix.UI.Forms.Controls.NumericTextBox _timeStart;
		private System.Windows.Forms.RadioButton _radioByGroup;
		private System.Windows.Forms.RadioButton _rbSignalType;
		private System.Windows.Forms.CheckBox _radioSelectAll;
		private System.Windows.Forms.CheckBox _cbShowTitle;
		#endregion
	}
}

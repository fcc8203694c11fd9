/*
 * Edits a marker plot report part's settings in a PropertyBag: a filter mode stored as 0, 1 or 2
 * from three radio buttons, and an event group name chosen from a drop-down list. The host sets
 * DataSource and Workspace before the control loads, and Load then fills the list from the
 * workspace's event groups and restores the saved values. Each user change raises
 * DataSourceChanged, and Apply copies the control state back into the bag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.ReportingSheets
{
	public class MarkerPlotSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
	{
		private IWorkspace _workspace;
		private PropertyBag _properties = new PropertyBag();

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ComboBox _markerGroups;
		private System.Windows.Forms.RadioButton _viewMarkersInGroupButton;
		private System.Windows.Forms.RadioButton _viewAvailableMarkersButton;
		private System.Windows.Forms.RadioButton _viewValidMarkersButton;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

		public MarkerPlotSubReportEditor()
		{
			InitializeComponent();
		}
		#region ITaskControl Members

		public bool CanClose
		{
			get { return true; }
		}

		public bool HasInfo
		{
			get { return false; }
		}

		public int HelpID
		{
			get { return 0; }
		}

		public bool ShowNumber
		{
			get { return true; }
		}

		public bool CanCollapse
		{
			get { return true; }
		}

		public event EventHandler DataSourceChanged;

		bool ITaskControl.Closing()
		{
			return true;
		}

		void ITaskControl.Apply()
		{
			// Valid markers (0) is the fallback: Available checked gives 1, In group checked gives
			// 2, and no checked button gives 0.
			int markerFilterType = 0;

			if (_viewAvailableMarkersButton.Checked)
			{
				markerFilterType = 1;
			}
			else if( _viewMarkersInGroupButton.Checked)
			{
				markerFilterType = 2;
			}

			_properties[MarkerPlotSubReportEditor.Schema.MarkerFilterType] = markerFilterType;
			// MarkerGroup is written only when a group is selected; otherwise the bag keeps its
			// earlier value.
			if (_markerGroups.SelectedItem != null && _markerGroups.SelectedItem is IEventGroup)
			{
				_properties[MarkerPlotSubReportEditor.Schema.MarkerGroup] = ((IEventGroup)_markerGroups.SelectedItem).Name;
			}
		}

		public object DataSource
		{
			get { return _properties; }
			set
			{
				// Values that are not a PropertyBag, null included, are ignored and the current
				// bag is kept.
				if (value is PropertyBag)
				{
					_properties = value as PropertyBag;
				}
			}
		}

		public IWorkspace Workspace
		{
			get { return _workspace; }
			set { _workspace = value; }
		}

		#endregion

		public void RaiseDataSourceChangedEvent()
		{
			if (DataSourceChanged != null)
			{
				DataSourceChanged(this, EventArgs.Empty);
			}
		}

		private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
		{
			if (_workspace != null)
			{
				SuspendLayout();
				// The list must be filled before FillInSavedValues, because that method selects
				// one of its items.
				PopulateMarkerGroups();				
				ResumeLayout();
				FillInSavedValues();
			}
		}


		private void PopulateMarkerGroups()
		{
			_markerGroups.Items.Clear();
			if (_workspace != null)
			{
				// The group objects themselves go into the list, so Apply can cast SelectedItem
				// back to IEventGroup and read its Name.
				foreach (IEventGroup evtGroup in (IEnumerable<IEventGroup>)_workspace.Application.Events.Groups)
				{
					_markerGroups.Items.Add(evtGroup);
				}
			}
		}

		private void FillInSavedValues()
		{
			// Editor Settings
			string activeGroupName = string.Empty;
			if (_properties.ValueExists(MarkerPlotSubReportEditor.Schema.MarkerGroup, typeof(string)))
			{
				activeGroupName = (string)_properties[MarkerPlotSubReportEditor.Schema.MarkerGroup];
			}

			// When the saved name finds no group, the first entry is selected if the list has any;
			// any change to the selection raises DataSourceChanged through SelectedIndexChanged.
			IEventGroup target = _workspace.Application.Events.Groups[activeGroupName];
			if (target != null)
			{
				_markerGroups.SelectedItem = target;
			}
			else
			{
				if (_markerGroups.Items.Count > 0)
				{
					_markerGroups.SelectedIndex = 0;
				}
			}

			int markerFilterType = 0;
			if (_properties.ValueExists(MarkerPlotSubReportEditor.Schema.MarkerFilterType, typeof(int)))
			{
				markerFilterType = (int)_properties[MarkerPlotSubReportEditor.Schema.MarkerFilterType];
			}

			// A stored number outside 0 to 2 leaves all three buttons unchecked, which Apply then
			// reads back as 0.
			_viewValidMarkersButton.Checked = markerFilterType == 0;
			_viewAvailableMarkersButton.Checked = markerFilterType == 1;
			_viewMarkersInGroupButton.Checked = markerFilterType == 2;
		}

		private void _viewMarkersInGroupButton_CheckedChanged(object sender, EventArgs e)
		{
			// The group list is enabled only while the in-group mode is checked.
			_markerGroups.Enabled = _viewMarkersInGroupButton.Checked;
			RaiseDataSourceChangedEvent();
		}

		private void _viewValidMarkersButton_CheckedChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		private void _viewAvailableMarkersButton_CheckedChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		private void _markerGroups_SelectedIndexChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerPlotSubReportEditor));
			this._viewValidMarkersButton = new System.Windows.Forms.RadioButton();
			this._viewAvailableMarkersButton = new System.Windows.Forms.RadioButton();
			this._viewMarkersInGroupButton = new System.Windows.Forms.RadioButton();
			this._markerGroups = new System.Windows.Forms.ComboBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _viewValidMarkersButton
			// 
			resources.ApplyResources(this._viewValidMarkersButton, "_viewValidMarkersButton");
			this.flowLayoutPanel1.SetFlowBreak(this._viewValidMarkersButton, true);
			this._viewValidMarkersButton.Name = "_viewValidMarkersButton";
			this._viewValidMarkersButton.TabStop = true;
			this._viewValidMarkersButton.UseVisualStyleBackColor = true;
			this._viewValidMarkersButton.CheckedChanged += new System.EventHandler(this._viewValidMarkersButton_CheckedChanged);
			// 
			// _viewAvailableMarkersButton
			// 
			resources.ApplyResources(this._viewAvailableMarkersButton, "_viewAvailableMarkersButton");
			this.flowLayoutPanel1.SetFlowBreak(this._viewAvailableMarkersButton, true);
			this._viewAvailableMarkersButton.Name = "_viewAvailableMarkersButton";
			this._viewAvailableMarkersButton.TabStop = true;
			this._viewAvailableMarkersButton.UseVisualStyleBackColor = true;
			this._viewAvailableMarkersButton.CheckedChanged += new System.EventHandler(this._viewAvailableMarkersButton_CheckedChanged);
			// 
			// _viewMarkersInGroupButton
			// 
			resources.ApplyResources(this._viewMarkersInGroupButton, "_viewMarkersInGroupButton");
			this._viewMarkersInGroupButton.Name = "_viewMarkersInGroupButton";
			this._viewMarkersInGroupButton.TabStop = true;
			this._viewMarkersInGroupButton.UseVisualStyleBackColor = true;
			this._viewMarkersInGroupButton.CheckedChanged += new System.EventHandler(this._viewMarkersInGroupButton_CheckedChanged);
			// 
			// _markerGroups
			// 
			this._markerGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this._markerGroups, "_markerGroups");
			this._markerGroups.FormattingEnabled = true;
			this._markerGroups.Name = "_markerGroups";
			this._markerGroups.SelectedIndexChanged += new System.EventHandler(this._markerGroups_SelectedIndexChanged);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this._viewValidMarkersButton);
			this.flowLayoutPanel1.Controls.Add(this._viewAvailableMarkersButton);
			this.flowLayoutPanel1.Controls.Add(this._viewMarkersInGroupButton);
			this.flowLayoutPanel1.Controls.Add(this._markerGroups);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// MarkerPlotSubReportEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Name = "MarkerPlotSubReportEditor";
			this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Property bag keys: MarkerGroup holds a group name string and MarkerFilterType holds an
		/// int.
		/// </summary>
		public class Schema
		{
			public const string MarkerGroup = "MarkerGroup";
			public const string MarkerFilterType = "MarkerFilterType";
		}
	}
}

/*
 * Provides the wizard page where the user picks which recording signals to export. When the page
 * loads, it fills a checkbox list with the workspace recording's raw-source signals. Each list
 * item carries its ISignal in Tag. Each check change raises a status change, and the page counts
 * as valid only while at least one item is checked. OnApply copies the checked signals into the
 * shared ExportParameters, so it sees only items that the Load handler has already added.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SpectrumExport.Properties;
namespace BraneRix.SpectrumExport
{
	public class SignalSelectionPage : BraneRix.UI.Forms.WizardPage
	{
		private IWorkspace _workspace;
		private ExportParameters _parameters;
		
		private IContainer components;
		private ListView _listView;
		private ColumnHeader columnHeaderSignal;
		private ColumnHeader columnHeaderSourceType;
		private ColumnHeader columnHeaderUnits;
		private ColumnHeader columnHeaderChannel;
		
		public SignalSelectionPage(IWorkspace workspace, ExportParameters parameters):base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// This parameters object is shared with the other wizard pages, and OnApply writes the
			// chosen signals into it.
			_parameters = parameters;
			_workspace = workspace;
			
			_title = Resources.SignalSelectionPage_Title;			
			_description = Resources.SignalSelectionPage_Description;
		}
		
		void SignalSelectionPage_Load(object sender, EventArgs e)
		{
			foreach (ISignal signal in _workspace.Recording.Signals)
			{
				// Only raw signals are listed, so signals of any other source type never appear
				// here.
				if (signal.Info.SourceType == SourceType.Raw)
				{
					ListViewItem item = new ListViewItem(signal.Info.Label);
					ListViewItem.ListViewSubItem subItem = item.SubItems.Add(signal.Info.Type.ToString());
					subItem = item.SubItems.Add(signal.Info.Unit);
					subItem = item.SubItems.Add(signal.Info.ChannelNumber.ToString());
					// Keeping the signal in Tag lets OnApply recover it directly, without matching
					// labels.
					item.Tag = signal;
					_listView.Items.Add(item);
				}
			}
		}

		void Listview_ItemCheckServer(object sender, ItemCheckedEventArgs e)
		{
			// IsValid depends on the set of checked items, so every check or uncheck reports a
			// status change.
			RaiseStatusChanged();
		}
		
		public override bool IsValid
		{
			get { return SelectionMade; }
		}
		
		/// <summary>
		/// Stops at the first checked item; an empty or fully unchecked list yields false.
		/// </summary>
		bool SelectionMade
		{
			get 
			{
				foreach (ListViewItem item in _listView.Items)
				{
					if (item.Checked)
						return true;
				}
				return false;
			}
		}
				
		public override Image Picture
		{
			get
			{
				return Resources.SignalSelectionPage_Picture;
			}
		}
		
		
		public override void OnApply()
		{
			List<ISignal> signals = new List<ISignal>();
			foreach (ListViewItem item in _listView.Items)
			{
				if (item.Checked && item.Tag is ISignal)
				{
					signals.Add(item.Tag as ISignal);
				}
				
			}
			// Replaces any earlier selection; with nothing checked, this stores an empty array.
			_parameters.Signals = signals.ToArray();
		}
		        
        protected override void Dispose(bool disposing)
        {
        	if (disposing && components != null)
        		components.Dispose();
            
        	base.Dispose(disposing);
        }
        
		void InitializeComponent()
		{
			this._listView = new System.Windows.Forms.ListView();
			this.columnHeaderSignal = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderSourceType = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderUnits = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderChannel = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// _listView
			// 
			this._listView.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right);
			this._listView.CheckBoxes = true;
			this._listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			               											this.columnHeaderSignal,
			               											this.columnHeaderSourceType,
			               											this.columnHeaderUnits,
			               											this.columnHeaderChannel});
			this._listView.Location = new System.Drawing.Point(12, 13);
			this._listView.Name = "listView1";
			this._listView.Size = new System.Drawing.Size(402, 271);
			this._listView.TabIndex = 9;
			this._listView.UseCompatibleStateImageBehavior = false;
			this._listView.View = System.Windows.Forms.View.Details;
			this._listView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.Listview_ItemCheckServer);
			// 
			// columnHeaderSignal
			// 
			this.columnHeaderSignal.Text = "Signal";
			this.columnHeaderSignal.Width = 112;
			// 
			// columnHeaderSourceType
			// 
			this.columnHeaderSourceType.Text = "Source Type";
			this.columnHeaderSourceType.Width = 121;
			// 
			// columnHeaderUnits
			// 
			this.columnHeaderUnits.Text = "Units";
			this.columnHeaderUnits.Width = 43;
			// 
			// columnHeaderChannel
			// 
			this.columnHeaderChannel.Text = "Channel";
			this.columnHeaderChannel.Width = 67;
			// 
			// SignalSelectionPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._listView);
			this.Name = "SignalSelectionPage";
			this.Size = new System.Drawing.Size(428, 298);
			this.Load += new System.EventHandler(this.SignalSelectionPage_Load);
			this.ResumeLayout(false);
		}
	}
}

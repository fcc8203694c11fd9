/*
 * Edits the graph height of a night-time indicator report part, kept as an int in a PropertyBag
 * under GraphHeight. The text box starts at 20, and on Load, when a workspace is set, a saved
 * height between 11 and 1999 replaces it. Validating refuses text that is not an integer in that
 * range, TextChanged raises DataSourceChanged, and Apply writes the parsed number back to the bag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using Strings = BraneRix.CommonStrings.Strings;

namespace BraneRix.ReportingSheets
{
	public class NightTimeIndicatorSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
	{
		private IWorkspace _workspace;
		private PropertyBag _properties;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox2;
		private BraneRix.UI.Forms.Controls.NumericTextBox _graphHeightTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ErrorProvider _errorProvider;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

		public NightTimeIndicatorSubReportEditor()
		{
			InitializeComponent();

			// This default height is shown until a valid saved value replaces it in
			// FillInSavedValues.
			_graphHeightTextBox.Text = "20";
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
			int size;
			// Text that does not parse leaves the stored height unchanged; the range is checked
			// only in Validating, not here.
			if (int.TryParse(_graphHeightTextBox.Text, out size))
			{
				_properties[NightTimeIndicatorSubReportEditor.Schema.GraphHeight] = size;
			}
		}

		public object DataSource
		{
			get { return _properties; }
			set
			{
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
				FillInSavedValues();
			}
		}

		private void FillInSavedValues()
		{
			// Editor Settings
			if (_properties.ValueExists(Schema.GraphHeight, typeof(int)))
			{
				int viewHeight = (int)_properties[Schema.GraphHeight];
				// Both bounds are exclusive: 11 and 1999 are shown, while 10 or 2000 are skipped
				// and the text keeps its current value.
				if (viewHeight > 10 && viewHeight < 2000)
				{
					_graphHeightTextBox.Text = viewHeight.ToString();
				}
			}
		}

		private void _graphHeightTextBox_Validating(object sender, CancelEventArgs e)
		{
			int newViewHeight;
            if (int.TryParse(_graphHeightTextBox.Text, out newViewHeight))
			{
                if (newViewHeight > 10 && newViewHeight < 2000)
				{
					_errorProvider.Clear();
				}
				else
				{
                    // Cancelling the event keeps focus on the text box until the user enters a
                    // value in range; for example, 5 or 2500 shows the range message with the
                    // bounds 10 and 2000.
                    _errorProvider.SetError(_graphHeightTextBox, string.Format(Strings.ValueRangeError, 10, 2000));
					e.Cancel = true;
				}
			}
			else
			{
				_errorProvider.SetError(_graphHeightTextBox, Strings.InvalidValue);
				e.Cancel = true;
			}
		}

		private void _graphHeightTextBox_TextChanged(object sender, EventArgs e)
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NightTimeIndicatorSubReportEditor));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this._graphHeightTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.groupBox2.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.flowLayoutPanel1);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.label1);
			this.flowLayoutPanel1.Controls.Add(this._graphHeightTextBox);
			this.flowLayoutPanel1.Controls.Add(this.label2);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _graphHeightTextBox
			// 
			resources.ApplyResources(this._graphHeightTextBox, "_graphHeightTextBox");
			this._graphHeightTextBox.Name = "_graphHeightTextBox";
			this._graphHeightTextBox.TextChanged += new System.EventHandler(this._graphHeightTextBox_TextChanged);
			this._graphHeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._graphHeightTextBox_Validating);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// NightTimeIndicatorSubReportEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Name = "NightTimeIndicatorSubReportEditor";
			this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
			this.groupBox2.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		internal static class Schema
		{
			internal const string GraphHeight = "GraphHeight";
			internal const string GraphHeightValue = "20";
		}
	}
}

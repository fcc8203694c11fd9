using System;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Utilities = BraneRix.ComponentModel.Utilities;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.PSGReportParts
{
	public class CPAPReportPartEditor : UserControl, ITaskControl, ITaskPaneActions
	{
		internal static class Schema
		{
			internal const string Resolution = "CPAP.Resolution";
			internal const string MinimumSegmentDuration = "CPAP.MinimumSegmentDuration";
		}

		private PropertyBag _properties;

		private IWorkspace _workspace;

		private System.ComponentModel.IContainer components;

		private TableLayoutPanel tableLayoutPanel1;

		private Label _minimumCPAPResolutionLabel;

		private Label _minimumCPAPSegmentLabel;

		private Label _cmH2OLabel;

		private Label _minutesLabel;

		private NumericTextBox _minimumResolutionTextBox;

		private NumericTextBox _minimumSegmentDurationTextBox;

		public bool CanClose => true;

		public bool HasInfo => false;

		public int HelpID => 0;

		public bool ShowNumber => true;

		public bool CanCollapse => true;

		public event EventHandler DataSourceChanged;

		bool ITaskControl.Closing()
		{
			return true;
		}

		void ITaskControl.Apply()
		{
			if (!string.IsNullOrEmpty(_minimumResolutionTextBox.Text))
			{
				_properties["CPAP.Resolution"] = Utilities.DoubleStringToValue(_minimumResolutionTextBox.Text);
			}
			if (!string.IsNullOrEmpty(_minimumSegmentDurationTextBox.Text))
			{
				_properties["CPAP.MinimumSegmentDuration"] = Utilities.DoubleStringToValue(_minimumSegmentDurationTextBox.Text);
			}
		}

		public CPAPReportPartEditor()
		{
			InitializeComponent();
			_minutesLabel.Text = Strings.Report_minutes;
			_cmH2OLabel.Text = Strings.Unit_cmH2O;
			_minimumCPAPResolutionLabel.Text = Strings.Report_MinimumCPAPResolution;
			_minimumCPAPSegmentLabel.Text = Strings.Report_MinimumCPAPSegmentDuration;
			_properties = new PropertyBag();
			_properties["CPAP.Resolution"] = 1.0;
			_properties["CPAP.MinimumSegmentDuration"] = 5.0;
		}

		public object DataSource
		{
			set
			{
				if (value is PropertyBag)
				{
					_properties = (value as PropertyBag);
				}
			}
			get
			{
				return _properties;
			}
		}

		public IWorkspace Workspace
		{
			set
			{
				_workspace = value;
			}
			get
			{
				return _workspace;
			}
		}

		public void RaiseDataSourceChangedEvent()
		{
			if (DataSourceChanged != null)
			{
				DataSourceChanged(this, EventArgs.Empty);
			}
		}

		private void PlaceHolderEditor_Load(object sender, EventArgs e)
		{
			if (_properties.ValueExists("CPAP.Resolution", typeof(double)))
			{
				_minimumResolutionTextBox.Text = Utilities.DoubleValueToString((double)_properties["CPAP.Resolution"]);
			}
			else
			{
				_minimumResolutionTextBox.Text = 1.0.ToString();
			}
			if (_properties.ValueExists("CPAP.MinimumSegmentDuration", typeof(double)))
			{
				_minimumSegmentDurationTextBox.Text = Utilities.DoubleValueToString((double)_properties["CPAP.MinimumSegmentDuration"]);
			}
			else
			{
				_minimumSegmentDurationTextBox.Text = 5.0.ToString();
			}
		}

		private void _minimumResolutionTextBox_TextChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._minimumCPAPResolutionLabel = new System.Windows.Forms.Label();
			this._minimumCPAPSegmentLabel = new System.Windows.Forms.Label();
			this._cmH2OLabel = new System.Windows.Forms.Label();
			this._minutesLabel = new System.Windows.Forms.Label();
			this._minimumResolutionTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this._minimumSegmentDurationTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60f));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this._minimumCPAPResolutionLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._minimumCPAPSegmentLabel, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._cmH2OLabel, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this._minutesLabel, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this._minimumResolutionTextBox, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._minimumSegmentDurationTextBox, 1, 1);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(16, 12);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(514, 55);
			this.tableLayoutPanel1.TabIndex = 0;
			this._minimumCPAPResolutionLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._minimumCPAPResolutionLabel.AutoSize = true;
			this._minimumCPAPResolutionLabel.Location = new System.Drawing.Point(38, 6);
			this._minimumCPAPResolutionLabel.Name = "_minimumCPAPResolutionLabel";
			this._minimumCPAPResolutionLabel.Size = new System.Drawing.Size(135, 13);
			this._minimumCPAPResolutionLabel.TabIndex = 0;
			this._minimumCPAPResolutionLabel.Text = "Minimum CPAP Resolution:";
			this._minimumCPAPSegmentLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._minimumCPAPSegmentLabel.AutoSize = true;
			this._minimumCPAPSegmentLabel.Location = new System.Drawing.Point(3, 32);
			this._minimumCPAPSegmentLabel.Name = "_minimumCPAPSegmentLabel";
			this._minimumCPAPSegmentLabel.Size = new System.Drawing.Size(170, 13);
			this._minimumCPAPSegmentLabel.TabIndex = 3;
			this._minimumCPAPSegmentLabel.Text = "Minimum CPAP Segment Duration:";
			this._cmH2OLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._cmH2OLabel.AutoSize = true;
			this._cmH2OLabel.Location = new System.Drawing.Point(236, 6);
			this._cmH2OLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this._cmH2OLabel.Name = "_cmH2OLabel";
			this._cmH2OLabel.Size = new System.Drawing.Size(43, 13);
			this._cmH2OLabel.TabIndex = 2;
			this._cmH2OLabel.Text = "cmH2O";
			this._minutesLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._minutesLabel.AutoSize = true;
			this._minutesLabel.Location = new System.Drawing.Point(236, 32);
			this._minutesLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this._minutesLabel.Name = "_minutesLabel";
			this._minutesLabel.Size = new System.Drawing.Size(43, 13);
			this._minutesLabel.TabIndex = 5;
			this._minutesLabel.Text = "minutes";
			this._minimumResolutionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._minimumResolutionTextBox.Location = new System.Drawing.Point(179, 3);
			this._minimumResolutionTextBox.Name = "_minimumResolutionTextBox";
			this._minimumResolutionTextBox.Size = new System.Drawing.Size(54, 20);
			this._minimumResolutionTextBox.TabIndex = 1;
			this._minimumResolutionTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._minimumResolutionTextBox.TextChanged += new System.EventHandler(_minimumResolutionTextBox_TextChanged);
			this._minimumSegmentDurationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._minimumSegmentDurationTextBox.Location = new System.Drawing.Point(179, 29);
			this._minimumSegmentDurationTextBox.Name = "_minimumSegmentDurationTextBox";
			this._minimumSegmentDurationTextBox.Size = new System.Drawing.Size(54, 20);
			this._minimumSegmentDurationTextBox.TabIndex = 4;
			this._minimumSegmentDurationTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._minimumSegmentDurationTextBox.TextChanged += new System.EventHandler(_minimumResolutionTextBox_TextChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.tableLayoutPanel1);
			base.Name = "CPAPReportPartEditor";
			base.Size = new System.Drawing.Size(533, 79);
			base.Load += new System.EventHandler(PlaceHolderEditor_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}

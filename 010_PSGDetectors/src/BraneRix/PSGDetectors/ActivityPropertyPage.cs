/*
 * Lets the user edit an ActivitySettings object through three numeric text boxes. Setting
 * DataSource copies the values into the boxes, and reading it writes the box text back into the
 * same object. Any text change raises DataSourceChanged. The close and collapse queries of the
 * task pane always allow the action.
 */
namespace BraneRix.PSGDetectors
{
 using BraneRix.ComponentModel;
 using BraneRix.CommonStrings;
 using BraneRix.UI.Forms.Controls;
 using System;
 using System.ComponentModel;
 using System.Drawing;
 using System.Windows.Forms;


	public class ActivityPropertyPage : UserControl, ITaskControl, ITaskPaneActions
	{
		private IWorkspace workspace;

		private ActivitySettings settings;

		private System.ComponentModel.IContainer components;

		private GroupBox groupBox2;

		private Label label1;

		private NumericTextBox numericTextBox1;

		private Label label4;

		private GroupBox groupBox1;

		private Label label3;

		private NumericTextBox numericTextBox3;

		private Label label2;

		private Label label5;

		private NumericTextBox numericTextBox2;

		private Label label6;

		private TableLayoutPanel tableLayoutPanel2;

		private FlowLayoutPanel flowLayoutPanel3;

		private FlowLayoutPanel flowLayoutPanel2;

		public event EventHandler DataSourceChanged;

		public ActivityPropertyPage()
		{
			this.InitializeComponent();
		}

		public bool Closing()
		{
			return true;
		}

		/// <summary>
		/// The boxes map to settings this way: box 1 to Threshold, box 3 to MinimumDuration and box
		/// 2 to JoinInterval. Text that fails to parse is skipped and that setting keeps its
		/// previous value, with no error. The one local variable is reused for all three parses.
		/// </summary>
		public void Apply()
		{
			if (this.settings == null)
			{
				return;
			}
			double threshold;
			if (Utilities.TryParseInvariant(this.numericTextBox1.Text, out threshold))
			{
				this.settings.Threshold = threshold;
			}
			if (Utilities.TryParseInvariant(this.numericTextBox3.Text, out threshold))
			{
				this.settings.MinimumDuration = threshold;
			}
			if (Utilities.TryParseInvariant(this.numericTextBox2.Text, out threshold))
			{
				this.settings.JoinInterval = threshold;
			}
		}

		public object DataSource
		{
			get
			{
				// Edits are applied before the object is returned, so a caller always sees the
				// text as currently typed.
				this.Apply();
				return this.settings;
			}
			set
			{
				// The `as` cast turns any object that is not an ActivitySettings into null. Apply
				// and UpdateControls then do nothing until a valid object is assigned.
				this.settings = (value as ActivitySettings);
				this.UpdateControls();
			}
		}

		public IWorkspace Workspace
		{
			get
			{
				return this.workspace;
			}
			set
			{
				this.workspace = value;
			}
		}

		public void RaiseDataSourceChangedEvent()
		{
			if (this.DataSourceChanged != null)
			{
				this.DataSourceChanged(this, EventArgs.Empty);
			}
		}

		public bool CanClose
		{
			get
			{
				return true;
			}
		}

		public bool HasInfo
		{
			get
			{
				return true;
			}
		}

		public int HelpID
		{
			get
			{
				return 0;
			}
		}

		public bool ShowNumber
		{
			get
			{
				return true;
			}
		}

		public bool CanCollapse
		{
			get
			{
				return true;
			}
		}

		private void UpdateControls()
		{
			if (this.settings == null)
			{
				return;
			}
			// Writing Text fires TextChanged on each box, so loading a DataSource raises
			// DataSourceChanged up to three times.
			this.numericTextBox1.Text = this.settings.Threshold.ToString();
			this.numericTextBox3.Text = this.settings.MinimumDuration.ToString();
			this.numericTextBox2.Text = this.settings.JoinInterval.ToString();
		}

		private void OnValueChanged(object sender, System.EventArgs e)
		{
			this.RaiseDataSourceChangedEvent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ActivityPropertyPage));
			this.groupBox2 = new GroupBox();
			this.flowLayoutPanel2 = new FlowLayoutPanel();
			this.label4 = new Label();
			this.numericTextBox1 = new NumericTextBox();
			this.label1 = new Label();
			this.groupBox1 = new GroupBox();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.label2 = new Label();
			this.numericTextBox2 = new NumericTextBox();
			this.label3 = new Label();
			this.label6 = new Label();
			this.numericTextBox3 = new NumericTextBox();
			this.label5 = new Label();
			this.flowLayoutPanel3 = new FlowLayoutPanel();
			this.groupBox2.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel3.SuspendLayout();
			this.SuspendLayout();
			componentResourceManager.ApplyResources(this.groupBox2, StringResolver.DecryptString(-1696396743));
			this.groupBox2.Controls.Add(this.flowLayoutPanel2);
			this.groupBox2.Name = StringResolver.DecryptString(-1696396743);
			this.groupBox2.TabStop = false;
			this.groupBox1.AutoSize = true;
			componentResourceManager.ApplyResources(this.flowLayoutPanel2, StringResolver.DecryptString(-1696396727));
			this.flowLayoutPanel2.Controls.Add(this.label4);
			this.flowLayoutPanel2.Controls.Add(this.numericTextBox1);
			this.flowLayoutPanel2.Controls.Add(this.label1);
			this.flowLayoutPanel2.Name = StringResolver.DecryptString(-1696396727);
			componentResourceManager.ApplyResources(this.label4, StringResolver.DecryptString(-1696396720));
			this.label4.Name = StringResolver.DecryptString(-1696396720);
			componentResourceManager.ApplyResources(this.numericTextBox1, StringResolver.DecryptString(-1696396699));
			this.numericTextBox1.Name = StringResolver.DecryptString(-1696396699);
			this.numericTextBox1.TextChanged += new EventHandler(this.OnValueChanged);
			componentResourceManager.ApplyResources(this.label1, StringResolver.DecryptString(-1696396659));
			this.label1.Name = StringResolver.DecryptString(-1696396659);
			componentResourceManager.ApplyResources(this.groupBox1, StringResolver.DecryptString(-1696396642));
			this.groupBox1.Controls.Add(this.tableLayoutPanel2);
			this.groupBox1.Name = StringResolver.DecryptString(-1696396642);
			this.groupBox1.TabStop = false;
			this.groupBox1.AutoSize = true;
			componentResourceManager.ApplyResources(this.tableLayoutPanel2, StringResolver.DecryptString(-1696396626));
			this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.numericTextBox2, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.label3, 2, 1);
			this.tableLayoutPanel2.Controls.Add(this.label6, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.numericTextBox3, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.label5, 2, 0);
			this.tableLayoutPanel2.Name = StringResolver.DecryptString(-1696396626);
			componentResourceManager.ApplyResources(this.label2, StringResolver.DecryptString(-1696396618));
			this.label2.Name = StringResolver.DecryptString(-1696396618);
			componentResourceManager.ApplyResources(this.numericTextBox2, StringResolver.DecryptString(-1696396597));
			this.numericTextBox2.Name = StringResolver.DecryptString(-1696396597);
			this.numericTextBox2.TextChanged += new EventHandler(this.OnValueChanged);
			componentResourceManager.ApplyResources(this.label3, StringResolver.DecryptString(-1696396562));
			this.label3.Name = StringResolver.DecryptString(-1696396562);
			componentResourceManager.ApplyResources(this.label6, StringResolver.DecryptString(-1696396573));
			this.label6.Name = StringResolver.DecryptString(-1696396573);
			componentResourceManager.ApplyResources(this.numericTextBox3, StringResolver.DecryptString(-1696396556));
			this.numericTextBox3.Name = StringResolver.DecryptString(-1696396556);
			this.numericTextBox3.TextChanged += new EventHandler(this.OnValueChanged);
			componentResourceManager.ApplyResources(this.label5, StringResolver.DecryptString(-1696396522));
			this.label5.Name = StringResolver.DecryptString(-1696396522);
			componentResourceManager.ApplyResources(this.flowLayoutPanel3, StringResolver.DecryptString(-1696396501));
			this.flowLayoutPanel3.Controls.Add(this.groupBox2);
			this.flowLayoutPanel3.Controls.Add(this.groupBox1);
			this.flowLayoutPanel3.Name = StringResolver.DecryptString(-1696396501);
			componentResourceManager.ApplyResources(this, StringResolver.DecryptString(-1696396494));
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.flowLayoutPanel3);
			this.Name = StringResolver.DecryptString(-1696396474);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.flowLayoutPanel3.ResumeLayout(false);
			this.flowLayoutPanel3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

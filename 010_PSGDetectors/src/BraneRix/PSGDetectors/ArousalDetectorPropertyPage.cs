/*
 * Edits a DurationDetectorSettings object through four numeric boxes: three durations shown in
 * seconds and one ratio. Setting DataSource copies the settings onto the boxes. Reading DataSource
 * first runs Apply, which parses each box with Utilities.TryParseInvariant and writes back only
 * the values that parse, turning durations into TimeSpan. Each box's Validating handler checks a
 * fixed inclusive range and reports failures through the one shared error provider, while every
 * TextChanged raises DataSourceChanged. Until a DurationDetectorSettings is assigned, m_settings
 * is null, and Apply and PutSettingsOnScreen do nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.PSGDetectors
{
	public class ArousalDetectorPropertyPage : System.Windows.Forms.UserControl, BraneRix.ComponentModel.ITaskControl, BraneRix.ComponentModel.ITaskPaneActions
	{
		/// <summary>
		/// Null until DataSource receives a DurationDetectorSettings, and null again if it receives
		/// any other type.
		/// </summary>
		private DurationDetectorSettings m_settings =null;
		private BraneRix.ComponentModel.IWorkspace m_workspace = null;

		private System.ComponentModel.IContainer components;
		private Label label_longDuration;
		private Label label_thirdDuration;
		private NumericTextBox m_longDuration_txt;
		private NumericTextBox m_thirdDuration_txt;
		private ErrorProvider m_validation_provider;
		private NumericTextBox m_secondDuration_txt;
		private Label label_secondDuration;
		private FlowLayoutPanel flowLayoutPanel;
		private TableLayoutPanel tableLayoutPanel;
		private Label label_ratio;
		private NumericTextBox m_ratio_txt;

		#region Constructor

		public ArousalDetectorPropertyPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region ITaskControl - DataSourceChanged
		public event EventHandler DataSourceChanged;


		#endregion

		#region ITaskControl - Closing
		/// <summary>
		/// Called when the task control is about to be closed.
		/// </summary>
		public bool Closing()
		{
			return true;
		}
		#endregion
		#region ITaskControl - Apply
		/// <summary>
		/// Called when the values in the UI of the task control need to be applied to the data source.
		/// </summary>
		public void Apply()
		{
			// One variable serves all four parses; a failed parse skips its setter, so a stale
			// value never reaches the settings.
			double value;

			if (m_settings != null)
			{
				// Text that does not parse is skipped silently and the setting keeps its earlier
				// value; range limits are checked only by the Validating handlers. Example: "12.5"
				// becomes TimeSpan.FromSeconds(12.5).
				if (Utilities.TryParseInvariant(m_secondDuration_txt.Text, out value))
				{
					m_settings.SetSecondDuration(TimeSpan.FromSeconds(value));
				}
				if (Utilities.TryParseInvariant(m_thirdDuration_txt.Text, out value))
				{
					m_settings.SetThirdDuration(TimeSpan.FromSeconds(value));
				}
				if (Utilities.TryParseInvariant(m_longDuration_txt.Text, out value))
				{
					m_settings.SetLongDuration(TimeSpan.FromSeconds(value));
				}
				// Unlike the durations, the ratio is stored as a plain number.
				if (Utilities.TryParseInvariant(m_ratio_txt.Text, out value))
				{
					m_settings.SetRatio(value);
				}
			}

		}
		#endregion

		#region ITaskControl - DataSource
		/// <summary>
		/// The data source (must be hydrated) that should be told about any new changes.
		/// </summary>
		public object DataSource
		{
			get
			{
				// Applying first means a caller that reads DataSource gets what is on screen, not
				// what was last loaded.
				Apply();
				return m_settings;
			}
			set
			{
				// The as cast turns null or any other type into null, and the boxes then keep
				// their previous text.
				m_settings = value as DurationDetectorSettings;

				PutSettingsOnScreen();
			}
		}
		#endregion

		#region ITaskControl - Workspace
		/// <summary>
		/// The workspace for the task.
		/// </summary>
		public BraneRix.ComponentModel.IWorkspace Workspace
		{
			get
			{
				return m_workspace;
			}
			set
			{
				m_workspace = value;
			}
		}
		#endregion

		#region ITaskControl - 
		/// <summary>
		/// Let the control know that the DataSource has been changed.
		/// </summary>
		public void RaiseDataSourceChangedEvent()
		{
			if (DataSourceChanged != null)
			{
				DataSourceChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region PutScreenOnForm

		private void PutSettingsOnScreen()
		{
			if (m_settings != null)
			{
				// Durations are shown as total seconds, the unit Apply reads back: 90 seconds
				// shows as 90 and returns as TimeSpan.FromSeconds(90).
				m_secondDuration_txt.Text = m_settings.GetSecondDuration().TotalSeconds.ToString();
				m_thirdDuration_txt.Text = m_settings.GetThirdDuration().TotalSeconds.ToString();
				m_longDuration_txt.Text = m_settings.GetLongDuration().TotalSeconds.ToString();
				m_ratio_txt.Text = m_settings.GetRatio().ToString();
			}
		}

		#endregion

		#region ITaskControl - HasInfo
		/// <summary>
		/// See ITaskControl.HasInfo
		/// </summary>
		public bool HasInfo
		{
			get { return true; }
		}
		#endregion

		#region Value changed
		/// <summary>
		/// Raises DataSourceChanged when a value is edited.
		/// </summary>
		private void ShowInfo(object sender, EventArgs e)
		{
			// Raise event
			if (DataSourceChanged != null)
			{
				// Wired to TextChanged on all four boxes, so it fires on every keystroke, before
				// the text is validated or applied.
				DataSourceChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region ITaskControl - HelpID
		public int HelpID
		{
			get { return 0; }
		}
		#endregion

		#region ITaskPaneActions - ShowNumber
		/// <summary>
		/// See ITaskPaneActions.ShowNumber
		/// </summary>
		public bool ShowNumber
		{
			get { return true; }
		}
		#endregion

		#region ITaskPaneActions - CanClose
		/// <summary>
		/// See ITaskPaneActions.CanClose
		/// </summary>
		public bool CanClose
		{
			get { return true; }
		}
		#endregion

		#region ITaskPaneActions - CanCollapse
		/// <summary>
		/// See ITaskPaneActions.CanCollapse
		/// </summary>
		public bool CanCollapse
		{
			get { return true; }
		}
		#endregion

		#region Validation

		/// <summary>
		/// Accepts 0 to 30 inclusive. Setting e.Cancel keeps focus in the box until the text is
		/// fixed. Example: 45 fails with a range message built from 0 and 30, and "abc" fails as
		/// not a number.
		/// </summary>
		private void m_thirdDuration_txt_Validating(object sender, CancelEventArgs e)
		{
			// Validate fields
			double minval = 0;
			double maxval = 30;
			double value;

			if (Utilities.TryParseInvariant(m_thirdDuration_txt.Text, out value))
			{
				if (value >= minval && value <= maxval)
				{
					// Value OK
					m_validation_provider.Clear();
				}
				else
				{
					// Value not in validation interval
					m_validation_provider.SetError(m_thirdDuration_txt,
						string.Format(Strings.ValueRangeError, minval, maxval));
					e.Cancel = true;
				}
			}
			else
			{
				// Not a valid number
				m_validation_provider.SetError(m_thirdDuration_txt, Strings.InvalidNumber);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Same check as the third duration, but with the wider range 0 to 120.
		/// </summary>
		private void m_longDuration_txt_Validating(object sender, CancelEventArgs e)
		{
			// Validate fields
			double minval = 0;
			double maxval = 120;
			double value;

			if (Utilities.TryParseInvariant(m_longDuration_txt.Text, out value))
			{
				if (value >= minval && value <= maxval)
				{
					// Value OK
					m_validation_provider.Clear();
				}
				else
				{
					// Value not in validation interval
					m_validation_provider.SetError(m_longDuration_txt,
						string.Format(Strings.ValueRangeError, minval, maxval));
					e.Cancel = true;
				}
			}
			else
			{
				// Not a valid number
				m_validation_provider.SetError(m_longDuration_txt, Strings.InvalidNumber);
				e.Cancel = true;
			}

		}

		private void m_secondDuration_txt_Validating(object sender, CancelEventArgs e)
		{
			// Validate fields
			double minval = 0;
			double maxval = 30;
			double value;

			if (Utilities.TryParseInvariant(m_secondDuration_txt.Text, out value))
			{
				if (value >= minval && value <= maxval)
				{
					// Value OK
					m_validation_provider.Clear();
				}
				else
				{
					// Value not in validation interval
					m_validation_provider.SetError(m_secondDuration_txt,
						string.Format(Strings.ValueRangeError, minval, maxval));
					e.Cancel = true;
				}
			}
			else
			{
				// Not a valid number
				m_validation_provider.SetError(m_secondDuration_txt, Strings.InvalidNumber);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The only range that allows negatives, -10 to 10 inclusive: 10 passes, and 10.1 is
		/// rejected.
		/// </summary>
		private void m_ratio_txt_Validating(object sender, CancelEventArgs e)
		{
			// Validate fields
			double minval = -10;
			double maxval = 10;
			double value;

			if (Utilities.TryParseInvariant(m_ratio_txt.Text, out value))
			{
				if (value >= minval && value <= maxval)
				{
					// Value OK
					m_validation_provider.Clear();
				}
				else
				{
					// Value not in validation interval
					m_validation_provider.SetError(m_ratio_txt,
						string.Format(Strings.ValueRangeError, minval, maxval));
					e.Cancel = true;
				}
			}
			else
			{
				// Not a valid number
				m_validation_provider.SetError(m_ratio_txt, Strings.InvalidNumber);
				e.Cancel = true;
			}
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the error provider, which is created with it, so disposing
			// components also releases the provider.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region 
		// Event h√•ndlers
		private void label46_Click(object sender, EventArgs e)
		{

		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Sets each numeric box to Double, wires its TextChanged to ShowInfo and its Validating
		/// event to its range handler, and lays the controls out on a four-column grid. Row 0 holds
		/// the third and then the second duration, and row 1 holds the long duration and then the
		/// ratio.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArousalDetectorPropertyPage));
			this.m_thirdDuration_txt = new NumericTextBox();
			this.m_longDuration_txt = new NumericTextBox();
			this.m_secondDuration_txt = new NumericTextBox();
			this.label_thirdDuration = new Label();
			this.label_secondDuration = new Label();
			this.label_longDuration = new Label();
			this.m_validation_provider = new ErrorProvider(this.components);
			this.flowLayoutPanel = new FlowLayoutPanel();
			this.tableLayoutPanel = new TableLayoutPanel();
			this.label_ratio = new Label();
			this.m_ratio_txt = new NumericTextBox();
			((System.ComponentModel.ISupportInitialize)(this.m_validation_provider)).BeginInit();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_thirdDuration_txt
			// 
			resources.ApplyResources(this.m_thirdDuration_txt, StringResolver.DecryptString(-1696396285));
			this.m_thirdDuration_txt.Name = StringResolver.DecryptString(-1696396285);
			this.m_thirdDuration_txt.Type = NumericType.Double;
			this.m_thirdDuration_txt.TextChanged += new EventHandler(this.ShowInfo);
			this.m_thirdDuration_txt.Validating += new CancelEventHandler(this.m_thirdDuration_txt_Validating);
			// 
			// m_longDuration_txt
			// 
			resources.ApplyResources(this.m_longDuration_txt, StringResolver.DecryptString(-1696396247));
			this.m_longDuration_txt.Name = StringResolver.DecryptString(-1696396247);
			this.m_longDuration_txt.Type = NumericType.Double;
			this.m_longDuration_txt.TextChanged += new EventHandler(this.ShowInfo);
			this.m_longDuration_txt.Validating += new CancelEventHandler(this.m_longDuration_txt_Validating);
			// 
			// m_secondDuration_txt
			// 
			resources.ApplyResources(this.m_secondDuration_txt, StringResolver.DecryptString(-1696396597));
			this.m_secondDuration_txt.Name = StringResolver.DecryptString(-1696396597);
			this.m_secondDuration_txt.Type = NumericType.Double;
			this.m_secondDuration_txt.TextChanged += new EventHandler(this.ShowInfo);
			this.m_secondDuration_txt.Validating += new CancelEventHandler(this.m_secondDuration_txt_Validating);
			// 
			// label_thirdDuration
			// 
			resources.ApplyResources(this.label_thirdDuration, StringResolver.DecryptString(-1696396573));
			this.label_thirdDuration.Name = StringResolver.DecryptString(-1696396573);
			// 
			// label_secondDuration
			// 
			resources.ApplyResources(this.label_secondDuration, StringResolver.DecryptString(-1696396618));
			this.label_secondDuration.Name = StringResolver.DecryptString(-1696396618);
			this.label_secondDuration.Click += new EventHandler(this.label46_Click);
			// 
			// label_longDuration
			// 
			resources.ApplyResources(this.label_longDuration, StringResolver.DecryptString(-1696396522));
			this.label_longDuration.Name = StringResolver.DecryptString(-1696396522);
			// 
			// m_validation_provider
			// 
			this.m_validation_provider.ContainerControl = this;
			// 
			// flowLayoutPanel
			// 
			resources.ApplyResources(this.flowLayoutPanel, StringResolver.DecryptString(-1696396727));
			this.flowLayoutPanel.Name = StringResolver.DecryptString(-1696396727);
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, StringResolver.DecryptString(-1696396626));
			this.tableLayoutPanel.Controls.Add(this.m_secondDuration_txt, 3, 0);
			this.tableLayoutPanel.Controls.Add(this.m_longDuration_txt, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.label_secondDuration, 2, 0);
			this.tableLayoutPanel.Controls.Add(this.m_thirdDuration_txt, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.label_thirdDuration, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.label_longDuration, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.label_ratio, 2, 1);
			this.tableLayoutPanel.Controls.Add(this.m_ratio_txt, 3, 1);
			this.tableLayoutPanel.Name = StringResolver.DecryptString(-1696396626);
			// 
			// label_ratio
			// 
			resources.ApplyResources(this.label_ratio, StringResolver.DecryptString(-1696396720));
			this.label_ratio.Name = StringResolver.DecryptString(-1696396720);
			this.label_ratio.Click += new EventHandler(this.label46_Click);
			// 
			// m_ratio_txt
			// 
			resources.ApplyResources(this.m_ratio_txt, StringResolver.DecryptString(-1696396209));
			this.m_ratio_txt.Name = StringResolver.DecryptString(-1696396209);
			this.m_ratio_txt.Type = NumericType.Double;
			this.m_ratio_txt.TextChanged += new EventHandler(this.ShowInfo);
			this.m_ratio_txt.Validating += new CancelEventHandler(this.m_ratio_txt_Validating);
			// 
			// ArousalDetectorPropertyPage
			// 
			resources.ApplyResources(this, StringResolver.DecryptString(-1696396494));
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.Controls.Add(this.flowLayoutPanel);
			this.Name = StringResolver.DecryptString(-1696396178);
			((System.ComponentModel.ISupportInitialize)(this.m_validation_provider)).EndInit();
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}

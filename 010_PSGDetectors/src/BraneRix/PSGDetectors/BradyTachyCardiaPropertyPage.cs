/*
 * Edits the six BradyTachyCardiaSettings values, a minimum duration, a minimum interval and a
 * threshold for each of tachycardia and bradycardia, in plain text boxes split across two group
 * boxes. Setting DataSource writes each value onto its box. Reading DataSource runs Apply, which
 * passes each box through ReadValue; a box whose text does not parse keeps its old value and gets
 * an error mark. Every TextChanged raises DataSourceChanged, and while m_settings is null, Apply
 * and PutSettingsOnScreen do nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
    public class BradyTachyCardiaPropertyPage : System.Windows.Forms.UserControl, BraneRix.ComponentModel.ITaskControl, BraneRix.ComponentModel.ITaskPaneActions
    {
        /// <summary>
        /// Null until DataSource receives a BradyTachyCardiaSettings.
        /// </summary>
        private BradyTachyCardiaSettings m_settings;
        private BraneRix.ComponentModel.IWorkspace m_workspace;

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox_Tachycardia;
        private Label label_TachyTime;
        private Label label_TachyDuration;
        private GroupBox groupBox_Bradycardia;
        private Label label_BradyTime;
        private Label label_BradyDuration;
        private TextBox textBox_TachyTime;
        private TextBox textBox_Totalwindow;
        private TextBox textBox_BradyTime;
        private TextBox textBox_BradyTotalwindow;
        /// <summary>
        /// Marks boxes whose text ReadValue could not parse; the mark on a box is cleared by its
        /// next successful parse.
        /// </summary>
        private ErrorProvider m_validation_provider;
        private TextBox textBox_Tachycardia;
        private Label label_Tachycardia;
        private TextBox textBox_Bradycardia;
        private Label label_Bradycardia;
        private TableLayoutPanel tableLayoutPanel_Tachycardia;
        private TableLayoutPanel tableLayoutPanel_Bradycardia;
        private FlowLayoutPanel flowLayoutPanel;

        public BradyTachyCardiaPropertyPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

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
            if (m_settings != null)
            {
                // Box names differ from setting names: textBox_Totalwindow feeds the tachycardia
                // minimum duration and textBox_TachyTime its minimum interval, and the Brady boxes
                // follow the same pattern.
                m_settings.MinimumTachyCardiaDuration = ReadValue(textBox_Totalwindow, m_settings.MinimumTachyCardiaDuration);
                m_settings.MinimumTachyCardiaInterval = ReadValue(textBox_TachyTime, m_settings.MinimumTachyCardiaInterval);
                m_settings.MinimumBradyCardiaDuration = ReadValue(textBox_BradyTotalwindow, m_settings.MinimumBradyCardiaDuration);
                m_settings.MinimumBradyCardiaInterval = ReadValue(textBox_BradyTime, m_settings.MinimumBradyCardiaInterval);
                m_settings.BradyCardiaThreshold = ReadValue(textBox_Bradycardia, m_settings.BradyCardiaThreshold);
                m_settings.TachyCardiaThreshold = ReadValue(textBox_Tachycardia, m_settings.TachyCardiaThreshold);
            }
        }

        /// <summary>
        /// On success it clears this box's error icon, since an empty message removes it, and
        /// returns the parsed number; otherwise it flags the box and returns current unchanged.
        /// Example: "abc" with a threshold of 40 returns 40 and shows the error, while "45" returns
        /// 45.
        /// </summary>
        private double ReadValue(TextBox box, double current)
        {
            double value;
            if (double.TryParse(box.Text, out value))
            {
                m_validation_provider.SetError(box, string.Empty);
                return value;
            }
            m_validation_provider.SetError(box, Strings.InvalidNumber);
            return current;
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
                // Apply runs on every read; a value that is not a number keeps its previous setting.
                Apply();
                return m_settings;
            }
            set
            {
                // For null or any other type the as cast leaves m_settings null, and the boxes
                // keep their earlier text.
                m_settings = value as BradyTachyCardiaSettings;

                // Assigning Text here raises TextChanged, so loading settings also raises
                // DataSourceChanged once for each box whose text changes.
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
                // No unit conversion happens: a stored 20 shows as 20, and Apply stores the typed
                // number as is.
                textBox_Totalwindow.Text = m_settings.MinimumTachyCardiaDuration.ToString();
                textBox_TachyTime.Text = m_settings.MinimumTachyCardiaInterval.ToString();
                textBox_BradyTotalwindow.Text = m_settings.MinimumBradyCardiaDuration.ToString();
                textBox_BradyTime.Text = m_settings.MinimumBradyCardiaInterval.ToString();
                textBox_Bradycardia.Text = m_settings.BradyCardiaThreshold.ToString();
                textBox_Tachycardia.Text = m_settings.TachyCardiaThreshold.ToString();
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
                // Runs on every keystroke in any of the six boxes; parsing and error marking wait
                // until Apply.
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

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // components owns the error provider, so disposing it releases the provider
                    // too.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// In each group's grid, rows 0 to 2 hold the minimum duration, minimum interval and
        /// threshold boxes. The flow panel adds the bradycardia group first, so it comes before the
        /// tachycardia group. No Validating handlers are wired, so errors appear only when Apply
        /// runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BradyTachyCardiaPropertyPage));
            this.groupBox_Tachycardia = new GroupBox();
            this.tableLayoutPanel_Tachycardia = new TableLayoutPanel();
            this.textBox_Tachycardia = new TextBox();
            this.label_TachyDuration = new Label();
            this.textBox_TachyTime = new TextBox();
            this.label_Tachycardia = new Label();
            this.textBox_Totalwindow = new TextBox();
            this.label_TachyTime = new Label();
            this.groupBox_Bradycardia = new GroupBox();
            this.tableLayoutPanel_Bradycardia = new TableLayoutPanel();
            this.textBox_BradyTotalwindow = new TextBox();
            this.textBox_BradyTime = new TextBox();
            this.textBox_Bradycardia = new TextBox();
            this.label_BradyDuration = new Label();
            this.label_Bradycardia = new Label();
            this.label_BradyTime = new Label();
            this.m_validation_provider = new ErrorProvider(this.components);
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.groupBox_Tachycardia.SuspendLayout();
            this.tableLayoutPanel_Tachycardia.SuspendLayout();
            this.groupBox_Bradycardia.SuspendLayout();
            this.tableLayoutPanel_Bradycardia.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_validation_provider)).BeginInit();
            this.flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_Tachycardia
            // 
            resources.ApplyResources(this.groupBox_Tachycardia, StringResolver.DecryptString(-1696396743));
            this.groupBox_Tachycardia.Controls.Add(this.tableLayoutPanel_Tachycardia);
            this.groupBox_Tachycardia.Name = StringResolver.DecryptString(-1696396743);
            this.groupBox_Tachycardia.TabStop = false;
            this.groupBox_Tachycardia.AutoSize = true;
            // 
            // tableLayoutPanel_Tachycardia
            // 
            resources.ApplyResources(this.tableLayoutPanel_Tachycardia, StringResolver.DecryptString(-1696396626));
            this.tableLayoutPanel_Tachycardia.Controls.Add(this.textBox_Tachycardia, 1, 2);
            this.tableLayoutPanel_Tachycardia.Controls.Add(this.label_TachyDuration, 0, 0);
            this.tableLayoutPanel_Tachycardia.Controls.Add(this.textBox_TachyTime, 1, 1);
            this.tableLayoutPanel_Tachycardia.Controls.Add(this.label_Tachycardia, 0, 2);
            this.tableLayoutPanel_Tachycardia.Controls.Add(this.textBox_Totalwindow, 1, 0);
            this.tableLayoutPanel_Tachycardia.Controls.Add(this.label_TachyTime, 0, 1);
            this.tableLayoutPanel_Tachycardia.Name = StringResolver.DecryptString(-1696396626);
            // 
            // textBox_Tachycardia
            // 
            resources.ApplyResources(this.textBox_Tachycardia, StringResolver.DecryptString(-1696396048));
            this.textBox_Tachycardia.Name = StringResolver.DecryptString(-1696396048);
            this.textBox_Tachycardia.TextChanged += new EventHandler(this.ShowInfo);
            // 
            // label_TachyDuration
            // 
            resources.ApplyResources(this.label_TachyDuration, StringResolver.DecryptString(-1696396720));
            this.label_TachyDuration.Name = StringResolver.DecryptString(-1696396720);
            // 
            // textBox_TachyTime
            // 
            resources.ApplyResources(this.textBox_TachyTime, StringResolver.DecryptString(-1696396012));
            this.textBox_TachyTime.Name = StringResolver.DecryptString(-1696396012);
            this.textBox_TachyTime.TextChanged += new EventHandler(this.ShowInfo);
            // 
            // label_Tachycardia
            // 
            resources.ApplyResources(this.label_Tachycardia, StringResolver.DecryptString(-1696396562));
            this.label_Tachycardia.Name = StringResolver.DecryptString(-1696396562);
            // 
            // textBox_Totalwindow
            // 
            resources.ApplyResources(this.textBox_Totalwindow, StringResolver.DecryptString(-1696395978));
            this.textBox_Totalwindow.Name = StringResolver.DecryptString(-1696395978);
            this.textBox_Totalwindow.TextChanged += new EventHandler(this.ShowInfo);
            // 
            // label_TachyTime
            // 
            resources.ApplyResources(this.label_TachyTime, StringResolver.DecryptString(-1696396659));
            this.label_TachyTime.Name = StringResolver.DecryptString(-1696396659);
            // 
            // groupBox_Bradycardia
            // 
            resources.ApplyResources(this.groupBox_Bradycardia, StringResolver.DecryptString(-1696396642));
            this.groupBox_Bradycardia.Controls.Add(this.tableLayoutPanel_Bradycardia);
            this.groupBox_Bradycardia.Name = StringResolver.DecryptString(-1696396642);
            this.groupBox_Bradycardia.TabStop = false;
            this.AutoSize = true;
            // 
            // tableLayoutPanel_Bradycardia
            // 
            resources.ApplyResources(this.tableLayoutPanel_Bradycardia, StringResolver.DecryptString(-1696397088));
            this.tableLayoutPanel_Bradycardia.Controls.Add(this.textBox_BradyTotalwindow, 1, 0);
            this.tableLayoutPanel_Bradycardia.Controls.Add(this.textBox_BradyTime, 1, 1);
            this.tableLayoutPanel_Bradycardia.Controls.Add(this.textBox_Bradycardia, 1, 2);
            this.tableLayoutPanel_Bradycardia.Controls.Add(this.label_BradyDuration, 0, 0);
            this.tableLayoutPanel_Bradycardia.Controls.Add(this.label_Bradycardia, 0, 2);
            this.tableLayoutPanel_Bradycardia.Controls.Add(this.label_BradyTime, 0, 1);
            this.tableLayoutPanel_Bradycardia.Name = StringResolver.DecryptString(-1696397088);
            // 
            // textBox_BradyTotalwindow
            // 
            resources.ApplyResources(this.textBox_BradyTotalwindow, StringResolver.DecryptString(-1696395944));
            this.textBox_BradyTotalwindow.Name = StringResolver.DecryptString(-1696395944);
            this.textBox_BradyTotalwindow.TextChanged += new EventHandler(this.ShowInfo);
            // 
            // textBox_BradyTime
            // 
            resources.ApplyResources(this.textBox_BradyTime, StringResolver.DecryptString(-1696395910));
            this.textBox_BradyTime.Name = StringResolver.DecryptString(-1696395910);
            this.textBox_BradyTime.TextChanged += new EventHandler(this.ShowInfo);
            // 
            // textBox_Bradycardia
            // 
            resources.ApplyResources(this.textBox_Bradycardia, StringResolver.DecryptString(-1696395876));
            this.textBox_Bradycardia.Name = StringResolver.DecryptString(-1696395876);
            this.textBox_Bradycardia.TextChanged += new EventHandler(this.ShowInfo);
            // 
            // label_BradyDuration
            // 
            resources.ApplyResources(this.label_BradyDuration, StringResolver.DecryptString(-1696396573));
            this.label_BradyDuration.Name = StringResolver.DecryptString(-1696396573);
            // 
            // label_Bradycardia
            // 
            resources.ApplyResources(this.label_Bradycardia, StringResolver.DecryptString(-1696396618));
            this.label_Bradycardia.Name = StringResolver.DecryptString(-1696396618);
            // 
            // label_BradyTime
            // 
            resources.ApplyResources(this.label_BradyTime, StringResolver.DecryptString(-1696396522));
            this.label_BradyTime.Name = StringResolver.DecryptString(-1696396522);
            // 
            // m_validation_provider
            // 
            this.m_validation_provider.ContainerControl = this;
            // 
            // flowLayoutPanel
            // 
            resources.ApplyResources(this.flowLayoutPanel, StringResolver.DecryptString(-1696396727));
            this.flowLayoutPanel.Controls.Add(this.groupBox_Bradycardia);
            this.flowLayoutPanel.Controls.Add(this.groupBox_Tachycardia);
            this.flowLayoutPanel.Name = StringResolver.DecryptString(-1696396727);
            // 
            // BradyTachyCardiaPropertyPage
            // 
            resources.ApplyResources(this, StringResolver.DecryptString(-1696396494));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = StringResolver.DecryptString(-1696395872);
            this.groupBox_Tachycardia.ResumeLayout(false);
            this.groupBox_Tachycardia.PerformLayout();
            this.tableLayoutPanel_Tachycardia.ResumeLayout(false);
            this.tableLayoutPanel_Tachycardia.PerformLayout();
            this.groupBox_Bradycardia.ResumeLayout(false);
            this.groupBox_Bradycardia.PerformLayout();
            this.tableLayoutPanel_Bradycardia.ResumeLayout(false);
            this.tableLayoutPanel_Bradycardia.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_validation_provider)).EndInit();
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * Edits apnea and hypopnea detector settings in a WinForms page. Setting DataSource stores the
 * settings object and Init copies each value from its Base into the text boxes and check boxes.
 * Reading DataSource first runs Apply, which writes the control values back into Base. Edits in
 * the controls raise DataSourceChanged through RaiseDataSourceChangedEvent, which first refreshes
 * which fields are enabled. Both copy routines do nothing without a settings object and swallow
 * any exception, so a failure partway leaves the earlier fields copied and the later ones
 * untouched.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Detectors.ApneaHypopnea;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Settings;
using BraneRix.UI.Forms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.DetectorUI.ApneaHypopnea
{
    /// <summary>
    /// Summary description for XpneaDetectorPropertyPage.
    /// </summary>
    public class XpneaDetectorPropertyPage : System.Windows.Forms.UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Null when DataSource was given null or an object of another type; Apply and Init then do
        /// nothing.
        /// </summary>
        private XpneaDetectorSettings settings;

        private IWorkspace workspace;
        private IContainer components;
        private ErrorProvider errorProvider1;
        private NumericTextBox txtShortestDuration;
        private Label label1;
        private NumericTextBox txtLongestDuration;
        private Label label2;
        private TableLayoutPanel tableLayoutPanel2;
        private NumericTextBox txtScoreHyponearDrop;
        private NumericTextBox txtScoreApneaDrop;
        private CheckBox cbSHyp;
        private Label label7;
        private Label lblApneaDrop;
        private NumericTextBox txtScoreDesatDrop;
        private Label label3;
        private Label lblHypopneaDrop;
        private CheckBox cbLinkHypopneasToDesats;
        private NumericTextBox txtLowestSaturationValue;
        private Label label10;
        private CheckBox cbScoreHypopneas;
        private NumericTextBox txtScoreHypopneaDrop;

        public XpneaDetectorPropertyPage()
        {
            InitializeComponent();
			// If any assignment throws, the labels after it keep their designer text.
			try
			{
				label1.Text = Strings.Analysis_XpneaShortestApnea;
				label2.Text = Strings.Analysis_XpneaLongestApnea;
				label7.Text = Strings.Analysis_XpneaApneaDrop;
				lblHypopneaDrop.Text = Strings.Analysis_XpneaHypopneaDrop;
				cbSHyp.Text = Strings.Analysis_XpneaLinkHypopneasArousals;
				cbLinkHypopneasToDesats.Text = Strings.Analysis_XpneaLinkHypopneasDesat;
				lblApneaDrop.Text = Strings.Analysis_XpneaDesaturationDrop;
				label10.Text = Strings.LowestSaturationValue;
				cbScoreHypopneas.Text = Strings.Analysis_XpneaScoreHypopneasEvenIf;
				label3.Text = Strings.Analysis_XpneaHypopneaDrop;
			}
			catch
			{
			}
        }


		#region ITaskControl Members

		public event EventHandler DataSourceChanged;

		/// <summary>
		/// Always allows closing and does not call Apply, so edits reach the settings only when
		/// DataSource is read.
		/// </summary>
		public bool Closing()
		{
			return true;
		}

		public void Apply()
		{
			if (this.settings != null)
			{
				try
				{
					// This local shadows the field and names the Base value from here on, not the
					// XpneaDetectorSettings.
					XpneaSettings settings = this.settings.Base;

					settings.ApneaDropPercentage = DoubleUtils.DoubleStringToValue(this.txtScoreApneaDrop.Text);
					// txtScoreHyponearDrop feeds HypopneaDropPercentage, while
					// txtScoreHypopneaDrop (below) feeds the stand-alone percentage; the two names
					// differ by one letter.
					settings.HypopneaDropPercentage = DoubleUtils.DoubleStringToValue(this.txtScoreHyponearDrop.Text);
					settings.LinkHypopneasToDesats = this.cbLinkHypopneasToDesats.Checked;
					settings.LinkHypopneasToArousals = this.cbSHyp.Checked;
					// Written even when the box is disabled because linking to desaturations is
					// off, so whatever it holds still reaches the settings.
					settings.DesaturationDrop = DoubleUtils.DoubleStringToValue(this.txtScoreDesatDrop.Text);
					settings.LowestSaturationValue = DoubleUtils.DoubleStringToValue(this.txtLowestSaturationValue.Text);
					settings.ShortestApneaHypopneaDurationSeconds = DoubleUtils.DoubleStringToValue(this.txtShortestDuration.Text);
					settings.LongestApneaHypopneaDurationSeconds = DoubleUtils.DoubleStringToValue(this.txtLongestDuration.Text);

					settings.ScoreHypopneasStandAlone = this.cbScoreHypopneas.Checked;
					settings.HypopneaDropPercentageStandAlone = DoubleUtils.DoubleStringToValue(this.txtScoreHypopneaDrop.Text);
				}
				catch
				{
				}
			}
		}

        #endregion

		#region ITaskControl Members

		public object DataSource
		{
			get 
			{
				// Each read commits all current control values before returning, so callers read
				// DataSource to collect edits.
				this.Apply();
				return this.settings;
			}
			set 
			{
				this.settings = value as XpneaDetectorSettings;
				// The Text and Checked assignments in Init fire the wired TextChanged and
				// CheckedChanged handlers, so setting DataSource can raise DataSourceChanged
				// several times.
				this.Init();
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
		#endregion

		#region Implementation

		public void RaiseDataSourceChangedEvent()
		{
			// Enabled states are refreshed before listeners are notified, so handlers see the page
			// in its updated state.
			this.Enablitude();
			if (this.DataSourceChanged != null)
				this.DataSourceChanged(this, EventArgs.Empty);
		}


		/// <summary>
		/// The desaturation drop box, the lowest saturation box and the score-hypopneas check box
		/// follow the link-to-desaturations box; the stand-alone drop box follows the
		/// score-hypopneas box. With link unchecked and score checked, the score box is disabled
		/// but the drop box stays enabled.
		/// </summary>
		private void Enablitude()
		{
			this.txtScoreDesatDrop.Enabled = this.cbLinkHypopneasToDesats.Checked;
			this.txtLowestSaturationValue.Enabled = this.cbLinkHypopneasToDesats.Checked;
			this.txtScoreHypopneaDrop.Enabled = this.cbScoreHypopneas.Checked;
			this.cbScoreHypopneas.Enabled = this.cbLinkHypopneasToDesats.Checked;
		}

		private void Init()
		{
			if (this.settings != null)
			{
				try
				{
					XpneaSettings settings = this.settings.Base;

					this.txtShortestDuration.Text = DoubleUtils.DoubleValueToString(settings.ShortestApneaHypopneaDurationSeconds);
					this.txtLongestDuration.Text = DoubleUtils.DoubleValueToString(settings.LongestApneaHypopneaDurationSeconds);

					this.txtScoreApneaDrop.Text = DoubleUtils.DoubleValueToString(settings.ApneaDropPercentage);
					this.txtScoreHyponearDrop.Text = DoubleUtils.DoubleValueToString(settings.HypopneaDropPercentage);

					this.cbLinkHypopneasToDesats.Checked = settings.LinkHypopneasToDesats;
					this.cbSHyp.Checked = settings.LinkHypopneasToArousals;
					this.txtScoreDesatDrop.Text = DoubleUtils.DoubleValueToString(settings.DesaturationDrop);
					this.txtLowestSaturationValue.Text = DoubleUtils.DoubleValueToString(settings.LowestSaturationValue);

					this.cbScoreHypopneas.Checked = settings.ScoreHypopneasStandAlone;
					this.txtScoreHypopneaDrop.Text = DoubleUtils.DoubleValueToString(settings.HypopneaDropPercentageStandAlone);
					// Only this enabled state is set directly; the others depend on the change
					// events raised by the assignments above.
					this.txtScoreHypopneaDrop.Enabled = this.cbScoreHypopneas.Checked;
				}
				catch
				{
				}
			}
		}

        #endregion

        #region ITaskPaneActions Members

        /// <summary>
        /// Fixed answers to the task pane: the page can always close and collapse, and HelpID 0 is
        /// returned.
        /// </summary>
        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return true; }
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

        #endregion

		#region Events

        private void Options_Changed(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

		private void CheckChanged_Handler(object sender, EventArgs e)
		{
			// Updates the drop box at once; RaiseDataSourceChangedEvent then recomputes all
			// enabled states through Enablitude.
			this.txtScoreHypopneaDrop.Enabled = this.cbScoreHypopneas.Checked;
            RaiseDataSourceChangedEvent();

		}

        private void Control_Changed(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

		#endregion

		#region Cleanup

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose, not from a
			// finalizer; base.Dispose handles the child controls.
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtShortestDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLongestDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.txtLowestSaturationValue = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.txtScoreHypopneaDrop = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.txtScoreHyponearDrop = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.txtScoreApneaDrop = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblApneaDrop = new System.Windows.Forms.Label();
            this.txtScoreDesatDrop = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.lblHypopneaDrop = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cbSHyp = new System.Windows.Forms.CheckBox();
            this.cbLinkHypopneasToDesats = new System.Windows.Forms.CheckBox();
            this.cbScoreHypopneas = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // txtShortestDuration
            // 
            this.txtShortestDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtShortestDuration.Location = new System.Drawing.Point(290, 3);
            this.txtShortestDuration.Name = "txtShortestDuration";
            this.txtShortestDuration.Size = new System.Drawing.Size(100, 20);
            this.txtShortestDuration.TabIndex = 1;
            this.txtShortestDuration.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.txtShortestDuration.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label1.Location = new System.Drawing.Point(98, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Ignore Apneas shorter than              sec";
            // 
            // txtLongestDuration
            // 
            this.txtLongestDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtLongestDuration.Location = new System.Drawing.Point(290, 29);
            this.txtLongestDuration.Name = "txtLongestDuration";
            this.txtLongestDuration.Size = new System.Drawing.Size(100, 20);
            this.txtLongestDuration.TabIndex = 3;
            this.txtLongestDuration.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.txtLongestDuration.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label2.Location = new System.Drawing.Point(99, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Ignore Apneas longer than                sec";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.label10, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.txtLowestSaturationValue, 1, 7);
            this.tableLayoutPanel2.Controls.Add(this.txtScoreHypopneaDrop, 1, 9);
            this.tableLayoutPanel2.Controls.Add(this.txtScoreHyponearDrop, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.txtLongestDuration, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtScoreApneaDrop, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.txtShortestDuration, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 9);
            this.tableLayoutPanel2.Controls.Add(this.lblApneaDrop, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.txtScoreDesatDrop, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.lblHypopneaDrop, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.label7, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.cbSHyp, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.cbLinkHypopneasToDesats, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.cbScoreHypopneas, 0, 8);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 10;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(393, 261);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(142, 182);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(142, 13);
            this.label10.TabIndex = 15;
            this.label10.Text = "Lowest Saturation Value                %";
            // 
            // txtLowestSaturationValue
            // 
            this.txtLowestSaturationValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtLowestSaturationValue.Location = new System.Drawing.Point(290, 179);
            this.txtLowestSaturationValue.Name = "txtLowestSaturationValue";
            this.txtLowestSaturationValue.Size = new System.Drawing.Size(100, 20);
            this.txtLowestSaturationValue.TabIndex = 14;
            this.txtLowestSaturationValue.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            // 
            // txtScoreHypopneaDrop
            // 
            this.txtScoreHypopneaDrop.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtScoreHypopneaDrop.Location = new System.Drawing.Point(290, 233);
            this.txtScoreHypopneaDrop.Name = "txtScoreHypopneaDrop";
            this.txtScoreHypopneaDrop.Size = new System.Drawing.Size(100, 20);
            this.txtScoreHypopneaDrop.TabIndex = 13;
            this.txtScoreHypopneaDrop.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.txtScoreHypopneaDrop.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // txtScoreHyponearDrop
            // 
            this.txtScoreHyponearDrop.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtScoreHyponearDrop.Location = new System.Drawing.Point(290, 81);
            this.txtScoreHyponearDrop.Name = "txtScoreHyponearDrop";
            this.txtScoreHyponearDrop.Size = new System.Drawing.Size(100, 20);
            this.txtScoreHyponearDrop.TabIndex = 7;
            this.txtScoreHyponearDrop.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.txtScoreHyponearDrop.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // txtScoreApneaDrop
            // 
            this.txtScoreApneaDrop.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtScoreApneaDrop.Location = new System.Drawing.Point(290, 55);
            this.txtScoreApneaDrop.Name = "txtScoreApneaDrop";
            this.txtScoreApneaDrop.Size = new System.Drawing.Size(100, 20);
            this.txtScoreApneaDrop.TabIndex = 5;
            this.txtScoreApneaDrop.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.txtScoreApneaDrop.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(182, 236);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(102, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Hypopnea Drop                  %";
            // 
            // lblApneaDrop
            // 
            this.lblApneaDrop.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblApneaDrop.AutoSize = true;
            this.lblApneaDrop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblApneaDrop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblApneaDrop.Location = new System.Drawing.Point(171, 156);
            this.lblApneaDrop.Name = "lblApneaDrop";
            this.lblApneaDrop.Size = new System.Drawing.Size(113, 13);
            this.lblApneaDrop.TabIndex = 9;
            this.lblApneaDrop.Text = "Desaturation Drop       %";
            // 
            // txtScoreDesatDrop
            // 
            this.txtScoreDesatDrop.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtScoreDesatDrop.Location = new System.Drawing.Point(290, 153);
            this.txtScoreDesatDrop.Name = "txtScoreDesatDrop";
            this.txtScoreDesatDrop.Size = new System.Drawing.Size(100, 20);
            this.txtScoreDesatDrop.TabIndex = 10;
            this.txtScoreDesatDrop.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.txtScoreDesatDrop.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // lblHypopneaDrop
            // 
            this.lblHypopneaDrop.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHypopneaDrop.AutoSize = true;
            this.lblHypopneaDrop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblHypopneaDrop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHypopneaDrop.Location = new System.Drawing.Point(182, 84);
            this.lblHypopneaDrop.Name = "lblHypopneaDrop";
            this.lblHypopneaDrop.Size = new System.Drawing.Size(102, 13);
            this.lblHypopneaDrop.TabIndex = 6;
            this.lblHypopneaDrop.Text = "Hypopnea Drop                  %";
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(200, 58);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(84, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Apnea Drop                  %";
            // 
            // cbSHyp
            // 
            this.cbSHyp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbSHyp.AutoSize = true;
            this.cbSHyp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbSHyp.Location = new System.Drawing.Point(20, 107);
            this.cbSHyp.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.cbSHyp.Name = "cbSHyp";
            this.cbSHyp.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.cbSHyp.Size = new System.Drawing.Size(198, 17);
            this.cbSHyp.TabIndex = 17;
            this.cbSHyp.Text = "Link Hypopneas to Arousals";
            this.cbSHyp.UseVisualStyleBackColor = true;
            this.cbSHyp.CheckedChanged += new System.EventHandler(this.Options_Changed);
            // 
            // cbLinkHypopneasToDesats
            // 
            this.cbLinkHypopneasToDesats.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbLinkHypopneasToDesats.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbLinkHypopneasToDesats, 2);
            this.cbLinkHypopneasToDesats.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbLinkHypopneasToDesats.Location = new System.Drawing.Point(20, 130);
            this.cbLinkHypopneasToDesats.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.cbLinkHypopneasToDesats.Name = "cbLinkHypopneasToDesats";
            this.cbLinkHypopneasToDesats.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.cbLinkHypopneasToDesats.Size = new System.Drawing.Size(249, 17);
            this.cbLinkHypopneasToDesats.TabIndex = 8;
            this.cbLinkHypopneasToDesats.Text = "Link Hypopneas to O2 Desaturations";
            this.cbLinkHypopneasToDesats.UseVisualStyleBackColor = true;
            this.cbLinkHypopneasToDesats.CheckedChanged += new System.EventHandler(this.Options_Changed);
            // 
            // cbScoreHypopneas
            // 
            this.cbScoreHypopneas.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbScoreHypopneas.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbScoreHypopneas, 2);
            this.cbScoreHypopneas.Enabled = false;
            this.cbScoreHypopneas.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbScoreHypopneas.Location = new System.Drawing.Point(20, 205);
            this.cbScoreHypopneas.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.cbScoreHypopneas.Name = "cbScoreHypopneas";
            this.cbScoreHypopneas.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.cbScoreHypopneas.Size = new System.Drawing.Size(358, 17);
            this.cbScoreHypopneas.TabIndex = 11;
            this.cbScoreHypopneas.Text = "Score Hypopneas even if they are NOT critical with respect to O2 desaturation";
            this.cbScoreHypopneas.UseVisualStyleBackColor = true;
            this.cbScoreHypopneas.CheckedChanged += new System.EventHandler(this.CheckChanged_Handler);
            // 
            // XpneaDetectorPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "XpneaDetectorPropertyPage";
            this.Size = new System.Drawing.Size(436, 272);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}

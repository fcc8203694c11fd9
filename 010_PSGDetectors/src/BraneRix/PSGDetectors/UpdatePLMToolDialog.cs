/*
 * Lets the user pick which leg signals to update and set the PLM parameters: a minimum count of
 * LMs, a minimum and maximum LM interval in seconds, and whether to join intervals into one PLM.
 * The constructor fills a checkbox list with the left, right and any-leg signals from the
 * workspace. It then loads the four values from application settings, with built-in defaults, and
 * pushes them into the text boxes. Each box checks its text when focus leaves it. OK copies the
 * texts back into fields, which the read-only properties and Signals expose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.PSGDetectors
{
    public class UpdatePLMToolDialog : Form
    {
        /// <summary>
        /// Kept so LoadSettings can reach the application settings; the signal lookups use the
        /// constructor argument directly.
        /// </summary>
        private IWorkspace workspace;

        /// <summary>
        /// Until OK is clicked these hold the loaded settings or restored defaults, so after Cancel
        /// the properties return those values, not the user's edits.
        /// </summary>
        private int numberOfLMs;
        private double minimumInterval;
        private double maximumInterval;
        private bool joinIntoOnePLM;
        private IContainer components;
        private Button btnCancel;
        private Button btnOk;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private NumericTextBox nudNumberOfLMs;
        private Label label2;
        private NumericTextBox nudMinimumInterval;
        private Label label4;
        private Label label3;
        private NumericTextBox nudMaximumInterval;
        private Label label5;
        private ErrorProvider errorProvider;
        private LinkLabel linkLabel1;
        private Label label6;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private CheckBox checkBoxJoinIntoOnePLM;

        public UpdatePLMToolDialog(IWorkspace workspace)
        {
            // Must run first: it creates the controls and sets designer text, which the localized
            // strings below then replace.
            InitializeComponent();

            this.btnOk.Text = BraneRix.CommonStrings.Strings.OK;
            this.btnCancel.Text = BraneRix.CommonStrings.Strings.Cancel;

            this.Text = BraneRix.CommonStrings.Strings.Analysis_PLM_UpdatePLM;
            this.label6.Text = BraneRix.CommonStrings.Strings.Analysis_PLM_SignalToUpdate;
            this.label3.Text = BraneRix.CommonStrings.Strings.Analysis_PLM_MinimumLMInterval;
            this.label2.Text = BraneRix.CommonStrings.Strings.Analysis_PLM_MaximumLMInterval;            
            this.linkLabel1.Text = BraneRix.CommonStrings.Strings.Analysis_PLM_RestoreDefaults;
            this.label1.Text = BraneRix.CommonStrings.Strings.Analysis_PLM_MinNumberofLMs;
            this.checkBoxJoinIntoOnePLM.Text = BraneRix.CommonStrings.Strings.Analysis_PLM_JoinForSinglePLM;
            this.label4.Text = BraneRix.CommonStrings.Strings.Unit_Second;
            this.label5.Text = BraneRix.CommonStrings.Strings.Unit_Second;

            // Assigned before LoadSettings, which reads the settings through this field.
            this.workspace = workspace;
            {
                // Left, right and any-leg signals are tried in that order. A lookup that yields
                // null is skipped, and an object already listed (for example, any-leg returning
                // the same signal as left) is not added twice, so the list holds zero to three
                // items.
                ISignal signal = SignalUtility.GetLeftLegSignal(workspace);
                AddSignalToListViewIfNotNull(signal);
            }

            {
                ISignal signal = SignalUtility.GetRightLegSignal(workspace);
                AddSignalToListViewIfNotNull(signal);
            }
      
            {
                ISignal signal = SignalUtility.GetAnyLegSignal(workspace);
                AddSignalToListViewIfNotNull(signal);
            }          

            // Values are loaded and shown only after the list is filled, so the OK button's
            // enabled state reflects the checked signals.
            LoadSettings();
            InitializeDataBindings();
        }

        /// <summary>
        /// New items start checked, with the signal kept in Tag so Signals can hand it back.
        /// </summary>
        private void AddSignalToListViewIfNotNull(ISignal signal)
        {
            if (signal != null && !SignalIsContainedInListView(signal))
            {
                ListViewItem item = new ListViewItem(signal.Info.Label);
                item.Tag = signal;
                item.Checked = true;
                this.listView1.Items.Add(item);
            }
        }

        /// <summary>
        /// Compares by reference through Tag, so two distinct signal objects with the same label
        /// both appear.
        /// </summary>
        private bool SignalIsContainedInListView(ISignal signal)
        {
            foreach (ListViewItem item in this.listView1.Items)
            {
                if (item.Tag == signal)
                {
                    return true;
                }
            }

            return false;
        }

        public int MinimumNumberOfLMs
        {
            get { return this.numberOfLMs; }
        }

        public double MinimumLMInterval
        {
            get { return this.minimumInterval; }
        }

        public double MaximumLMInterval
        {
            get { return this.maximumInterval; }
        }

        public bool JoinIntoOnePLM
        {
            get { return this.joinIntoOnePLM; }
        }

        /// <summary>
        /// Builds a new array on each read from the items checked at that moment; with none checked
        /// it is empty, though OK is then disabled.
        /// </summary>
        public ISignal[] Signals
        {
            get
            {
                List<ISignal> signals = new List<ISignal>();
                foreach (ListViewItem item in this.listView1.Items)
                {
                    if( item.Checked && item.Tag is ISignal)
                    {
                        signals.Add(item.Tag as ISignal);
                    }
                }

                return signals.ToArray();
            }
        }        

        /// <summary>
        /// Copies fields into controls only, one way: the count as a plain integer and the
        /// intervals with two decimals, e.g. 5.0 shows as 5.00. It also recomputes whether OK is
        /// enabled, so every caller refreshes that too.
        /// </summary>
        private void InitializeDataBindings()
        {
            this.nudNumberOfLMs.Text = this.numberOfLMs.ToString();
            this.nudMinimumInterval.Text = this.minimumInterval.ToString("0.00");
            this.nudMaximumInterval.Text = this.maximumInterval.ToString("0.00");
            this.checkBoxJoinIntoOnePLM.Checked = this.joinIntoOnePLM;
            this.btnOk.Enabled = listView1.CheckedIndices.Count > 0;
        }

        private void UpdateDataBindings()
        {
            // Runs only on OK, after validation has passed for each box. If int.TryParse fails,
            // numberOfLMs becomes 0. If the invariant parse fails, the interval becomes NaN.
            int.TryParse(this.nudNumberOfLMs.Text, out this.numberOfLMs);
            Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this.nudMinimumInterval.Text, out this.minimumInterval);
            Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this.nudMaximumInterval.Text, out this.maximumInterval);
            this.joinIntoOnePLM = this.checkBoxJoinIntoOnePLM.Checked;
        }

        private void LoadSettings()
        {
            // Each key falls back to the same defaults that Restore Defaults writes (4, 5.0, 90.0,
            // true); keep the two places in step.
            this.numberOfLMs = this.workspace.Application.Settings.GetIntValue("PLMNumberOfLMs", 4);
            this.minimumInterval = this.workspace.Application.Settings.GetDoubleValue("PLMMinimumInterval", 5.0);
            this.maximumInterval = this.workspace.Application.Settings.GetDoubleValue("PLMMaximumInterval", 90.0);
            this.joinIntoOnePLM = this.workspace.Application.Settings.GetBoolValue("PLMJoinIntoOnePLM", true);           
        }

        private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            InitializeDataBindings();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // On Yes, resets only the four fields and refreshes the boxes; the signal list keeps
            // its checks and no settings are written here.
            if( MessageBox.Show( this, BraneRix.CommonStrings.Strings.Analysis_PLMRestoreDefaultSettings, BraneRix.CommonStrings.Strings.RestoreDefaults, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
            {
                this.numberOfLMs = 4;
                this.minimumInterval = 5.0;
                this.maximumInterval = 90.0;
                this.joinIntoOnePLM = true;
                InitializeDataBindings();
            }
        }

        /// <summary>
        /// Accepts whole numbers from 2 to 19: 1 and 20 are rejected, as is any non-integer text.
        /// Setting e.Cancel keeps focus in the box, so OK cannot be clicked until the value is
        /// fixed. Clear on success removes every error the provider shows, including ones on other
        /// boxes.
        /// </summary>
        private void nudNumberOfLMs_Validating(object sender, CancelEventArgs e)
        {
            int value;
            if (int.TryParse(this.nudNumberOfLMs.Text, out value))
            {
                if (value <= 1 || value >= 20)
                {
                    this.errorProvider.SetError(this.nudNumberOfLMs, BraneRix.CommonStrings.Strings.Analysis_PLMNumberOfLMs);
                    e.Cancel = true;
                    return;
                }
                else
                {
                    this.errorProvider.Clear();
                }
            }
            else
            {
                this.errorProvider.SetError(this.nudNumberOfLMs, BraneRix.CommonStrings.Strings.InvalidValue);
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Same pattern as the count check, with an inclusive range of 0 to 600 for the minimum
        /// interval; exactly 0 or 600 passes, 600.01 fails.
        /// </summary>
        private void nudMinimumInterval_Validating(object sender, CancelEventArgs e)
        {
            double value = 0;
            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this.nudMinimumInterval.Text, out value))
            {
                if (value < 0 || value > 600)
                {
                    this.errorProvider.SetError(this.nudMinimumInterval, BraneRix.CommonStrings.Strings.Analysis_PLMMinimumLMInterval);
                    e.Cancel = true;
                    return;
                }
                else
                {
                    this.errorProvider.Clear();
                }
            }
            else
            {
                this.errorProvider.SetError(this.nudMinimumInterval, BraneRix.CommonStrings.Strings.InvalidValue);
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Same 0 to 600 inclusive check as the minimum interval, reporting its own message on this
        /// box.
        /// </summary>
        private void nudMaximumInterval_Validating(object sender, CancelEventArgs e)
        {
            double value = 0;
            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this.nudMaximumInterval.Text, out value))
            {
                if (value < 0 || value > 600)
                {
                    this.errorProvider.SetError(this.nudMaximumInterval, BraneRix.CommonStrings.Strings.Analysis_PLMMaximumLMIntervval);
                    e.Cancel = true;
                    return;
                }
                else
                {
                    this.errorProvider.Clear();
                }
            }
            else
            {
                this.errorProvider.SetError(this.nudMaximumInterval, BraneRix.CommonStrings.Strings.InvalidValue);
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Fills the fields from the boxes while the button's DialogResult of OK closes the dialog,
        /// so the properties hold the edited values afterwards.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            UpdateDataBindings();
        }

        /// <summary>
        /// Raised after a check changes, so CheckedIndices already counts it; unchecking the last
        /// signal disables OK.
        /// </summary>
        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.btnOk.Enabled = listView1.CheckedIndices.Count > 0;
        }      

        /// <summary>
        /// Disposes the designer container, which owns the error provider, then the form's controls
        /// through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout. OK starts disabled, the three boxes get their Validating handlers, and
        /// Enter and Esc map to OK and Cancel. The fixed texts set here are overwritten by the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new Label();
            this.nudNumberOfLMs = new NumericTextBox();
            this.label2 = new Label();
            this.nudMinimumInterval = new NumericTextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.nudMaximumInterval = new NumericTextBox();
            this.label5 = new Label();
            this.checkBoxJoinIntoOnePLM = new CheckBox();
            this.errorProvider = new ErrorProvider(this.components);
            this.linkLabel1 = new LinkLabel();
            this.label6 = new Label();
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            base.SuspendLayout();
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.ImeMode = ImeMode.NoControl;
            this.btnCancel.Location = new Point(226, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Enabled = false;
            this.btnOk.ImeMode = ImeMode.NoControl;
            this.btnOk.Location = new Point(0x91, 232);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x4b, 0x17);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nudNumberOfLMs, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.nudMinimumInterval, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.nudMaximumInterval, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label5, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxJoinIntoOnePLM, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Location = new Point(12, 0x63);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.Size = new Size(0x121, 0x60);
            this.tableLayoutPanel1.TabIndex = 2;
            this.label1.Anchor = AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.ImeMode = ImeMode.NoControl;
            this.label1.Location = new Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x7b, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Minimum Number of LMs";
            this.nudNumberOfLMs.Anchor = AnchorStyles.Left;
            this.nudNumberOfLMs.Location = new Point(0x84, 3);
            this.nudNumberOfLMs.Name = "nudNumberOfLMs";
            this.nudNumberOfLMs.Size = new Size(0x3b, 20);
            this.nudNumberOfLMs.TabIndex = 1;
            this.nudNumberOfLMs.TextAlign = HorizontalAlignment.Right;
            this.nudNumberOfLMs.Validating += new CancelEventHandler(this.nudNumberOfLMs_Validating);
            this.label2.Anchor = AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.ImeMode = ImeMode.NoControl;
            this.label2.Location = new Point(0x16, 0x35);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x68, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Maximum LM Interval";
            this.nudMinimumInterval.Anchor = AnchorStyles.Left;
            this.nudMinimumInterval.Location = new Point(0x84, 0x1b);
            this.nudMinimumInterval.Name = "nudMinimumInterval";
            this.nudMinimumInterval.Size = new Size(0x3b, 20);
            this.nudMinimumInterval.TabIndex = 3;
            this.nudMinimumInterval.TextAlign = HorizontalAlignment.Right;
            this.nudMinimumInterval.Validating += new CancelEventHandler(this.nudMinimumInterval_Validating);
            this.label4.Anchor = AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.ImeMode = ImeMode.NoControl;
            this.label4.Location = new Point(0xc5, 0x1d);
            this.label4.Name = "label4";
            this.label4.Size = new Size(12, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "s";
            this.label3.Anchor = AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.ImeMode = ImeMode.NoControl;
            this.label3.Location = new Point(0x13, 0x1d);
            this.label3.Name = "label3";
            this.label3.Size = new Size(107, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Minimum LM Interval";
            this.nudMaximumInterval.Anchor = AnchorStyles.Left;
            this.nudMaximumInterval.Location = new Point(0x84, 0x33);
            this.nudMaximumInterval.Name = "nudMaximumInterval";
            this.nudMaximumInterval.Size = new Size(0x3b, 20);
            this.nudMaximumInterval.TabIndex = 6;
            this.nudMaximumInterval.TextAlign = HorizontalAlignment.Right;
            this.nudMaximumInterval.Validating += new CancelEventHandler(this.nudMaximumInterval_Validating);
            this.label5.Anchor = AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.ImeMode = ImeMode.NoControl;
            this.label5.Location = new Point(0xc5, 0x35);
            this.label5.Name = "label5";
            this.label5.Size = new Size(12, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "s";
            this.checkBoxJoinIntoOnePLM.Anchor = AnchorStyles.Left;
            this.checkBoxJoinIntoOnePLM.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.checkBoxJoinIntoOnePLM, 3);
            this.checkBoxJoinIntoOnePLM.Location = new Point(3, 0x4e);
            this.checkBoxJoinIntoOnePLM.Margin = new Padding(3, 6, 3, 3);
            this.checkBoxJoinIntoOnePLM.Name = "checkBoxJoinIntoOnePLM";
            this.checkBoxJoinIntoOnePLM.Size = new Size(0xae, 15);
            this.checkBoxJoinIntoOnePLM.TabIndex = 9;
            this.checkBoxJoinIntoOnePLM.Text = "Join Interval for Single PLM Index";
            this.checkBoxJoinIntoOnePLM.UseVisualStyleBackColor = true;
            this.errorProvider.ContainerControl = this;
            this.linkLabel1.ImeMode = ImeMode.NoControl;
            this.linkLabel1.Location = new Point(0x66, 0xc6);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(199, 18);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Restore Defaults";
            this.linkLabel1.TextAlign = ContentAlignment.TopRight;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.label6.AutoSize = true;
            this.label6.ImeMode = ImeMode.NoControl;
            this.label6.Location = new Point(13, 13);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x5b, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Signal to update";
            this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
            this.listView1.HeaderStyle = ColumnHeaderStyle.None;
            this.listView1.Location = new Point(12, 30);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(0x121, 0x3f);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.ItemChecked += new ItemCheckedEventHandler(this.listView1_ItemChecked);
            this.columnHeader1.Text = "columnHeader1";
            this.columnHeader1.Width = 200;
            base.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0x139, 0x10b);
            base.Controls.Add(this.listView1);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.linkLabel1);
            base.Controls.Add(this.tableLayoutPanel1);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "UpdatePLMToolDialog";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Update PLM";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}

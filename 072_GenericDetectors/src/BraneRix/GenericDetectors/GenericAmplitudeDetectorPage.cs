/*
 * Shows the amplitude detector's settings in a form and moves values both ways between the
 * controls and a GenericAmplitudeDetectorSettings object. Assigning DataSource stores the object
 * and fills the controls through UpdateUI. Reading DataSource first runs Apply, which copies the
 * parsed control values back. Control events go to handlers that call Apply and raise
 * DataSourceChanged, or only raise it, so the host can react to edits. Workspace should be
 * assigned before DataSource, because the marker type list is only filled when a workspace is
 * present.
 */
namespace BraneRix.GenericDetectors
{
    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using Lorvitor.ComponentModel.UI;
    using Lorvitor.SystemUtilities;
    using BraneRix.DetectorLibrary.Components;
    using BraneRix.UI.Forms.Controls;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class GenericAmplitudeDetectorPage : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// The settings object being edited. It is null when DataSource was given an object that is
        /// not a GenericAmplitudeDetectorSettings, and then Apply and UpdateUI do nothing.
        /// </summary>
        private GenericAmplitudeDetectorSettings settings;
        private IWorkspace workspace;
        /// <summary>
        /// Backing delegate for the DataSourceChanged event, kept as a field so
        /// RaiseDataSourceChangedEvent can invoke it directly.
        /// </summary>
        private EventHandler dataSourceChanged;
        private IContainer cm;
        private NumericTextBox MinimumDurationText;
        private CheckBox ProcessAbsoluteDataCheckbox;
        private Label MarkerTypeLabel;
        private GroupBox grpRequired;
        private GroupBox grpMarker;
        private ComboBox Operator;
        private Label label2;
        private ComboBox MarkerTypeCombo;
        private Label label1;
        private Label label3;
        private NumericTextBox JoinIntervalText;
        private Label label12;
        private NumericTextBox MaximumDurationText;
        private Label label6;
        private NumericTextBox ThresholdText;
        private Label label5;
        private NumericTextBox RequireDiffFieldText;
        private NumericTextBox RequireExamText;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label13;
        public GenericAmplitudeDetectorPage()
        {
            this.InitializeComponent();
        }

        public event EventHandler DataSourceChanged
        {
            add
            {
                this.dataSourceChanged += value;
            }

            remove
            {
                this.dataSourceChanged -= value;
            }
        }

        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Copies control values into the settings. Each number box is parsed with the invariant
        /// culture, and text that fails to parse leaves the stored value unchanged, so typing "abc"
        /// into the threshold box keeps the previous threshold.
        /// </summary>
        public void Apply()
        {
            double result;
            if (this.settings != null)
            {
                if (DoubleUtils.TryParseInvariant(this.MinimumDurationText.Text, out result))
                {
                    this.settings.MinimumDuration = result;
                }
                if (DoubleUtils.TryParseInvariant(this.MaximumDurationText.Text, out result))
                {
                    this.settings.MaximumDuration = result;
                }
                if (DoubleUtils.TryParseInvariant(this.JoinIntervalText.Text, out result))
                {
                    this.settings.JoinInterval = result;
                }
                if (DoubleUtils.TryParseInvariant(this.ThresholdText.Text, out result))
                {
                    this.settings.Threshold = result;
                }
                if (DoubleUtils.TryParseInvariant(this.RequireDiffFieldText.Text, out result))
                {
                    this.settings.PrependDuration = result;
                }
                if (DoubleUtils.TryParseInvariant(this.RequireExamText.Text, out result))
                {
                    this.settings.AppendDuration = result;
                }
                // The operator is stored by list index, so it relies on the combo items being
                // added in ThresholdOperator order in UpdateUI.
                this.settings.Operator = (ThresholdOperator) this.Operator.SelectedIndex;
                // The marker type is taken from the combo's text, so a typed name that is not in
                // the list is stored as typed.
                this.settings.MarkerType = this.MarkerTypeCombo.Text;
                this.settings.ProcessAbsoluteData = this.ProcessAbsoluteDataCheckbox.Checked;
            }
        }

        public object DataSource
        {
            get
            {
                // Pushes pending control edits into the settings before returning them, so the
                // caller gets the values currently shown.
                this.Apply();
                return this.settings;
            }

            set
            {
                // Assigning the same object again skips refreshing the controls.
                if (this.settings != value)
                {
                    this.settings = value as GenericAmplitudeDetectorSettings;
                    this.UpdateUI();
                }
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
            if (this.dataSourceChanged != null)
            {
                this.dataSourceChanged(this, EventArgs.Empty);
            }
        }

        public bool CanClose
        {
            get
            {
                return true;
            }
        }

        public bool ShowNumber { get { return true; } }

        public bool CanCollapse { get { return true; } }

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
                return 0x6a4;
            }
        }

        /// <summary>
        /// Fills the controls from the settings. Setting a text box to new text fires TextChanged,
        /// and setting the operator selection can fire SelectedIndexChanged, so loading values can
        /// raise DataSourceChanged.
        /// </summary>
        private void UpdateUI()
        {
            if (this.settings != null)
            {
                this.MinimumDurationText.Text = this.settings.MinimumDuration.ToString();
                this.MaximumDurationText.Text = this.settings.MaximumDuration.ToString();
                this.JoinIntervalText.Text = this.settings.JoinInterval.ToString();
                this.ThresholdText.Text = this.settings.Threshold.ToString();
                this.ProcessAbsoluteDataCheckbox.Checked = this.settings.ProcessAbsoluteData;
                this.RequireDiffFieldText.Text = this.settings.PrependDuration.ToString();
                this.RequireExamText.Text = this.settings.AppendDuration.ToString();
                // The marker list is rebuilt only when a workspace is set. Without one, the combo
                // keeps its earlier items and text.
                if (this.workspace != null)
                {
                    this.MarkerTypeCombo.Items.Clear();
                    // Adds one entry per event type known to the application, in string form, so
                    // MarkerType is matched and stored as text.
                    foreach (IEventType info in 
                         this.workspace.Application.Events.Types)
                    {
                        this.MarkerTypeCombo.Items.Add(info.Type.ToString());
                    }
                    this.MarkerTypeCombo.Text = this.settings.MarkerType;
                }

                // These four entries must stay in ThresholdOperator order, because the selection
                // is read and written as the enum's integer value in both directions.
                this.Operator.Items.Clear();
                this.Operator.Items.Add(ResourceStrings.GetResourceString08());
                this.Operator.Items.Add(ResourceStrings.GetResourceString09());
                this.Operator.Items.Add(ResourceStrings.GetResourceString10());
                this.Operator.Items.Add(ResourceStrings.GetResourceString11());
                this.Operator.SelectedIndex = (int) this.settings.Operator;
            }
        }

        private void DataSource_PropertyChanged(object sender, EventArgs e)
        {
            this.Apply();
            this.RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Runs as focus leaves a control, committing the values to the settings before listeners
        /// are told of the change.
        /// </summary>
        private void DataSource_Validating(object sender, CancelEventArgs e)
        {
            this.Apply();
            this.RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Runs on each keystroke or selection change. It only notifies and does not call Apply, so
        /// the settings catch up on the next Apply, DataSource read or Validating event.
        /// </summary>
        private void PropertyValueChanged(object sender, EventArgs e)
        {
            this.RaiseDataSourceChangedEvent();
        }

        private void PropertyValueChanged_Checkbox(object sender, EventArgs e)
        {
            this.RaiseDataSourceChangedEvent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.cm != null))
            {
                this.cm.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpRequired = new GroupBox();
            this.ProcessAbsoluteDataCheckbox = new CheckBox();
            this.Operator = new ComboBox();
            this.label2 = new Label();
            this.ThresholdText = new NumericTextBox();
            this.label3 = new Label();
            this.grpMarker = new GroupBox();
            this.MarkerTypeCombo = new ComboBox();
            this.MarkerTypeLabel = new Label();
            this.label1 = new Label();
            this.label5 = new Label();
            this.MaximumDurationText = new NumericTextBox();
            this.label6 = new Label();
            this.label7 = new Label();
            this.JoinIntervalText = new NumericTextBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.MinimumDurationText = new NumericTextBox();
            this.label10 = new Label();
            this.label12 = new Label();
            this.RequireExamText = new NumericTextBox();
            this.label11 = new Label();
            this.label13 = new Label();
            this.RequireDiffFieldText = new NumericTextBox();
            this.grpRequired.SuspendLayout();
            this.grpMarker.SuspendLayout();
            this.SuspendLayout();

            // grpRequired
            this.grpRequired.Controls.Add(this.ProcessAbsoluteDataCheckbox);
            this.grpRequired.Controls.Add(this.Operator);
            this.grpRequired.Controls.Add(this.label2);
            this.grpRequired.Controls.Add(this.ThresholdText);
            this.grpRequired.Controls.Add(this.label3);
            this.grpRequired.Location = new System.Drawing.Point(14, 14);
            this.grpRequired.Name = "grpRequired";
            this.grpRequired.Size = new System.Drawing.Size(277, 195);
            this.grpRequired.TabIndex = 0;
            this.grpRequired.TabStop = false;
            this.grpRequired.Text = "Threshold Settings";
            // ProcessAbsoluteDataCheckbox
            this.ProcessAbsoluteDataCheckbox.AutoSize = true;
            this.ProcessAbsoluteDataCheckbox.Location = new System.Drawing.Point(16, 72);
            this.ProcessAbsoluteDataCheckbox.Name = "ProcessAbsoluteDataCheckbox";
            this.ProcessAbsoluteDataCheckbox.Size = new System.Drawing.Size(153, 0x11);
            this.ProcessAbsoluteDataCheckbox.TabIndex = 4;
            this.ProcessAbsoluteDataCheckbox.Text = "Process absolute value";
            this.ProcessAbsoluteDataCheckbox.UseVisualStyleBackColor = true;
            this.ProcessAbsoluteDataCheckbox.CheckedChanged += 
                new EventHandler(this.PropertyValueChanged_Checkbox);
            // Operator
            this.Operator.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Operator.FormattingEnabled = true;
            this.Operator.Location = new System.Drawing.Point(120, 43);
            this.Operator.Name = "Operator";
            this.Operator.Size = new System.Drawing.Size(0x8f, 0x15);
            this.Operator.TabIndex = 3;
            this.Operator.SelectedIndexChanged +=
                new EventHandler(this.PropertyValueChanged);
            this.Operator.Validating += 
                new CancelEventHandler(this.DataSource_Validating);
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0x3f, 0x2e);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x33, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Condition:";
            // ThresholdText
            this.ThresholdText.Location = new System.Drawing.Point(120, 17);
            this.ThresholdText.Name = "ThresholdText";
            this.ThresholdText.Size = new System.Drawing.Size(0x8f, 20);
            this.ThresholdText.TabIndex = 1;
            this.ThresholdText.TextChanged += 
                new EventHandler(this.PropertyValueChanged);
            this.ThresholdText.Validating += 
                new CancelEventHandler(this.DataSource_Validating);
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x65, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Signal threshold:";

            // grpMarker
            this.grpMarker.Controls.Add(this.label10);
            this.grpMarker.Controls.Add(this.label12);
            this.grpMarker.Controls.Add(this.RequireExamText);
            this.grpMarker.Controls.Add(this.label11);
            this.grpMarker.Controls.Add(this.label13);
            this.grpMarker.Controls.Add(this.RequireDiffFieldText);
            this.grpMarker.Controls.Add(this.MarkerTypeCombo);
            this.grpMarker.Controls.Add(this.MarkerTypeLabel);
            this.grpMarker.Controls.Add(this.label1);
            this.grpMarker.Controls.Add(this.label5);
            this.grpMarker.Controls.Add(this.MaximumDurationText);
            this.grpMarker.Controls.Add(this.label6);
            this.grpMarker.Controls.Add(this.label7);
            this.grpMarker.Controls.Add(this.JoinIntervalText);
            this.grpMarker.Controls.Add(this.label8);
            this.grpMarker.Controls.Add(this.label9);
            this.grpMarker.Controls.Add(this.MinimumDurationText);
            this.grpMarker.Location = new System.Drawing.Point(0x129, 14);
            this.grpMarker.Name = "grpMarker";
            this.grpMarker.Size = new System.Drawing.Size(277, 195);
            this.grpMarker.TabIndex = 1;
            this.grpMarker.TabStop = false;
            this.grpMarker.Text = "Marker Settings";
            // MarkerTypeCombo
            this.MarkerTypeCombo.FormattingEnabled = true;
            this.MarkerTypeCombo.Location = new System.Drawing.Point(0x70, 95);
            this.MarkerTypeCombo.Name = "MarkerTypeCombo";
            this.MarkerTypeCombo.Size = new System.Drawing.Size(0x97, 0x15);
            this.MarkerTypeCombo.TabIndex = 10;
            this.MarkerTypeCombo.SelectedIndexChanged += 
                new EventHandler(this.PropertyValueChanged);
            this.MarkerTypeCombo.TextUpdate += 
                new EventHandler(this.PropertyValueChanged);
            this.MarkerTypeCombo.Validating += 
                new CancelEventHandler(this.DataSource_Validating);
            // MarkerTypeLabel
            this.MarkerTypeLabel.AutoSize = true;
            this.MarkerTypeLabel.Location = new System.Drawing.Point(0x16, 98);
            this.MarkerTypeLabel.Name = "MarkerTypeLabel";
            this.MarkerTypeLabel.Size = new System.Drawing.Size(0x54, 13);
            this.MarkerTypeLabel.TabIndex = 9;
            this.MarkerTypeLabel.Text = "Marker type:";
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0xb9, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "secs.";
            // label5
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 46);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Maximum duration:";
            // MaximumDurationText
            this.MaximumDurationText.Location = new System.Drawing.Point(0x70, 43);
            this.MaximumDurationText.Name = "MaximumDurationText";
            this.MaximumDurationText.Size = new System.Drawing.Size(0x43, 20);
            this.MaximumDurationText.TabIndex = 4;
            this.MaximumDurationText.TextChanged += 
                new EventHandler(this.PropertyValueChanged);
            this.MaximumDurationText.Validating += 
                new CancelEventHandler(this.DataSource_Validating);
            // label6
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(0xb9, 0x48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "secs.";
            // label7
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(39, 0x48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Merge interval:";
            // JoinIntervalText
            this.JoinIntervalText.Location = new System.Drawing.Point(0x70, 0x45);
            this.JoinIntervalText.Name = "JoinIntervalText";
            this.JoinIntervalText.Size = new System.Drawing.Size(0x43, 20);
            this.JoinIntervalText.TabIndex = 7;
            this.JoinIntervalText.TextChanged += 
                new EventHandler(this.PropertyValueChanged);
            this.JoinIntervalText.Validating += 
                new CancelEventHandler(this.DataSource_Validating);
            // label8
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(0xb9, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(47, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "secs.";
            // label9
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 20);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(94, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Expand markers:";
            // MinimumDurationText
            this.MinimumDurationText.Location = new System.Drawing.Point(0x70, 17);
            this.MinimumDurationText.Name = "MinimumDurationText";
            this.MinimumDurationText.Size = new System.Drawing.Size(0x43, 20);
            this.MinimumDurationText.TabIndex = 1;
            this.MinimumDurationText.TextChanged += 
                new EventHandler(this.PropertyValueChanged);
            this.MinimumDurationText.Validating += 
                new CancelEventHandler(this.DataSource_Validating);
            // label10
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(0xb9, 151);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "secs.";
            // label12
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 151);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(90, 13);
            this.label12.TabIndex = 14;
            this.label12.Text = "Append duration:";
            // RequireExamText
            this.RequireExamText.Location = new System.Drawing.Point(112, 148);
            this.RequireExamText.Name = "RequireDiffFieldText";
            this.RequireExamText.Size = new System.Drawing.Size(0x43, 20);
            this.RequireExamText.TabIndex = 15;
            this.RequireExamText.TextChanged += 
                new EventHandler(this.PropertyValueChanged);
            // label11
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(0xb9, 125);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(47, 13);
            this.label11.TabIndex = 13;
            this.label11.Text = "secs.";
            // label13
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(13, 125);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(93, 13);
            this.label13.TabIndex = 11;
            this.label13.Text = "Prepend duration:";
            // RequireDiffFieldText
            this.RequireDiffFieldText.Location = new System.Drawing.Point(112, 122);
            this.RequireDiffFieldText.Name = "RequireDiffFieldText";
            this.RequireDiffFieldText.Size = new System.Drawing.Size(0x43, 20);
            this.RequireDiffFieldText.TabIndex = 12;
            this.RequireDiffFieldText.TextChanged += 
                new EventHandler(this.PropertyValueChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grpMarker);
            this.Controls.Add(this.grpRequired);
            this.Name = "GenericAmplitudeDetectorPage";
            this.Size = new System.Drawing.Size(0x24b, 0xd4);
            this.grpRequired.ResumeLayout(false);
            this.grpRequired.PerformLayout();
            this.grpMarker.ResumeLayout(false);
            this.grpMarker.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

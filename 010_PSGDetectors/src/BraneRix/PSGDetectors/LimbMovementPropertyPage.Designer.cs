namespace BraneRix.PSGDetectors
{
    partial class LimbMovementPropertyPage
    {
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> Clean up any resources being used. </summary>
        /// <param  name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
        private void InitializeComponent()
        {
            this._TimeConstraintsGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._MaxDurUnitLabel = new System.Windows.Forms.Label();
            this._MinDurLabel = new System.Windows.Forms.Label();
            this._MinDurUnitLabel = new System.Windows.Forms.Label();
            this._JoinTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._JoinUnitLabel = new System.Windows.Forms.Label();
            this._MaxDurLabel = new System.Windows.Forms.Label();
            this._JoinLabel = new System.Windows.Forms.Label();
            this._MinDurTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._MaxDurTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._ThresholdBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._DurationLabel = new System.Windows.Forms.Label();
            this._OffsetTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._OffsetLabel = new System.Windows.Forms.Label();
            this._DistanceCombo = new System.Windows.Forms.ComboBox();
            this._OnsetTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._DistanceLabel = new System.Windows.Forms.Label();
            this._OnsetLabel = new System.Windows.Forms.Label();
            this._CMLabel = new System.Windows.Forms.Label();
            this._TimesLabel = new System.Windows.Forms.Label();
            this._MaxAmpLabel = new System.Windows.Forms.Label();
            this._MaxAmpTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._MaxAmpUnitLabel = new System.Windows.Forms.Label();
            this._PLMGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._MaxIntUnitLabel = new System.Windows.Forms.Label();
            this._MinIntTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._MaxIntLabel = new System.Windows.Forms.Label();
            this._MinIntLabel = new System.Windows.Forms.Label();
            this._MinIntUnitLabel = new System.Windows.Forms.Label();
            this._MinNumLabel = new System.Windows.Forms.Label();
            this._MinNumTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._MaxIntTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._MovementCheckBox = new System.Windows.Forms.CheckBox();
            this._SerialCheckBox = new System.Windows.Forms.CheckBox();
            this.joinForSinglePLMCheckBox = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._TimeConstraintsGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._ThresholdBox.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this._PLMGroupBox.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TimeConstraintsGroupBox
            // 
            this._TimeConstraintsGroupBox.AutoSize = true;
            this._TimeConstraintsGroupBox.Controls.Add(this.tableLayoutPanel1);
            this._TimeConstraintsGroupBox.Location = new System.Drawing.Point(3, 3);
            this._TimeConstraintsGroupBox.Name = "_TimeConstraintsGroupBox";
            this._TimeConstraintsGroupBox.Size = new System.Drawing.Size(225, 119);
            this._TimeConstraintsGroupBox.TabIndex = 0;
            this._TimeConstraintsGroupBox.TabStop = false;
            this._TimeConstraintsGroupBox.Text = "Time constraints:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._MaxDurUnitLabel, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this._MinDurLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._MinDurUnitLabel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._JoinTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._JoinUnitLabel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._MaxDurLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._JoinLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._MinDurTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._MaxDurTextBox, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 22);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(213, 78);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _MaxDurUnitLabel
            // 
            this._MaxDurUnitLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MaxDurUnitLabel.AutoSize = true;
            this._MaxDurUnitLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MaxDurUnitLabel.Location = new System.Drawing.Point(163, 58);
            this._MaxDurUnitLabel.Name = "_MaxDurUnitLabel";
            this._MaxDurUnitLabel.Size = new System.Drawing.Size(47, 13);
            this._MaxDurUnitLabel.TabIndex = 8;
            this._MaxDurUnitLabel.Text = "seconds";
            this._MaxDurUnitLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _MinDurLabel
            // 
            this._MinDurLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._MinDurLabel.AutoSize = true;
            this._MinDurLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MinDurLabel.Location = new System.Drawing.Point(6, 6);
            this._MinDurLabel.Name = "_MinDurLabel";
            this._MinDurLabel.Size = new System.Drawing.Size(94, 13);
            this._MinDurLabel.TabIndex = 0;
            this._MinDurLabel.Text = "Minimum duration:";
            this._MinDurLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _MinDurUnitLabel
            // 
            this._MinDurUnitLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MinDurUnitLabel.AutoSize = true;
            this._MinDurUnitLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MinDurUnitLabel.Location = new System.Drawing.Point(163, 32);
            this._MinDurUnitLabel.Name = "_MinDurUnitLabel";
            this._MinDurUnitLabel.Size = new System.Drawing.Size(47, 13);
            this._MinDurUnitLabel.TabIndex = 5;
            this._MinDurUnitLabel.Text = "seconds";
            this._MinDurUnitLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _JoinTextBox
            // 
            this._JoinTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._JoinTextBox.Location = new System.Drawing.Point(106, 55);
            this._JoinTextBox.Name = "_JoinTextBox";
            this._JoinTextBox.Size = new System.Drawing.Size(51, 20);
            this._JoinTextBox.TabIndex = 7;
            this._JoinTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._JoinTextBox.TextChanged += new System.EventHandler(this.MarkerControl_Value_TextChanged);
            // 
            // _JoinUnitLabel
            // 
            this._JoinUnitLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._JoinUnitLabel.AutoSize = true;
            this._JoinUnitLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._JoinUnitLabel.Location = new System.Drawing.Point(163, 6);
            this._JoinUnitLabel.Name = "_JoinUnitLabel";
            this._JoinUnitLabel.Size = new System.Drawing.Size(47, 13);
            this._JoinUnitLabel.TabIndex = 2;
            this._JoinUnitLabel.Text = "seconds";
            this._JoinUnitLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _MaxDurLabel
            // 
            this._MaxDurLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._MaxDurLabel.AutoSize = true;
            this._MaxDurLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MaxDurLabel.Location = new System.Drawing.Point(3, 32);
            this._MaxDurLabel.Name = "_MaxDurLabel";
            this._MaxDurLabel.Size = new System.Drawing.Size(97, 13);
            this._MaxDurLabel.TabIndex = 3;
            this._MaxDurLabel.Text = "Maximum duration:";
            this._MaxDurLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _JoinLabel
            // 
            this._JoinLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._JoinLabel.AutoSize = true;
            this._JoinLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._JoinLabel.Location = new System.Drawing.Point(33, 58);
            this._JoinLabel.Name = "_JoinLabel";
            this._JoinLabel.Size = new System.Drawing.Size(67, 13);
            this._JoinLabel.TabIndex = 6;
            this._JoinLabel.Text = "Join interval:";
            this._JoinLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _MinDurTextBox
            // 
            this._MinDurTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MinDurTextBox.Location = new System.Drawing.Point(106, 3);
            this._MinDurTextBox.Name = "_MinDurTextBox";
            this._MinDurTextBox.Size = new System.Drawing.Size(51, 20);
            this._MinDurTextBox.TabIndex = 1;
            this._MinDurTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._MinDurTextBox.TextChanged += new System.EventHandler(this.MarkerControl_Value_TextChanged);
            // 
            // _MaxDurTextBox
            // 
            this._MaxDurTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MaxDurTextBox.Location = new System.Drawing.Point(106, 29);
            this._MaxDurTextBox.Name = "_MaxDurTextBox";
            this._MaxDurTextBox.Size = new System.Drawing.Size(51, 20);
            this._MaxDurTextBox.TabIndex = 4;
            this._MaxDurTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._MaxDurTextBox.TextChanged += new System.EventHandler(this.MarkerControl_Value_TextChanged);
            // 
            // _ThresholdBox
            // 
            this._ThresholdBox.AutoSize = true;
            this._ThresholdBox.Controls.Add(this.tableLayoutPanel2);
            this._ThresholdBox.Location = new System.Drawing.Point(234, 3);
            this._ThresholdBox.Name = "_ThresholdBox";
            this._ThresholdBox.Size = new System.Drawing.Size(271, 166);
            this._ThresholdBox.TabIndex = 1;
            this._ThresholdBox.TabStop = false;
            this._ThresholdBox.Text = "Detection thresholds:";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this._DurationLabel, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this._OffsetTextBox, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this._OffsetLabel, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this._DistanceCombo, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._OnsetTextBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this._DistanceLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._OnsetLabel, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._CMLabel, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this._TimesLabel, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this._MaxAmpLabel, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this._MaxAmpTextBox, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this._MaxAmpUnitLabel, 2, 3);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 22);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(259, 125);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // _DurationLabel
            // 
            this._DurationLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._DurationLabel.AutoSize = true;
            this._DurationLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._DurationLabel.Location = new System.Drawing.Point(209, 33);
            this._DurationLabel.Name = "_DurationLabel";
            this._DurationLabel.Size = new System.Drawing.Size(20, 13);
            this._DurationLabel.TabIndex = 4;
            this._DurationLabel.Text = "μV";
            this._DurationLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _OffsetTextBox
            // 
            this._OffsetTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._OffsetTextBox.Location = new System.Drawing.Point(152, 56);
            this._OffsetTextBox.Name = "_OffsetTextBox";
            this._OffsetTextBox.Size = new System.Drawing.Size(51, 20);
            this._OffsetTextBox.TabIndex = 6;
            this._OffsetTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._OffsetTextBox.TextChanged += new System.EventHandler(this.MarkerControl_Value_TextChanged);
            // 
            // _OffsetLabel
            // 
            this._OffsetLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._OffsetLabel.AutoSize = true;
            this._OffsetLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._OffsetLabel.Location = new System.Drawing.Point(58, 59);
            this._OffsetLabel.Name = "_OffsetLabel";
            this._OffsetLabel.Size = new System.Drawing.Size(88, 13);
            this._OffsetLabel.TabIndex = 5;
            this._OffsetLabel.Text = "Offset threshold:";
            this._OffsetLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _DistanceCombo
            // 
            this._DistanceCombo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel2.SetColumnSpan(this._DistanceCombo, 2);
            this._DistanceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DistanceCombo.FormattingEnabled = true;
            this._DistanceCombo.Location = new System.Drawing.Point(152, 3);
            this._DistanceCombo.Name = "_DistanceCombo";
            this._DistanceCombo.Size = new System.Drawing.Size(104, 21);
            this._DistanceCombo.TabIndex = 1;
            this._DistanceCombo.SelectedIndexChanged += new System.EventHandler(this._DistanceCombo_SelectedIndexChanged);
            this._DistanceCombo.TextChanged += new System.EventHandler(this.MarkerControl_Value_TextChanged);
            // 
            // _OnsetTextBox
            // 
            this._OnsetTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._OnsetTextBox.Location = new System.Drawing.Point(152, 30);
            this._OnsetTextBox.Name = "_OnsetTextBox";
            this._OnsetTextBox.Size = new System.Drawing.Size(51, 20);
            this._OnsetTextBox.TabIndex = 3;
            this._OnsetTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._OnsetTextBox.TextChanged += new System.EventHandler(this.MarkerControl_Value_TextChanged);
            // 
            // _DistanceLabel
            // 
            this._DistanceLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._DistanceLabel.AutoSize = true;
            this._DistanceLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._DistanceLabel.Location = new System.Drawing.Point(62, 7);
            this._DistanceLabel.Name = "_DistanceLabel";
            this._DistanceLabel.Size = new System.Drawing.Size(84, 13);
            this._DistanceLabel.TabIndex = 0;
            this._DistanceLabel.Text = "Threshold type:";
            this._DistanceLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _OnsetLabel
            // 
            this._OnsetLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._OnsetLabel.AutoSize = true;
            this._OnsetLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._OnsetLabel.Location = new System.Drawing.Point(58, 33);
            this._OnsetLabel.Name = "_OnsetLabel";
            this._OnsetLabel.Size = new System.Drawing.Size(88, 13);
            this._OnsetLabel.TabIndex = 2;
            this._OnsetLabel.Text = "Onset threshold:";
            this._OnsetLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _CMLabel
            // 
            this._CMLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._CMLabel.AutoSize = true;
            this._CMLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._CMLabel.Location = new System.Drawing.Point(209, 59);
            this._CMLabel.Name = "_CMLabel";
            this._CMLabel.Size = new System.Drawing.Size(20, 13);
            this._CMLabel.TabIndex = 7;
            this._CMLabel.Text = "μV";
            this._CMLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _TimesLabel
            // 
            this._TimesLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._TimesLabel.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this._TimesLabel, 3);
            this._TimesLabel.ForeColor = System.Drawing.Color.Gray;
            this._TimesLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._TimesLabel.Location = new System.Drawing.Point(8, 108);
            this._TimesLabel.Margin = new System.Windows.Forms.Padding(8, 0, 3, 0);
            this._TimesLabel.Name = "_TimesLabel";
            this._TimesLabel.Size = new System.Drawing.Size(10, 13);
            this._TimesLabel.TabIndex = 8;
            this._TimesLabel.Text = "X";
            // 
            // _MaxAmpLabel
            // 
            this._MaxAmpLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._MaxAmpLabel.AutoSize = true;
            this._MaxAmpLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MaxAmpLabel.Location = new System.Drawing.Point(3, 85);
            this._MaxAmpLabel.Name = "_MaxAmpLabel";
            this._MaxAmpLabel.Size = new System.Drawing.Size(143, 13);
            this._MaxAmpLabel.TabIndex = 5;
            this._MaxAmpLabel.Text = "Maximum allowed amplitude:";
            this._MaxAmpLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _MaxAmpTextBox
            // 
            this._MaxAmpTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MaxAmpTextBox.Location = new System.Drawing.Point(152, 82);
            this._MaxAmpTextBox.Name = "_MaxAmpTextBox";
            this._MaxAmpTextBox.Size = new System.Drawing.Size(51, 20);
            this._MaxAmpTextBox.TabIndex = 6;
            this._MaxAmpTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._MaxAmpTextBox.TextChanged += new System.EventHandler(this.MarkerControl_Value_TextChanged);
            // 
            // _MaxAmpUnitLabel
            // 
            this._MaxAmpUnitLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MaxAmpUnitLabel.AutoSize = true;
            this._MaxAmpUnitLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MaxAmpUnitLabel.Location = new System.Drawing.Point(209, 85);
            this._MaxAmpUnitLabel.Name = "_MaxAmpUnitLabel";
            this._MaxAmpUnitLabel.Size = new System.Drawing.Size(20, 13);
            this._MaxAmpUnitLabel.TabIndex = 7;
            this._MaxAmpUnitLabel.Text = "μV";
            this._MaxAmpUnitLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _PLMGroupBox
            // 
            this._PLMGroupBox.AutoSize = true;
            this._PLMGroupBox.Controls.Add(this.tableLayoutPanel3);
            this._PLMGroupBox.Location = new System.Drawing.Point(3, 3);
            this._PLMGroupBox.Name = "_PLMGroupBox";
            this._PLMGroupBox.Size = new System.Drawing.Size(254, 145);
            this._PLMGroupBox.TabIndex = 0;
            this._PLMGroupBox.TabStop = false;
            this._PLMGroupBox.Text = "Leg movement constraints:";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this._MaxIntUnitLabel, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this._MinNumLabel, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this._MinIntUnitLabel, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this._MaxIntTextBox, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this._MinIntLabel, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this._MaxIntLabel, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this._MinNumTextBox, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this._MinIntTextBox, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.joinForSinglePLMCheckBox, 0, 3);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(6, 22);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(242, 104);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // _MaxIntUnitLabel
            // 
            this._MaxIntUnitLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MaxIntUnitLabel.AutoSize = true;
            this._MaxIntUnitLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MaxIntUnitLabel.Location = new System.Drawing.Point(192, 58);
            this._MaxIntUnitLabel.Name = "_MaxIntUnitLabel";
            this._MaxIntUnitLabel.Size = new System.Drawing.Size(47, 13);
            this._MaxIntUnitLabel.TabIndex = 7;
            this._MaxIntUnitLabel.Text = "seconds";
            this._MaxIntUnitLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _MinIntTextBox
            // 
            this._MinIntTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MinIntTextBox.Location = new System.Drawing.Point(135, 29);
            this._MinIntTextBox.Name = "_MinIntTextBox";
            this._MinIntTextBox.Size = new System.Drawing.Size(51, 20);
            this._MinIntTextBox.TabIndex = 3;
            this._MinIntTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._MinIntTextBox.TextChanged += new System.EventHandler(this.MarkerControl_Value_TextChanged);
            // 
            // _MaxIntLabel
            // 
            this._MaxIntLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._MaxIntLabel.AutoSize = true;
            this._MaxIntLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MaxIntLabel.Location = new System.Drawing.Point(37, 58);
            this._MaxIntLabel.Name = "_MaxIntLabel";
            this._MaxIntLabel.Size = new System.Drawing.Size(92, 13);
            this._MaxIntLabel.TabIndex = 5;
            this._MaxIntLabel.Text = "Maximum interval:";
            this._MaxIntLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _MinIntLabel
            // 
            this._MinIntLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._MinIntLabel.AutoSize = true;
            this._MinIntLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MinIntLabel.Location = new System.Drawing.Point(40, 32);
            this._MinIntLabel.Name = "_MinIntLabel";
            this._MinIntLabel.Size = new System.Drawing.Size(89, 13);
            this._MinIntLabel.TabIndex = 2;
            this._MinIntLabel.Text = "Minimum interval:";
            this._MinIntLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _MinIntUnitLabel
            // 
            this._MinIntUnitLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MinIntUnitLabel.AutoSize = true;
            this._MinIntUnitLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MinIntUnitLabel.Location = new System.Drawing.Point(192, 32);
            this._MinIntUnitLabel.Name = "_MinIntUnitLabel";
            this._MinIntUnitLabel.Size = new System.Drawing.Size(47, 13);
            this._MinIntUnitLabel.TabIndex = 4;
            this._MinIntUnitLabel.Text = "seconds";
            this._MinIntUnitLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _MinNumLabel
            // 
            this._MinNumLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._MinNumLabel.AutoSize = true;
            this._MinNumLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MinNumLabel.Location = new System.Drawing.Point(3, 6);
            this._MinNumLabel.Name = "_MinNumLabel";
            this._MinNumLabel.Size = new System.Drawing.Size(126, 13);
            this._MinNumLabel.TabIndex = 0;
            this._MinNumLabel.Text = "seconds";
            this._MinNumLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _MinNumTextBox
            // 
            this._MinNumTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MinNumTextBox.Location = new System.Drawing.Point(135, 3);
            this._MinNumTextBox.Name = "_MinNumTextBox";
            this._MinNumTextBox.Size = new System.Drawing.Size(51, 20);
            this._MinNumTextBox.TabIndex = 1;
            this._MinNumTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._MinNumTextBox.TextChanged += new System.EventHandler(this.MarkerControl_Value_TextChanged);
            // 
            // _MaxIntTextBox
            // 
            this._MaxIntTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MaxIntTextBox.Location = new System.Drawing.Point(135, 55);
            this._MaxIntTextBox.Name = "_MaxIntTextBox";
            this._MaxIntTextBox.Size = new System.Drawing.Size(51, 20);
            this._MaxIntTextBox.TabIndex = 6;
            this._MaxIntTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._MaxIntTextBox.TextChanged += new System.EventHandler(this.MarkerControl_Value_TextChanged);
            // 
            // _MovementCheckBox
            // 
            this._MovementCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._MovementCheckBox.AutoSize = true;
            this._MovementCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._MovementCheckBox.Location = new System.Drawing.Point(24, 353);
            this._MovementCheckBox.Name = "_MovementCheckBox";
            this._MovementCheckBox.Size = new System.Drawing.Size(188, 17);
            this._MovementCheckBox.TabIndex = 2;
            this._MovementCheckBox.Text = "Exclude marker during movements";
            this._MovementCheckBox.UseVisualStyleBackColor = true;
            this._MovementCheckBox.CheckedChanged += new System.EventHandler(this.MarkerControl_Value_ValueChanged);
            // 
            // _SerialCheckBox
            // 
            this._SerialCheckBox.AutoSize = true;
            this._SerialCheckBox.Location = new System.Drawing.Point(-15, -15);
            this._SerialCheckBox.Name = "_SerialCheckBox";
            this._SerialCheckBox.Size = new System.Drawing.Size(80, 17);
            this._SerialCheckBox.TabIndex = 3;
            this._SerialCheckBox.Text = "_SerialCheckBox";
            this._SerialCheckBox.UseVisualStyleBackColor = true;
            // 
            // joinForSinglePLMCheckBox
            // 
            this.joinForSinglePLMCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.joinForSinglePLMCheckBox.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.joinForSinglePLMCheckBox, 3);
            this.joinForSinglePLMCheckBox.Location = new System.Drawing.Point(3, 84);
            this.joinForSinglePLMCheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.joinForSinglePLMCheckBox.Name = "joinForSinglePLMCheckBox";
            this.joinForSinglePLMCheckBox.Size = new System.Drawing.Size(174, 17);
            this.joinForSinglePLMCheckBox.TabIndex = 8;
            this.joinForSinglePLMCheckBox.Text = "Join for a single PLM episode";
            this.joinForSinglePLMCheckBox.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this._TimeConstraintsGroupBox);
            this.flowLayoutPanel1.Controls.Add(this._ThresholdBox);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 13);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(508, 172);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this._PLMGroupBox);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(12, 188);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(266, 153);
            this.flowLayoutPanel2.TabIndex = 1;
            // 
            // LimbMovementPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SerialCheckBox);
            this.Controls.Add(this._MovementCheckBox);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "LimbMovementPropertyPage";
            this.Size = new System.Drawing.Size(658, 373);
            this.Load += new System.EventHandler(this.ConfigureProperty);
            this._TimeConstraintsGroupBox.ResumeLayout(false);
            this._TimeConstraintsGroupBox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._ThresholdBox.ResumeLayout(false);
            this._ThresholdBox.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this._PLMGroupBox.ResumeLayout(false);
            this._PLMGroupBox.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox _TimeConstraintsGroupBox;
        private System.Windows.Forms.Label _MaxDurLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _MinDurTextBox;
        private System.Windows.Forms.Label _MinDurLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _MaxDurTextBox;
        private System.Windows.Forms.Label _MaxDurUnitLabel;
        private System.Windows.Forms.Label _MinDurUnitLabel;
        private System.Windows.Forms.GroupBox _ThresholdBox;
        private System.Windows.Forms.Label _OnsetLabel;
        private System.Windows.Forms.ComboBox _DistanceCombo;
        private System.Windows.Forms.Label _DistanceLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _OnsetTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox _MaxAmpTextBox;
        private System.Windows.Forms.Label _MaxAmpLabel;
        private System.Windows.Forms.GroupBox _PLMGroupBox;
        private System.Windows.Forms.Label _MaxAmpUnitLabel;
        private System.Windows.Forms.Label _JoinUnitLabel;
        private System.Windows.Forms.Label _JoinLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _JoinTextBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label _MaxIntUnitLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _MinIntTextBox;
        private System.Windows.Forms.Label _MaxIntLabel;
        private System.Windows.Forms.Label _MinIntLabel;
        private System.Windows.Forms.Label _MinIntUnitLabel;
        private System.Windows.Forms.Label _MinNumLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _MinNumTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox _MaxIntTextBox;
        private System.Windows.Forms.CheckBox _MovementCheckBox;
        private System.Windows.Forms.CheckBox _SerialCheckBox;
        private System.Windows.Forms.CheckBox joinForSinglePLMCheckBox;
        private System.Windows.Forms.Label _DurationLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _OffsetTextBox;
        private System.Windows.Forms.Label _OffsetLabel;
        private System.Windows.Forms.Label _CMLabel;
        private System.Windows.Forms.Label _TimesLabel;
    }
}

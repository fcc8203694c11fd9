namespace Lorvitor.DetectorUI.BradyTachyCardia
{
    partial class BradyTachyCardiaPropertyPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.grpTachyCardia = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtTachyThreshold = new System.Windows.Forms.TextBox();
            this.lblTachyCardiaMinimumDurationUnits = new System.Windows.Forms.Label();
            this.txtTachyCardiaMinimumInterval = new System.Windows.Forms.TextBox();
            this.lblTachyThresholdUnits = new System.Windows.Forms.Label();
            this.txtTachyCardiaMinimumDuration = new System.Windows.Forms.TextBox();
            this.lblTachyCardiaMinimumIntervalUnits = new System.Windows.Forms.Label();
            this.grpBradycardia = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.txtBradyCardiaMinimumDuration = new System.Windows.Forms.TextBox();
            this.txtBradyCardiaMinimumInterval = new System.Windows.Forms.TextBox();
            this.txtBradyThreshold = new System.Windows.Forms.TextBox();
            this.lblBradyCardiaMinimumDurationUnits = new System.Windows.Forms.Label();
            this.lblBradyThresholdUnits = new System.Windows.Forms.Label();
            this.lblBradyCardiaMinimumIntervalUnits = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.grpTachyCardia.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.grpBradycardia.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpTachyCardia
            // 
            this.grpTachyCardia.AutoSize = true;
            this.grpTachyCardia.Controls.Add(this.tableLayoutPanel1);
            this.grpTachyCardia.Location = new System.Drawing.Point(253, 3);
            this.grpTachyCardia.Name = StringDecoder.bi(-860326478);
            this.grpTachyCardia.Size = new System.Drawing.Size(250, 111);
            this.grpTachyCardia.TabIndex = 0;
            this.grpTachyCardia.TabStop = false;
            this.grpTachyCardia.Text = StringDecoder.bi(-860327580);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.txtTachyThreshold, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTachyCardiaMinimumDurationUnits, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtTachyCardiaMinimumInterval, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblTachyThresholdUnits, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtTachyCardiaMinimumDuration, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTachyCardiaMinimumIntervalUnits, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 14);
            this.tableLayoutPanel1.Name = StringDecoder.bi(-860326540);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(232, 78);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // txtTachyThreshold
            // 
            this.txtTachyThreshold.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtTachyThreshold.Location = new System.Drawing.Point(129, 55);
            this.txtTachyThreshold.Name = StringDecoder.bi(-860327566);
            this.txtTachyThreshold.Size = new System.Drawing.Size(100, 20);
            this.txtTachyThreshold.TabIndex = 5;
            this.txtTachyThreshold.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // lblTachyCardiaMinimumDurationUnits
            // 
            this.lblTachyCardiaMinimumDurationUnits.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTachyCardiaMinimumDurationUnits.AutoSize = true;
            this.lblTachyCardiaMinimumDurationUnits.Font = new System.Drawing.Font(StringDecoder.bi(-860326790), 8.25F);
            this.lblTachyCardiaMinimumDurationUnits.Location = new System.Drawing.Point(3, 6);
            this.lblTachyCardiaMinimumDurationUnits.Name = StringDecoder.bi(-860326421);
            this.lblTachyCardiaMinimumDurationUnits.Size = new System.Drawing.Size(120, 13);
            this.lblTachyCardiaMinimumDurationUnits.TabIndex = 0;
            this.lblTachyCardiaMinimumDurationUnits.Text = StringDecoder.bi(-860327594);
            // 
            // txtTachyCardiaMinimumInterval
            // 
            this.txtTachyCardiaMinimumInterval.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtTachyCardiaMinimumInterval.Location = new System.Drawing.Point(129, 29);
            this.txtTachyCardiaMinimumInterval.Name = StringDecoder.bi(-860327768);
            this.txtTachyCardiaMinimumInterval.Size = new System.Drawing.Size(100, 20);
            this.txtTachyCardiaMinimumInterval.TabIndex = 3;
            this.txtTachyCardiaMinimumInterval.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // lblTachyThresholdUnits
            // 
            this.lblTachyThresholdUnits.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTachyThresholdUnits.AutoSize = true;
            this.lblTachyThresholdUnits.Font = new System.Drawing.Font(StringDecoder.bi(-860326790), 8.25F);
            this.lblTachyThresholdUnits.Location = new System.Drawing.Point(37, 58);
            this.lblTachyThresholdUnits.Name = StringDecoder.bi(-860326784);
            this.lblTachyThresholdUnits.Size = new System.Drawing.Size(86, 13);
            this.lblTachyThresholdUnits.TabIndex = 4;
            this.lblTachyThresholdUnits.Text = StringDecoder.bi(-860327798);
            // 
            // txtTachyCardiaMinimumDuration
            // 
            this.txtTachyCardiaMinimumDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtTachyCardiaMinimumDuration.Location = new System.Drawing.Point(129, 3);
            this.txtTachyCardiaMinimumDuration.Name = StringDecoder.bi(-860327709);
            this.txtTachyCardiaMinimumDuration.Size = new System.Drawing.Size(100, 20);
            this.txtTachyCardiaMinimumDuration.TabIndex = 2;
            this.txtTachyCardiaMinimumDuration.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // lblTachyCardiaMinimumIntervalUnits
            // 
            this.lblTachyCardiaMinimumIntervalUnits.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTachyCardiaMinimumIntervalUnits.AutoSize = true;
            this.lblTachyCardiaMinimumIntervalUnits.Font = new System.Drawing.Font(StringDecoder.bi(-860326790), 8.25F);
            this.lblTachyCardiaMinimumIntervalUnits.Location = new System.Drawing.Point(8, 32);
            this.lblTachyCardiaMinimumIntervalUnits.Name = StringDecoder.bi(-860326613);
            this.lblTachyCardiaMinimumIntervalUnits.Size = new System.Drawing.Size(115, 13);
            this.lblTachyCardiaMinimumIntervalUnits.TabIndex = 1;
            this.lblTachyCardiaMinimumIntervalUnits.Text = StringDecoder.bi(-860327739);
            // 
            // grpBradycardia
            // 
            this.grpBradycardia.AutoSize = true;
            this.grpBradycardia.Controls.Add(this.tableLayoutPanel2);
            this.grpBradycardia.Location = new System.Drawing.Point(3, 3);
            this.grpBradycardia.Name = StringDecoder.bi(-860326652);
            this.grpBradycardia.Size = new System.Drawing.Size(244, 111);
            this.grpBradycardia.TabIndex = 4;
            this.grpBradycardia.TabStop = false;
            this.grpBradycardia.Text = StringDecoder.bi(-860327897);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.txtBradyCardiaMinimumDuration, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtBradyCardiaMinimumInterval, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtBradyThreshold, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblBradyCardiaMinimumDurationUnits, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblBradyThresholdUnits, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblBradyCardiaMinimumIntervalUnits, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 14);
            this.tableLayoutPanel2.Name = StringDecoder.bi(-860327883);
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(232, 78);
            this.tableLayoutPanel2.TabIndex = 5;
            // 
            // txtBradyCardiaMinimumDuration
            // 
            this.txtBradyCardiaMinimumDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtBradyCardiaMinimumDuration.Location = new System.Drawing.Point(129, 3);
            this.txtBradyCardiaMinimumDuration.Name = StringDecoder.bi(-860327923);
            this.txtBradyCardiaMinimumDuration.Size = new System.Drawing.Size(100, 20);
            this.txtBradyCardiaMinimumDuration.TabIndex = 4;
            this.txtBradyCardiaMinimumDuration.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // txtBradyCardiaMinimumInterval
            // 
            this.txtBradyCardiaMinimumInterval.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtBradyCardiaMinimumInterval.Location = new System.Drawing.Point(129, 29);
            this.txtBradyCardiaMinimumInterval.Name = StringDecoder.bi(-860327825);
            this.txtBradyCardiaMinimumInterval.Size = new System.Drawing.Size(100, 20);
            this.txtBradyCardiaMinimumInterval.TabIndex = 5;
            this.txtBradyCardiaMinimumInterval.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // txtBradyThreshold
            // 
            this.txtBradyThreshold.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtBradyThreshold.Location = new System.Drawing.Point(129, 55);
            this.txtBradyThreshold.Name = StringDecoder.bi(-860327871);
            this.txtBradyThreshold.Size = new System.Drawing.Size(100, 20);
            this.txtBradyThreshold.TabIndex = 7;
            this.txtBradyThreshold.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // lblBradyCardiaMinimumDurationUnits
            // 
            this.lblBradyCardiaMinimumDurationUnits.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblBradyCardiaMinimumDurationUnits.AutoSize = true;
            this.lblBradyCardiaMinimumDurationUnits.Font = new System.Drawing.Font(StringDecoder.bi(-860326790), 8.25F);
            this.lblBradyCardiaMinimumDurationUnits.Location = new System.Drawing.Point(3, 6);
            this.lblBradyCardiaMinimumDurationUnits.Name = StringDecoder.bi(-860326683);
            this.lblBradyCardiaMinimumDurationUnits.Size = new System.Drawing.Size(120, 13);
            this.lblBradyCardiaMinimumDurationUnits.TabIndex = 0;
            this.lblBradyCardiaMinimumDurationUnits.Text = StringDecoder.bi(-860327594);
            // 
            // lblBradyThresholdUnits
            // 
            this.lblBradyThresholdUnits.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblBradyThresholdUnits.AutoSize = true;
            this.lblBradyThresholdUnits.Font = new System.Drawing.Font(StringDecoder.bi(-860326790), 8.25F);
            this.lblBradyThresholdUnits.Location = new System.Drawing.Point(37, 58);
            this.lblBradyThresholdUnits.Name = StringDecoder.bi(-860326580);
            this.lblBradyThresholdUnits.Size = new System.Drawing.Size(86, 13);
            this.lblBradyThresholdUnits.TabIndex = 6;
            this.lblBradyThresholdUnits.Text = StringDecoder.bi(-860327798);
            // 
            // lblBradyCardiaMinimumIntervalUnits
            // 
            this.lblBradyCardiaMinimumIntervalUnits.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblBradyCardiaMinimumIntervalUnits.AutoSize = true;
            this.lblBradyCardiaMinimumIntervalUnits.Font = new System.Drawing.Font(StringDecoder.bi(-860326790), 8.25F);
            this.lblBradyCardiaMinimumIntervalUnits.Location = new System.Drawing.Point(8, 32);
            this.lblBradyCardiaMinimumIntervalUnits.Name = StringDecoder.bi(-860326877);
            this.lblBradyCardiaMinimumIntervalUnits.Size = new System.Drawing.Size(115, 13);
            this.lblBradyCardiaMinimumIntervalUnits.TabIndex = 1;
            this.lblBradyCardiaMinimumIntervalUnits.Text = StringDecoder.bi(-860327739);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.grpBradycardia);
            this.flowLayoutPanel1.Controls.Add(this.grpTachyCardia);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(15, 13);
            this.flowLayoutPanel1.Name = StringDecoder.bi(-860326510);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(506, 117);
            this.flowLayoutPanel1.TabIndex = 5;
            // 
            // BradyTachyCardiaPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = StringDecoder.bi(-860327003);
            this.Size = new System.Drawing.Size(524, 133);
            this.grpTachyCardia.ResumeLayout(false);
            this.grpTachyCardia.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.grpBradycardia.ResumeLayout(false);
            this.grpBradycardia.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpTachyCardia;
        private System.Windows.Forms.Label lblTachyCardiaMinimumIntervalUnits;
        private System.Windows.Forms.Label lblTachyCardiaMinimumDurationUnits;
        private System.Windows.Forms.GroupBox grpBradycardia;
        private System.Windows.Forms.Label lblBradyCardiaMinimumIntervalUnits;
        private System.Windows.Forms.Label lblBradyCardiaMinimumDurationUnits;
        private System.Windows.Forms.TextBox txtTachyCardiaMinimumInterval;
        private System.Windows.Forms.TextBox txtTachyCardiaMinimumDuration;
        private System.Windows.Forms.TextBox txtBradyCardiaMinimumInterval;
        private System.Windows.Forms.TextBox txtBradyCardiaMinimumDuration;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.TextBox txtTachyThreshold;
        private System.Windows.Forms.Label lblTachyThresholdUnits;
        private System.Windows.Forms.TextBox txtBradyThreshold;
        private System.Windows.Forms.Label lblBradyThresholdUnits;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}

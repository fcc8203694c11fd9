namespace BraneRix.DataEngine.DerivedSignals.UI
{
    partial class FIrFilterEditor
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FIrFilterEditor));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._tapsTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._freqDescriptionLabel = new System.Windows.Forms.Label();
            this._signalWindowComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._cutoffLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._firstLabel = new System.Windows.Forms.Label();
            this._cutoffHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._secondLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._filterImage = new System.Windows.Forms.PictureBox();
            this._freqRangeLabel = new System.Windows.Forms.Label();
            this._filterLPButton = new System.Windows.Forms.RadioButton();
            this._filterHPButton = new System.Windows.Forms.RadioButton();
            this._filterBPButton = new System.Windows.Forms.RadioButton();
            this._filterBSButton = new System.Windows.Forms.RadioButton();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._filterImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel2);
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel2, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this._freqDescriptionLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._signalWindowComboBox, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._tapsTextBox);
            this.flowLayoutPanel2.Controls.Add(this.label2);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _tapsTextBox
            // 
            resources.ApplyResources(this._tapsTextBox, "_tapsTextBox");
            this._tapsTextBox.Name = "_tapsTextBox";
            this._tapsTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._tapsTextBox_Validating);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _freqDescriptionLabel
            // 
            resources.ApplyResources(this._freqDescriptionLabel, "_freqDescriptionLabel");
            this._freqDescriptionLabel.Name = "_freqDescriptionLabel";
            // 
            // _signalWindowComboBox
            // 
            this._signalWindowComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._signalWindowComboBox, "_signalWindowComboBox");
            this._signalWindowComboBox.MaximumSize = new System.Drawing.Size(106, 0);
            this._signalWindowComboBox.Name = "_signalWindowComboBox";
            this._signalWindowComboBox.SelectedIndexChanged += new System.EventHandler(this._signalWindowComboBox_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._cutoffLowTextBox);
            this.flowLayoutPanel1.Controls.Add(this._firstLabel);
            this.flowLayoutPanel1.Controls.Add(this._cutoffHighTextBox);
            this.flowLayoutPanel1.Controls.Add(this._secondLabel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _cutoffLowTextBox
            // 
            resources.ApplyResources(this._cutoffLowTextBox, "_cutoffLowTextBox");
            this._cutoffLowTextBox.Name = "_cutoffLowTextBox";
            this._cutoffLowTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._cutoffLowTextBox_Validating);
            // 
            // _firstLabel
            // 
            resources.ApplyResources(this._firstLabel, "_firstLabel");
            this._firstLabel.Name = "_firstLabel";
            // 
            // _cutoffHighTextBox
            // 
            resources.ApplyResources(this._cutoffHighTextBox, "_cutoffHighTextBox");
            this._cutoffHighTextBox.Name = "_cutoffHighTextBox";
            this._cutoffHighTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._cutoffHighTextBox_Validating);
            // 
            // _secondLabel
            // 
            resources.ApplyResources(this._secondLabel, "_secondLabel");
            this._secondLabel.Name = "_secondLabel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._filterImage, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._freqRangeLabel, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._filterLPButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._filterHPButton, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._filterBPButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._filterBSButton, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _filterImage
            // 
            this._filterImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._filterImage, "_filterImage");
            this._filterImage.Name = "_filterImage";
            this.tableLayoutPanel1.SetRowSpan(this._filterImage, 3);
            this._filterImage.TabStop = false;
            // 
            // _freqRangeLabel
            // 
            resources.ApplyResources(this._freqRangeLabel, "_freqRangeLabel");
            this._freqRangeLabel.Name = "_freqRangeLabel";
            // 
            // _filterLPButton
            // 
            resources.ApplyResources(this._filterLPButton, "_filterLPButton");
            this._filterLPButton.Name = "_filterLPButton";
            this._filterLPButton.TabStop = true;
            this._filterLPButton.UseVisualStyleBackColor = true;
            this._filterLPButton.CheckedChanged += new System.EventHandler(this.OnFilterChanged);
            // 
            // _filterHPButton
            // 
            resources.ApplyResources(this._filterHPButton, "_filterHPButton");
            this._filterHPButton.Name = "_filterHPButton";
            this._filterHPButton.TabStop = true;
            this._filterHPButton.UseVisualStyleBackColor = true;
            this._filterHPButton.CheckedChanged += new System.EventHandler(this.OnFilterChanged);
            // 
            // _filterBPButton
            // 
            resources.ApplyResources(this._filterBPButton, "_filterBPButton");
            this._filterBPButton.Name = "_filterBPButton";
            this._filterBPButton.TabStop = true;
            this._filterBPButton.UseVisualStyleBackColor = true;
            this._filterBPButton.CheckedChanged += new System.EventHandler(this.OnFilterChanged);
            // 
            // _filterBSButton
            // 
            resources.ApplyResources(this._filterBSButton, "_filterBSButton");
            this._filterBSButton.Name = "_filterBSButton";
            this._filterBSButton.TabStop = true;
            this._filterBSButton.UseVisualStyleBackColor = true;
            this._filterBSButton.CheckedChanged += new System.EventHandler(this.OnFilterChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // FIrFilterEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "FIrFilterEditor";
            this.Load += new System.EventHandler(this.FIrFilterEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._filterImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox _signalWindowComboBox;
        private System.Windows.Forms.Label label2;
        private BraneRix.UI.Forms.Controls.NumericTextBox _tapsTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton _filterLPButton;
        private System.Windows.Forms.PictureBox _filterImage;
        private System.Windows.Forms.RadioButton _filterBSButton;
        private System.Windows.Forms.Label _freqRangeLabel;
        private System.Windows.Forms.Label _secondLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _cutoffHighTextBox;
        private System.Windows.Forms.Label _firstLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _cutoffLowTextBox;
        private System.Windows.Forms.Label _freqDescriptionLabel;
        private System.Windows.Forms.RadioButton _filterHPButton;
        private System.Windows.Forms.RadioButton _filterBPButton;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}

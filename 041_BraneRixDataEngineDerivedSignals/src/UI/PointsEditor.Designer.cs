namespace BraneRix.DataEngine.DerivedSignals.UI
{
    partial class PointsEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointsEditor));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._synchronizeEpochsCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._epochDurationCombobox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._relativeCheckBox = new System.Windows.Forms.CheckBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._synchronizeEpochsCheckBox);
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _synchronizeEpochsCheckBox
            // 
            resources.ApplyResources(this._synchronizeEpochsCheckBox, "_synchronizeEpochsCheckBox");
            this._synchronizeEpochsCheckBox.Name = "_synchronizeEpochsCheckBox";
            this._synchronizeEpochsCheckBox.UseVisualStyleBackColor = true;
            this._synchronizeEpochsCheckBox.CheckedChanged += new System.EventHandler(this._synchronizeEpochsCheckBox_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._epochDurationCombobox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _epochDurationCombobox
            // 
            resources.ApplyResources(this._epochDurationCombobox, "_epochDurationCombobox");
            this._epochDurationCombobox.FormattingEnabled = true;
            this._epochDurationCombobox.Items.AddRange(new object[] {
            resources.GetString("_epochDurationCombobox.Items"),
            resources.GetString("_epochDurationCombobox.Items1"),
            resources.GetString("_epochDurationCombobox.Items2"),
            resources.GetString("_epochDurationCombobox.Items3"),
            resources.GetString("_epochDurationCombobox.Items4"),
            resources.GetString("_epochDurationCombobox.Items5"),
            resources.GetString("_epochDurationCombobox.Items6"),
            resources.GetString("_epochDurationCombobox.Items7"),
            resources.GetString("_epochDurationCombobox.Items8")});
            this._epochDurationCombobox.Name = "_epochDurationCombobox";
            this._epochDurationCombobox.Validating += new System.ComponentModel.CancelEventHandler(this._epochDurationCombobox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this._relativeCheckBox);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _relativeCheckBox
            // 
            resources.ApplyResources(this._relativeCheckBox, "_relativeCheckBox");
            this._relativeCheckBox.Name = "_relativeCheckBox";
            this._relativeCheckBox.UseVisualStyleBackColor = true;
            this._relativeCheckBox.CheckedChanged += new System.EventHandler(this._relativeCheckBox_CheckedChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // PointsEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "PointsEditor";
            this.Load += new System.EventHandler(this.PointsEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox _epochDurationCombobox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox _relativeCheckBox;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox _synchronizeEpochsCheckBox;
    }
}

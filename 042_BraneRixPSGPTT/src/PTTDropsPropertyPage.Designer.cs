namespace BraneRix.PSGPTT
{
    partial class PTTDropsPropertyPage
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PTTDropsPropertyPage));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._minimumPTTDropTextBox = new System.Windows.Forms.TextBox();
            this._movingAverageDurationTextBox = new System.Windows.Forms.TextBox();
            this._minimumArousalDurationTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this._minimumPTTDropTextBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._movingAverageDurationTextBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this._minimumArousalDurationTextBox, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _minimumPTTDropTextBox
            // 
            resources.ApplyResources(this._minimumPTTDropTextBox, "_minimumPTTDropTextBox");
            this._minimumPTTDropTextBox.Name = "_minimumPTTDropTextBox";
            this._minimumPTTDropTextBox.TextChanged += new System.EventHandler(this.AllControls_TextChanged);
            this._minimumPTTDropTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._minimumPTTDropTextBox_Validating);
            // 
            // _movingAverageDurationTextBox
            // 
            resources.ApplyResources(this._movingAverageDurationTextBox, "_movingAverageDurationTextBox");
            this._movingAverageDurationTextBox.Name = "_movingAverageDurationTextBox";
            this._movingAverageDurationTextBox.TextChanged += new System.EventHandler(this.AllControls_TextChanged);
            this._movingAverageDurationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._movingAverageDurationTextBox_Validating);
            // 
            // _minimumArousalDurationTextBox
            // 
            resources.ApplyResources(this._minimumArousalDurationTextBox, "_minimumArousalDurationTextBox");
            this._minimumArousalDurationTextBox.Name = "_minimumArousalDurationTextBox";
            this._minimumArousalDurationTextBox.TextChanged += new System.EventHandler(this.AllControls_TextChanged);
            this._minimumArousalDurationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._minimumArousalDurationTextBox_Validating);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // PTTDropsPropertyPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "PTTDropsPropertyPage";
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _movingAverageDurationTextBox;
        private System.Windows.Forms.TextBox _minimumPTTDropTextBox;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.TextBox _minimumArousalDurationTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    }
}

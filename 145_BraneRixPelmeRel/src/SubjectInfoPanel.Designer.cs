namespace BraneRix.PelmeRel
{
    partial class SubjectInfoPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubjectInfoPanel));
            this.infoPanel1 = new BraneRix.PelmeRel.InfoPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this._idLabel = new System.Windows.Forms.Label();
            this._fullNameLabel = new System.Windows.Forms.Label();
            this._bmiLabel = new System.Windows.Forms.Label();
            this._genderLabel = new System.Windows.Forms.Label();
            this._ageLabel = new System.Windows.Forms.Label();
            this._idLabelValue = new System.Windows.Forms.Label();
            this._fullNameValueLabel = new System.Windows.Forms.Label();
            this._genderValueLabel = new System.Windows.Forms.Label();
            this._ageValueLabel = new System.Windows.Forms.Label();
            this._bmiValueLabel = new System.Windows.Forms.Label();
            this.infoPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // infoPanel1
            // 
            resources.ApplyResources(this.infoPanel1, "infoPanel1");
            this.infoPanel1.BackColor = System.Drawing.Color.White;
            this.infoPanel1.Controls.Add(this.panel1);
            this.infoPanel1.Name = "infoPanel1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.tableLayoutPanel4);
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this._idLabel, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this._fullNameLabel, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this._bmiLabel, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this._genderLabel, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this._ageLabel, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this._idLabelValue, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this._fullNameValueLabel, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this._genderValueLabel, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this._ageValueLabel, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this._bmiValueLabel, 1, 4);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // _idLabel
            // 
            resources.ApplyResources(this._idLabel, "_idLabel");
            this._idLabel.Name = "_idLabel";
            // 
            // _fullNameLabel
            // 
            resources.ApplyResources(this._fullNameLabel, "_fullNameLabel");
            this._fullNameLabel.Name = "_fullNameLabel";
            // 
            // _bmiLabel
            // 
            resources.ApplyResources(this._bmiLabel, "_bmiLabel");
            this._bmiLabel.Name = "_bmiLabel";
            // 
            // _genderLabel
            // 
            resources.ApplyResources(this._genderLabel, "_genderLabel");
            this._genderLabel.Name = "_genderLabel";
            // 
            // _ageLabel
            // 
            resources.ApplyResources(this._ageLabel, "_ageLabel");
            this._ageLabel.Name = "_ageLabel";
            // 
            // _idLabelValue
            // 
            resources.ApplyResources(this._idLabelValue, "_idLabelValue");
            this._idLabelValue.Name = "_idLabelValue";
            // 
            // _fullNameValueLabel
            // 
            resources.ApplyResources(this._fullNameValueLabel, "_fullNameValueLabel");
            this._fullNameValueLabel.Name = "_fullNameValueLabel";
            // 
            // _genderValueLabel
            // 
            resources.ApplyResources(this._genderValueLabel, "_genderValueLabel");
            this._genderValueLabel.Name = "_genderValueLabel";
            // 
            // _ageValueLabel
            // 
            resources.ApplyResources(this._ageValueLabel, "_ageValueLabel");
            this._ageValueLabel.Name = "_ageValueLabel";
            // 
            // _bmiValueLabel
            // 
            resources.ApplyResources(this._bmiValueLabel, "_bmiValueLabel");
            this._bmiValueLabel.Name = "_bmiValueLabel";
            // 
            // SubjectInfoPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.infoPanel1);
            this.Name = "SubjectInfoPanel";
            this.infoPanel1.ResumeLayout(false);
            this.infoPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private InfoPanel infoPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label _idLabel;
        private System.Windows.Forms.Label _fullNameLabel;
        private System.Windows.Forms.Label _ageLabel;
        private System.Windows.Forms.Label _genderLabel;
        private System.Windows.Forms.Label _bmiLabel;
        private System.Windows.Forms.Label _idLabelValue;
        private System.Windows.Forms.Label _fullNameValueLabel;
        private System.Windows.Forms.Label _genderValueLabel;
        private System.Windows.Forms.Label _ageValueLabel;
        private System.Windows.Forms.Label _bmiValueLabel;


    }
}

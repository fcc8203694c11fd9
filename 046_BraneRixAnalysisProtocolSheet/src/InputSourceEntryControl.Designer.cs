namespace BraneRix.AnalysisProtocolSheet
{
    partial class InputSourceEntryControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputSourceEntryControl));
            this._manualInputSelectionCheckBox = new System.Windows.Forms.CheckBox();
            this._enableSamplingRateFilterCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._singleInputSourceGroupBox = new System.Windows.Forms.GroupBox();
            this._signalTypeComboBox = new System.Windows.Forms.ComboBox();
            this._signalGroupBox = new System.Windows.Forms.GroupBox();
            this._signalTypeList = new System.Windows.Forms.Label();
            this._signalGroupComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._highHzFilterTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._lowHzFilterTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._removeInvalidDataSectionsCheckBox = new System.Windows.Forms.CheckBox();
            this._removeArtifactsCheckBox = new System.Windows.Forms.CheckBox();
            this._nameLabel = new System.Windows.Forms.Label();
            this._useInputSourceCheckBox = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._singleInputSourceGroupBox.SuspendLayout();
            this._signalGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _manualInputSelectionCheckBox
            // 
            resources.ApplyResources(this._manualInputSelectionCheckBox, "_manualInputSelectionCheckBox");
            this._manualInputSelectionCheckBox.Name = "_manualInputSelectionCheckBox";
            this._manualInputSelectionCheckBox.UseVisualStyleBackColor = true;
            this._manualInputSelectionCheckBox.CheckedChanged += new System.EventHandler(this._manualInputSelectionCheckBox_CheckedChanged);
            // 
            // _enableSamplingRateFilterCheckBox
            // 
            resources.ApplyResources(this._enableSamplingRateFilterCheckBox, "_enableSamplingRateFilterCheckBox");
            this._enableSamplingRateFilterCheckBox.Name = "_enableSamplingRateFilterCheckBox";
            this._enableSamplingRateFilterCheckBox.UseVisualStyleBackColor = true;
            this._enableSamplingRateFilterCheckBox.CheckedChanged += new System.EventHandler(this._enableSamplingRateFilterCheckBox_CheckedChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._singleInputSourceGroupBox, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._signalGroupBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _singleInputSourceGroupBox
            // 
            resources.ApplyResources(this._singleInputSourceGroupBox, "_singleInputSourceGroupBox");
            this._singleInputSourceGroupBox.Controls.Add(this._signalTypeComboBox);
            this._singleInputSourceGroupBox.Name = "_singleInputSourceGroupBox";
            this._singleInputSourceGroupBox.TabStop = false;
            // 
            // _signalTypeComboBox
            // 
            this._signalTypeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._signalTypeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this._signalTypeComboBox.DropDownWidth = 210;
            this._signalTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._signalTypeComboBox, "_signalTypeComboBox");
            this._signalTypeComboBox.Name = "_signalTypeComboBox";
            this._signalTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnImmedateUpdate);
            this._signalTypeComboBox.TextChanged += new System.EventHandler(this._signalTypeComboBox_TextChanged);
            this._signalTypeComboBox.Validating += new System.ComponentModel.CancelEventHandler(this._signalTypeComboBox_Validating);
            // 
            // _signalGroupBox
            // 
            resources.ApplyResources(this._signalGroupBox, "_signalGroupBox");
            this._signalGroupBox.Controls.Add(this._signalTypeList);
            this._signalGroupBox.Controls.Add(this._signalGroupComboBox);
            this._signalGroupBox.Name = "_signalGroupBox";
            this._signalGroupBox.TabStop = false;
            // 
            // _signalTypeList
            // 
            resources.ApplyResources(this._signalTypeList, "_signalTypeList");
            this._signalTypeList.ForeColor = System.Drawing.SystemColors.GrayText;
            this._signalTypeList.Name = "_signalTypeList";
            // 
            // _signalGroupComboBox
            // 
            this._signalGroupComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this._signalGroupComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this._signalGroupComboBox.DropDownWidth = 210;
            this._signalGroupComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._signalGroupComboBox, "_signalGroupComboBox");
            this._signalGroupComboBox.Name = "_signalGroupComboBox";
            this._signalGroupComboBox.SelectedIndexChanged += new System.EventHandler(this.OnImmedateUpdate);
            this._signalGroupComboBox.Validating += new System.ComponentModel.CancelEventHandler(this._signalGroupComboBox_Validating);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.tableLayoutPanel2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label5, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this._enableSamplingRateFilterCheckBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this._highHzFilterTextBox, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this._lowHzFilterTextBox, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.label4, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this._manualInputSelectionCheckBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._removeInvalidDataSectionsCheckBox, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._removeArtifactsCheckBox, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _highHzFilterTextBox
            // 
            resources.ApplyResources(this._highHzFilterTextBox, "_highHzFilterTextBox");
            this._highHzFilterTextBox.Name = "_highHzFilterTextBox";
            this._highHzFilterTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._highHzFilterTextBox.TextChanged += new System.EventHandler(this.OnImmedateUpdate);
            this._highHzFilterTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._highHzFilterTextBox_Validating);
            // 
            // _lowHzFilterTextBox
            // 
            resources.ApplyResources(this._lowHzFilterTextBox, "_lowHzFilterTextBox");
            this._lowHzFilterTextBox.Name = "_lowHzFilterTextBox";
            this._lowHzFilterTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._lowHzFilterTextBox.TextChanged += new System.EventHandler(this.OnImmedateUpdate);
            this._lowHzFilterTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._lowHzFilterTextBox_Validating);
            // 
            // _removeInvalidDataSectionsCheckBox
            // 
            resources.ApplyResources(this._removeInvalidDataSectionsCheckBox, "_removeInvalidDataSectionsCheckBox");
            this._removeInvalidDataSectionsCheckBox.Name = "_removeInvalidDataSectionsCheckBox";
            this._removeInvalidDataSectionsCheckBox.UseVisualStyleBackColor = true;
            this._removeInvalidDataSectionsCheckBox.CheckedChanged += new System.EventHandler(this.UpdateSessionStateStatus);
            // 
            // _removeArtifactsCheckBox
            // 
            resources.ApplyResources(this._removeArtifactsCheckBox, "_removeArtifactsCheckBox");
            this._removeArtifactsCheckBox.Name = "_removeArtifactsCheckBox";
            this._removeArtifactsCheckBox.UseVisualStyleBackColor = true;
            this._removeArtifactsCheckBox.CheckedChanged += new System.EventHandler(this.UpdateSessionStateStatus);
            // 
            // _nameLabel
            // 
            this._nameLabel.BackColor = System.Drawing.SystemColors.ButtonShadow;
            resources.ApplyResources(this._nameLabel, "_nameLabel");
            this._nameLabel.ForeColor = System.Drawing.Color.White;
            this._nameLabel.Name = "_nameLabel";
            // 
            // _useInputSourceCheckBox
            // 
            resources.ApplyResources(this._useInputSourceCheckBox, "_useInputSourceCheckBox");
            this._useInputSourceCheckBox.Name = "_useInputSourceCheckBox";
            this._useInputSourceCheckBox.UseVisualStyleBackColor = true;
            this._useInputSourceCheckBox.CheckedChanged += new System.EventHandler(this._useInputSourceCheckBox_CheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.groupBox1);
            this.flowLayoutPanel1.Controls.Add(this.groupBox2);
            this.flowLayoutPanel1.Controls.Add(this._useInputSourceCheckBox);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // InputSourceEntryControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._nameLabel);
            this.Name = "InputSourceEntryControl";
            this.Load += new System.EventHandler(this.InputSourceEntryControl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._singleInputSourceGroupBox.ResumeLayout(false);
            this._signalGroupBox.ResumeLayout(false);
            this._signalGroupBox.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox _manualInputSelectionCheckBox;
        private System.Windows.Forms.CheckBox _enableSamplingRateFilterCheckBox;
        private UI.Forms.Controls.NumericTextBox _lowHzFilterTextBox;
        private System.Windows.Forms.Label label4;
        private UI.Forms.Controls.NumericTextBox _highHzFilterTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox _signalTypeComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox _signalGroupComboBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label _nameLabel;
        private System.Windows.Forms.CheckBox _removeInvalidDataSectionsCheckBox;
        private System.Windows.Forms.CheckBox _removeArtifactsCheckBox;
        private System.Windows.Forms.CheckBox _useInputSourceCheckBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.GroupBox _singleInputSourceGroupBox;
        private System.Windows.Forms.GroupBox _signalGroupBox;
        private System.Windows.Forms.Label _signalTypeList;
    }
}

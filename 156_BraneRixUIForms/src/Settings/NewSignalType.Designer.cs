using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    partial class NewSignalType
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSignalType));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._mainTypeComboBox = new System.Windows.Forms.ComboBox();
            this._subTypeComboBox = new System.Windows.Forms.ComboBox();
            this._referenceComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._fullTypeTextBox = new System.Windows.Forms.TextBox();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _mainTypeComboBox
            // 
            this._mainTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._mainTypeComboBox, "_mainTypeComboBox");
            this._mainTypeComboBox.Name = "_mainTypeComboBox";
            this._mainTypeComboBox.Sorted = true;
            this._mainTypeComboBox.TextChanged += new System.EventHandler(this._mainTypeComboBox_TextChanged);
            // 
            // _subTypeComboBox
            // 
            this._subTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._subTypeComboBox, "_subTypeComboBox");
            this._subTypeComboBox.Name = "_subTypeComboBox";
            this._subTypeComboBox.Sorted = true;
            this._subTypeComboBox.TextChanged += new System.EventHandler(this._fullTypeTextBox_TextChanged);
            // 
            // _referenceComboBox
            // 
            this._referenceComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._referenceComboBox, "_referenceComboBox");
            this._referenceComboBox.Name = "_referenceComboBox";
            this._referenceComboBox.Sorted = true;
            this._referenceComboBox.TextChanged += new System.EventHandler(this._fullTypeTextBox_TextChanged);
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
            // _fullTypeTextBox
            // 
            this._fullTypeTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._fullTypeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this._fullTypeTextBox, "_fullTypeTextBox");
            this._fullTypeTextBox.Name = "_fullTypeTextBox";
            this._fullTypeTextBox.TextChanged += new System.EventHandler(this._fullTypeTextBox_TextChanged);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // NewSignalType
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.label6);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._fullTypeTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._referenceComboBox);
            this.Controls.Add(this._subTypeComboBox);
            this.Controls.Add(this._mainTypeComboBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NewSignalType";
            this.Load += new System.EventHandler(this.NewSignalType_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox _mainTypeComboBox;
        private ComboBox _subTypeComboBox;
        private ComboBox _referenceComboBox;
        private Label label4;
        private Label label5;
        private TextBox _fullTypeTextBox;
        private Button _cancelButton;
        private Button _okButton;
        private Label label6;
    }
}

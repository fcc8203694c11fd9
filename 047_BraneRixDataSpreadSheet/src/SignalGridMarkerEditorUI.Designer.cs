using System.Windows.Forms;
using System.ComponentModel;

namespace BraneRix.DataSpreadSheet
{
    partial class SignalGridMarkerEditorUI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalGridMarkerEditorUI));
            this.label1 = new System.Windows.Forms.Label();
            this._markersTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._processingMethodComboBox = new System.Windows.Forms.ComboBox();
            this._filterMethodComnoBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this._trimCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _markersTextBox
            // 
            resources.ApplyResources(this._markersTextBox, "_markersTextBox");
            this._markersTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._markersTextBox.Name = "_markersTextBox";
            this._markersTextBox.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _processingMethodComboBox
            // 
            resources.ApplyResources(this._processingMethodComboBox, "_processingMethodComboBox");
            this._processingMethodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._processingMethodComboBox.FormattingEnabled = true;
            this._processingMethodComboBox.Name = "_processingMethodComboBox";
            // 
            // _filterMethodComnoBox
            // 
            resources.ApplyResources(this._filterMethodComnoBox, "_filterMethodComnoBox");
            this._filterMethodComnoBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._filterMethodComnoBox.FormattingEnabled = true;
            this._filterMethodComnoBox.Name = "_filterMethodComnoBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _trimCheckBox
            // 
            resources.ApplyResources(this._trimCheckBox, "_trimCheckBox");
            this._trimCheckBox.Name = "_trimCheckBox";
            this._trimCheckBox.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._trimCheckBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._filterMethodComnoBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._processingMethodComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._markersTextBox, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // SignalGridMarkerEditorUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SignalGridMarkerEditorUI";
            this.Load += new System.EventHandler(this.SignalGridMarkerEditorUI_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Label label1;
        private TextBox _markersTextBox;
        private Label label2;
        private ComboBox _processingMethodComboBox;
        private ComboBox _filterMethodComnoBox;
        private Label label3;
        private CheckBox _trimCheckBox;
        private TableLayoutPanel tableLayoutPanel1;
    }
}

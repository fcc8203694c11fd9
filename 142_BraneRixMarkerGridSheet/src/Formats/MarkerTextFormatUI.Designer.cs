// Written from its callers: the designer half of SignalGridTextEditorUI, for MarkerTextFormatUI.
namespace BraneRix.MarkerGridSheet.Formats
{
    partial class MarkerTextFormatUI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerTextFormatUI));
            this._textColorPictureBox = new System.Windows.Forms.PictureBox();
            this._textColorButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this._textAlignmentComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this._textColorDialog = new System.Windows.Forms.ColorDialog();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._textColorPictureBox)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _textColorPictureBox
            // 
            resources.ApplyResources(this._textColorPictureBox, "_textColorPictureBox");
            this._textColorPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._textColorPictureBox.Name = "_textColorPictureBox";
            this._textColorPictureBox.TabStop = false;
            // 
            // _textColorButton
            // 
            resources.ApplyResources(this._textColorButton, "_textColorButton");
            this._textColorButton.Name = "_textColorButton";
            this._textColorButton.UseVisualStyleBackColor = true;
            this._textColorButton.Click += new System.EventHandler(this._textColorButton_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _textAlignmentComboBox
            // 
            this._textAlignmentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._textAlignmentComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._textAlignmentComboBox, "_textAlignmentComboBox");
            this._textAlignmentComboBox.Name = "_textAlignmentComboBox";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._textAlignmentComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._textColorPictureBox);
            this.flowLayoutPanel1.Controls.Add(this._textColorButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // MarkerTextFormatUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MarkerTextFormatUI";
            this.Load += new System.EventHandler(this.SignalGridTextEditorUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this._textColorPictureBox)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox _textColorPictureBox;
        private System.Windows.Forms.Button _textColorButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox _textAlignmentComboBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ColorDialog _textColorDialog;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}

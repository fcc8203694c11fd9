namespace BraneRix.DataSpreadSheet
{
    partial class SignalGridScoringEditorUI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalGridScoringEditorUI));
            this.label1 = new System.Windows.Forms.Label();
            this._scoringGroupcomboBox = new System.Windows.Forms.ComboBox();
            this._showAsNumbersCheckBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this._showFirstSleepStageButton = new System.Windows.Forms.RadioButton();
            this._showMostCommonSleepStageButton = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _scoringGroupcomboBox
            // 
            resources.ApplyResources(this._scoringGroupcomboBox, "_scoringGroupcomboBox");
            this._scoringGroupcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._scoringGroupcomboBox.FormattingEnabled = true;
            this._scoringGroupcomboBox.Name = "_scoringGroupcomboBox";
            // 
            // _showAsNumbersCheckBox
            // 
            resources.ApplyResources(this._showAsNumbersCheckBox, "_showAsNumbersCheckBox");
            this._showAsNumbersCheckBox.Name = "_showAsNumbersCheckBox";
            this._showAsNumbersCheckBox.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _showFirstSleepStageButton
            // 
            resources.ApplyResources(this._showFirstSleepStageButton, "_showFirstSleepStageButton");
            this._showFirstSleepStageButton.Name = "_showFirstSleepStageButton";
            this._showFirstSleepStageButton.TabStop = true;
            this._showFirstSleepStageButton.UseVisualStyleBackColor = true;
            // 
            // _showMostCommonSleepStageButton
            // 
            resources.ApplyResources(this._showMostCommonSleepStageButton, "_showMostCommonSleepStageButton");
            this._showMostCommonSleepStageButton.Name = "_showMostCommonSleepStageButton";
            this._showMostCommonSleepStageButton.TabStop = true;
            this._showMostCommonSleepStageButton.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._scoringGroupcomboBox, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // SignalGridScoringEditorUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._showMostCommonSleepStageButton);
            this.Controls.Add(this._showFirstSleepStageButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._showAsNumbersCheckBox);
            this.Name = "SignalGridScoringEditorUI";
            this.Load += new System.EventHandler(this.SignalGridScoringEditorUI_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _scoringGroupcomboBox;
        private System.Windows.Forms.CheckBox _showAsNumbersCheckBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton _showFirstSleepStageButton;
        private System.Windows.Forms.RadioButton _showMostCommonSleepStageButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}

using BraneRix.UI.Forms.Controls.Buttons;

namespace BraneRix.PelmeRel
{
    sealed partial class StudyOverviewPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StudyOverviewPanel));
            this._overviewGraph = new NightDayRecordingInfo();
            this._signalViewMenuComboBox = new BraneRix.UI.Forms.Controls.LorvitorMultiSelectComboBox();
            this._parameterViewComboBox = new BraneRix.UI.Forms.Controls.LorvitorMultiSelectComboBox();
            this._parameterViewLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _infoPanelTitle
            // 
            resources.ApplyResources(this._infoPanelTitle, "_infoPanelTitle");
            // 
            // _overviewGraph
            // 
            resources.ApplyResources(this._overviewGraph, "_overviewGraph");
            this._overviewGraph.BackColor = System.Drawing.Color.White;
            this._overviewGraph.Name = "_overviewGraph";
            // 
            // _signalViewMenuComboBox
            // 
            this._signalViewMenuComboBox.BorderColor = System.Drawing.Color.White;
            this._signalViewMenuComboBox.BorderWidth = 1F;
            this._signalViewMenuComboBox.Caption = null;
            this._signalViewMenuComboBox.ChevronHeight = 5;
            this._signalViewMenuComboBox.ChevronWidth = 8;
            this._signalViewMenuComboBox.ClickBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(248)))), ((int)(((byte)(252)))));
            this._signalViewMenuComboBox.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(183)))), ((int)(((byte)(221)))));
            this._signalViewMenuComboBox.ClickForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(130)))), ((int)(((byte)(179)))));
            this._signalViewMenuComboBox.ClickIcon = null;
            this._signalViewMenuComboBox.CornerRadius = 4;
            this._signalViewMenuComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this._signalViewMenuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._signalViewMenuComboBox.DropDownWidth = 120;
            resources.ApplyResources(this._signalViewMenuComboBox, "_signalViewMenuComboBox");
            this._signalViewMenuComboBox.FormattingEnabled = true;
            this._signalViewMenuComboBox.HeaderWidth = 42;
            this._signalViewMenuComboBox.HoverBackColor = System.Drawing.Color.Empty;
            this._signalViewMenuComboBox.HoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this._signalViewMenuComboBox.HoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._signalViewMenuComboBox.Icon = null;
            this._signalViewMenuComboBox.Name = "_signalViewMenuComboBox";
            this._signalViewMenuComboBox.SelectedItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this._signalViewMenuComboBox.SelectedItemForeColor = System.Drawing.Color.White;
            // 
            // _parameterViewComboBox
            // 
            resources.ApplyResources(this._parameterViewComboBox, "_parameterViewComboBox");
            this._parameterViewComboBox.BorderColor = System.Drawing.Color.White;
            this._parameterViewComboBox.BorderWidth = 1F;
            this._parameterViewComboBox.Caption = null;
            this._parameterViewComboBox.ChevronHeight = 5;
            this._parameterViewComboBox.ChevronWidth = 8;
            this._parameterViewComboBox.ClickBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(248)))), ((int)(((byte)(252)))));
            this._parameterViewComboBox.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(183)))), ((int)(((byte)(221)))));
            this._parameterViewComboBox.ClickForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(130)))), ((int)(((byte)(179)))));
            this._parameterViewComboBox.ClickIcon = null;
            this._parameterViewComboBox.CornerRadius = 4;
            this._parameterViewComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this._parameterViewComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._parameterViewComboBox.DropDownWidth = 120;
            this._parameterViewComboBox.FormattingEnabled = true;
            this._parameterViewComboBox.HeaderWidth = 42;
            this._parameterViewComboBox.HoverBackColor = System.Drawing.Color.Empty;
            this._parameterViewComboBox.HoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this._parameterViewComboBox.HoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._parameterViewComboBox.Icon = null;
            this._parameterViewComboBox.Name = "_parameterViewComboBox";
            this._parameterViewComboBox.SelectedItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this._parameterViewComboBox.SelectedItemForeColor = System.Drawing.Color.White;
            // 
            // _parameterViewLabel
            // 
            resources.ApplyResources(this._parameterViewLabel, "_parameterViewLabel");
            this._parameterViewLabel.BackColor = System.Drawing.Color.Transparent;
            this._parameterViewLabel.Name = "_parameterViewLabel";
            // 
            // StudyOverviewPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._parameterViewLabel);
            this.Controls.Add(this._parameterViewComboBox);
            this.Controls.Add(this._signalViewMenuComboBox);
            this.Controls.Add(this._overviewGraph);
            this.Name = "StudyOverviewPanel";
            this.Controls.SetChildIndex(this._overviewGraph, 0);
            this.Controls.SetChildIndex(this._infoPanelTitle, 0);
            this.Controls.SetChildIndex(this._signalViewMenuComboBox, 0);
            this.Controls.SetChildIndex(this._parameterViewComboBox, 0);
            this.Controls.SetChildIndex(this._parameterViewLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private NightDayRecordingInfo _overviewGraph;
        private BraneRix.UI.Forms.Controls.LorvitorMultiSelectComboBox _signalViewMenuComboBox;
        private BraneRix.UI.Forms.Controls.LorvitorMultiSelectComboBox _parameterViewComboBox;
        private System.Windows.Forms.Label _parameterViewLabel;
    }
}

namespace BraneRix.AnalysisProtocolSheet
{
    partial class ScoringLocationControl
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
            this._scoringLocationsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _scoringLocationsCheckedListBox
            // 
            this._scoringLocationsCheckedListBox.CheckOnClick = true;
            this._scoringLocationsCheckedListBox.FormattingEnabled = true;
            this._scoringLocationsCheckedListBox.Location = new System.Drawing.Point(12, 33);
            this._scoringLocationsCheckedListBox.Name = "_scoringLocationsCheckedListBox";
            this._scoringLocationsCheckedListBox.Size = new System.Drawing.Size(392, 289);
            this._scoringLocationsCheckedListBox.TabIndex = 0;
            this._scoringLocationsCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.scoringLocationsCheckedListBox_ItemCheck);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Signal Group";
            // 
            // ScoringLocationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._scoringLocationsCheckedListBox);
            this.Name = "ScoringLocationControl";
            this.Size = new System.Drawing.Size(416, 332);
            this.Load += new System.EventHandler(this.ScoringLocationControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckedListBox _scoringLocationsCheckedListBox;
        private System.Windows.Forms.Label label1;
    }
}

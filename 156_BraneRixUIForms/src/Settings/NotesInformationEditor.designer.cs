namespace BraneRix.UI.Forms.Settings
{
    partial class NotesInformationEditor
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
            this._notesTextBox = new System.Windows.Forms.RichTextBox();
            this._nameLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _notesTextBox
            // 
            this._notesTextBox.AcceptsTab = true;
            this._notesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._notesTextBox.Location = new System.Drawing.Point(12, 32);
            this._notesTextBox.Name = "_notesTextBox";
            this._notesTextBox.Size = new System.Drawing.Size(516, 394);
            this._notesTextBox.TabIndex = 0;
            this._notesTextBox.Text = "None";
            this._notesTextBox.TextChanged += new System.EventHandler(this._notesTextBox_TextChanged);
            // 
            // _nameLabel
            // 
            this._nameLabel.AutoSize = true;
            this._nameLabel.Location = new System.Drawing.Point(9, 16);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new System.Drawing.Size(22, 13);
            this._nameLabel.TabIndex = 1;
            this._nameLabel.Text = "xxx";
            // 
            // NotesInformationEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._nameLabel);
            this.Controls.Add(this._notesTextBox);
            this.Name = "NotesInformationEditor";
            this.Size = new System.Drawing.Size(543, 446);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox _notesTextBox;
        private System.Windows.Forms.Label _nameLabel;


    }
}

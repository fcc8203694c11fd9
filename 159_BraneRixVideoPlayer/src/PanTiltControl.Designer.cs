namespace BraneRix.VideoPlayer
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Pan and tilt control buttons.
    /// </summary>
    public partial class PanTiltControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _downButton;
        private System.Windows.Forms.Button _leftButton;
        private System.Windows.Forms.Button _moveUpButton;
        private System.Windows.Forms.Button _rightButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this._downButton = new System.Windows.Forms.Button();
            this._leftButton = new System.Windows.Forms.Button();
            this._moveUpButton = new System.Windows.Forms.Button();
            this._rightButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Pan and Tilt";
            // 
            // _downButton
            // 
            this._downButton.Image = Lorvitor.CommonImages.Images.Blue_Arrow_Down_16;
            this._downButton.Location = new System.Drawing.Point(32, 70);
            this._downButton.Name = "_downButton";
            this._downButton.Size = new System.Drawing.Size(29, 25);
            this._downButton.TabIndex = 4;
            this._downButton.UseVisualStyleBackColor = true;
            this._downButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this._downButton_MouseDown);
            this._downButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this._downButton_MouseUp);
            // 
            // _leftButton
            // 
            this._leftButton.Image = Lorvitor.CommonImages.Images.Blue_Arrow_Left_16;
            this._leftButton.Location = new System.Drawing.Point(4, 45);
            this._leftButton.Name = "_leftButton";
            this._leftButton.Size = new System.Drawing.Size(29, 25);
            this._leftButton.TabIndex = 5;
            this._leftButton.UseVisualStyleBackColor = true;
            this._leftButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this._leftButton_MouseDown);
            this._leftButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this._leftButton_MouseUp);
            // 
            // _moveUpButton
            // 
            this._moveUpButton.Image = Lorvitor.CommonImages.Images.Blue_Arrow_Up_16;
            this._moveUpButton.Location = new System.Drawing.Point(32, 20);
            this._moveUpButton.Name = "_moveUpButton";
            this._moveUpButton.Size = new System.Drawing.Size(29, 25);
            this._moveUpButton.TabIndex = 2;
            this._moveUpButton.UseVisualStyleBackColor = true;
            this._moveUpButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this._moveUpButton_MouseDown);
            this._moveUpButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this._moveUpButton_MouseUp);
            // 
            // _rightButton
            // 
            this._rightButton.Image = Lorvitor.CommonImages.Images.Blue_Arrow_Right_16;
            this._rightButton.Location = new System.Drawing.Point(60, 45);
            this._rightButton.Name = "_rightButton";
            this._rightButton.Size = new System.Drawing.Size(29, 25);
            this._rightButton.TabIndex = 3;
            this._rightButton.UseVisualStyleBackColor = true;
            this._rightButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this._rightButton_MouseDown);
            this._rightButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this._rightButton_MouseUp);
            // 
            // PanTiltControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._downButton);
            this.Controls.Add(this._leftButton);
            this.Controls.Add(this._moveUpButton);
            this.Controls.Add(this._rightButton);
            this.Controls.Add(this.label1);
            this.Name = "PanTiltControl";
            this.Size = new System.Drawing.Size(95, 101);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

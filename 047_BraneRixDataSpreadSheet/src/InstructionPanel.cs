using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonImages;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Panel containing instructions for editing in the Spreadsheet.
    /// </summary>
    public class InstructionPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox _arrowBox;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionPanel"/> class.
        /// </summary>
        public InstructionPanel()
        {
            // Text and layout come from the panel's resources. Only the arrow image is set in
            // code.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls go with
            // base.Dispose.
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstructionPanel));
            this._arrowBox = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._arrowBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _arrowBox
            // 
            this._arrowBox.Image = Images.Right_Arrow_48;
            resources.ApplyResources(this._arrowBox, "_arrowBox");
            this._arrowBox.Name = "_arrowBox";
            this._arrowBox.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // InstructionPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._arrowBox);
            this.Name = "InstructionPanel";
            ((System.ComponentModel.ISupportInitialize)(this._arrowBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

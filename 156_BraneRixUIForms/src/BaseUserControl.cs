/*
 * A user control base, hidden from the designer, that replaces any font assigned to it with the
 * system message box font in the requested style.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ParameterLibrary;

namespace BraneRix.UI.Forms
{
    [DesignTimeVisible(false)]
    public class BaseUserControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        public BaseUserControl()
        {
            
        }

        public override Font Font
        {
            get { return base.Font; }
            // Only value.Style survives; a bold 14pt font, for example, becomes the message box
            // font in bold at the message box font's own size.
            set { base.Font = new Font(SystemFonts.MessageBoxFont, value.Style); }
        }

        //Clean up any resources being used. 
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
        #endregion
    }
}

/*
 * A blank Windows Forms user control whose only setup is font-based auto-scaling and a components
 * container, which it disposes along with itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
    public class UserControl1 : UserControl
    {
        private IContainer components;

        public UserControl1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}

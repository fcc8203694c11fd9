/*
 * A transparent user control whose layout comes from resources; InitializeComponent also hooks up
 * its Paint handler.
 */
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    public partial class ButtonStrip : UserControl
    {
        public ButtonStrip()
        {
            InitializeComponent();
        }

        private void ButtonStrip_Paint(object sender, PaintEventArgs e)
        {
            
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// This class tints ToolStrip buttons with CornflowerBlue at fixed alpha values. Selected uses
    /// 30 of 255, about 12%. Checked uses 100, about 39%. Pressed and the selected border use 140,
    /// about 55%. Begin and End are equal, so each gradient draws as a flat fill.
    /// </summary>
    public class CoolColorTable : ProfessionalColorTable
    {
        /// <summary>
        /// Gets the starting color of the gradient used when the ToolStripButton is selected.
        /// </summary>
        public override Color ButtonSelectedGradientBegin
        {
            // FromArgb keeps CornflowerBlue's red, green and blue and replaces only the alpha.
            get { return Color.FromArgb(30, Color.CornflowerBlue); }
        }

        /// <summary>
        /// Gets the end color of the gradient used when the ToolStripButton is selected.
        /// </summary>
        public override Color ButtonSelectedGradientEnd
        {
            get { return Color.FromArgb(30, Color.CornflowerBlue); }
        }

        /// <summary>
        /// Gets the starting color of the gradient used when the ToolStripButton is pressed.
        /// </summary>
        public override Color ButtonPressedGradientBegin
        {
            get { return Color.FromArgb(140,Color.CornflowerBlue); }
        }

        /// <summary>
        /// Gets the end color of the gradient used when the ToolStripButton is pressed.
        /// </summary>
        public override Color ButtonPressedGradientEnd
        {
            get { return Color.FromArgb(140, Color.CornflowerBlue); }
        }

        /// <summary>
        /// Gets the starting color of the gradient used when the ToolStripButton is checked.
        /// </summary>
        public override Color ButtonCheckedGradientBegin
        {
            get { return Color.FromArgb(100, Color.CornflowerBlue); }
        }

        /// <summary>
        /// Gets the end color of the gradient used when the ToolStripButton is checked.
        /// </summary>
        public override Color ButtonCheckedGradientEnd
        {
            get { return Color.FromArgb(100, Color.CornflowerBlue); }
        }

        /// <summary>
        /// Gets the border color to use with ButtonSelectedHighlight.
        /// </summary>
        public override Color ButtonSelectedBorder
        {
            get { return Color.FromArgb(140, Color.CornflowerBlue); }
        }
        
        /// <summary>
        /// Gets the border color to use with a ToolStrip.
        /// </summary>
        public override Color ToolStripBorder
        {
            get
            {
                // The strip border is a plain opaque gray, unlike the tinted button colours.
                return Color.Gray;
            }
        }  

    }
}

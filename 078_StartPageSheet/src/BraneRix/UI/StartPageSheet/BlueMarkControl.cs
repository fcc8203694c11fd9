/*
 * A small double-buffered user control that shows a fixed bitmap from ImageResources, zoomed to
 * fit its 24×20 default size.
 */
namespace BraneRix.UI.StartPageSheet
{
    using System.Drawing;
    using System.Windows.Forms;

    public class BlueMarkControl : UserControl
    {
        private System.Drawing.Color _fillColor = System.Drawing.Color.CornflowerBlue;
        private System.ComponentModel.IContainer components;

        public BlueMarkControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting this only stores the colour; the control is not invalidated and draws nothing
        /// itself.
        /// </summary>
        public System.Drawing.Color FillColor
        {
            get
            {
                return _fillColor;
            }
            set
            {
                _fillColor = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bitmap is laid out with Zoom, so it keeps its aspect ratio when the control is
        /// resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.BackgroundImage = ImageResources.GetBitmap3();
            base.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.DoubleBuffered = true;
           base.Name = BraneRix.UI.StartPageSheet.Resources.@__ApplicationResources.UC_BlueMarkControl_Name;
            base.Size = new System.Drawing.Size(24, 20);
            this.ResumeLayout(false);
        }
    }
}

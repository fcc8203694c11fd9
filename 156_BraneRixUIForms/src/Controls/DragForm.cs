using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// The small borderless picture that follows the cursor while ListViewX drags items. It keeps
    /// the cursor's offset from its corner, and shows a bitmap at the given opacity (0..255).
    /// </summary>
    public class DragForm : Form
    {
        public DragForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackgroundImageLayout = ImageLayout.Center;
        }

        public int CursorXDifference { get; set; }

        public int CursorYDifference { get; set; }

        /// <summary>Shows the picture without taking the focus from the list being dragged from.</summary>
        public void ShowForm()
        {
            if (!Visible)
                Show();
        }

        public void SetBitmap(Bitmap bitmap, byte opacity)
        {
            Image old = BackgroundImage;
            BackgroundImage = bitmap;
            Size = bitmap.Size;
            Opacity = opacity / 255.0;
            old?.Dispose();
        }

        protected override bool ShowWithoutActivation => true;
    }
}

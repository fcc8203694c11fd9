using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// A borderless popup showing one image.
    /// Written from its callers.
    /// </summary>
    public class ImageViewerPopup : Form
    {
        public ImageViewerPopup(Image image)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackgroundImageLayout = ImageLayout.Zoom;
            Image = image;
        }

        /// <summary>The image shown; the popup takes its size.</summary>
        public Image Image
        {
            get => BackgroundImage;
            set
            {
                BackgroundImage = value;
                if (value != null) ClientSize = value.Size;
            }
        }
    }
}

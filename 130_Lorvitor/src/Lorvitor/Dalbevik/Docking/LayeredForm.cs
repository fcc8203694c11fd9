// LayeredForm (NotifyDockForm derives from it and PaintLayerEventArgs names its OnPaintLayer):
// a borderless window with the WS_EX_LAYERED style whose content is drawn by OnPaintLayer into a 32-bit
// bitmap and handed to user32 UpdateLayeredWindow (through Galnolia.Cropper.LayeredForm, the older docking's
// one over its own PaintLayerEventArgs) with per-pixel alpha times LayerOpacity.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Docking
{
    public class LayeredForm : Form
    {
        private const int WS_EX_LAYERED = 0x80000;
        private double _layerOpacity = 1.0;

        public LayeredForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }

        /// <summary>Opacity of the whole layer, 0 to 1, applied on top of each pixel's alpha.</summary>
        public double LayerOpacity
        {
            get { return _layerOpacity; }
            set
            {
                _layerOpacity = Math.Max(0.0, Math.Min(1.0, value));
                if (IsHandleCreated)
                    UpdateLayer();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= WS_EX_LAYERED;
                return createParams;
            }
        }

        /// <summary>Draws the layer's content; the surface starts fully transparent.</summary>
        protected virtual void OnPaintLayer(PaintLayerEventArgs e)
        {
        }

        /// <summary>Paints the layer anew and shows it at the form's position and size.</summary>
        public void UpdateLayer()
        {
            if (Width <= 0 || Height <= 0)
                return;
            using (var e = new PaintLayerEventArgs(new Bitmap(Width, Height, PixelFormat.Format32bppArgb)))
            {
                OnPaintLayer(e);
                Galnolia.Cropper.LayeredForm.SetLayerBitmap(this, e.Image, (byte)(255 * _layerOpacity));
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateLayer();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (IsHandleCreated)
                UpdateLayer();
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            if (IsHandleCreated)
                UpdateLayer();
        }
    }
}

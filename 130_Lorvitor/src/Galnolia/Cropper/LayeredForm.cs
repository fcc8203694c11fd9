// LayeredForm of Galnolia.Cropper (beside its PaintLayerEventArgs; the older docking's drag and
// hint forms derive from it): a borderless window with the WS_EX_LAYERED style whose content is drawn by
// OnPaintLayer into a 32-bit bitmap and handed to user32 UpdateLayeredWindow with per-pixel alpha times
// LayerOpacity. The newer docking's LayeredForm (Lorvitor.Dalbevik.Docking) shows its layer through SetLayerBitmap.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galnolia.Cropper
{
    /// <summary>
    /// Content comes only from UpdateLayer. Derived forms draw in OnPaintLayer, and handle
    /// creation, resizing, invalidation and LayerOpacity changes each repaint the whole bitmap and
    /// push it to the screen.
    /// </summary>
    public class LayeredForm : Form
    {
        /// <summary>
        /// Added in CreateParams so the window is layered from handle creation; UpdateLayeredWindow
        /// works only on windows with this style.
        /// </summary>
        private const int WS_EX_LAYERED = 0x80000;
        /// <summary>
        /// With ULW_ALPHA, UpdateLayeredWindow blends through the BLENDFUNCTION instead of a colour
        /// key, so the crKey of 0 passed below plays no part.
        /// </summary>
        private const int ULW_ALPHA = 2;
        /// <summary>
        /// AC_SRC_ALPHA makes the per-pixel alpha of the bitmap count, on top of
        /// SourceConstantAlpha.
        /// </summary>
        private const byte AC_SRC_OVER = 0, AC_SRC_ALPHA = 1;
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
                // Clamped, so 1.5 becomes 1 and -0.2 becomes 0. Before the handle exists the value
                // is only stored, and OnHandleCreated uses it.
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
            // A Bitmap can't be made with a zero width or height, so a collapsed form shows
            // nothing new.
            if (Width <= 0 || Height <= 0)
                return;
            using (var e = new PaintLayerEventArgs(new Bitmap(Width, Height, PixelFormat.Format32bppArgb)))
            {
                // The bitmap is new on every call, so drawing always starts from transparent
                // pixels rather than the last frame.
                OnPaintLayer(e);
                // The cast truncates: opacity 0.5 gives 127.5, which becomes 127; opacity 1.0
                // gives 255.
                SetLayerBitmap(this, e.Image, (byte)(255 * _layerOpacity));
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
            // Invalidate therefore repaints and pushes the layer at once, rather than waiting for
            // a paint message.
            if (IsHandleCreated)
                UpdateLayer();
        }

        internal static void SetLayerBitmap(Form form, Bitmap bitmap, byte opacity)
        {
            IntPtr screenDc = GetDC(IntPtr.Zero);
            IntPtr memDc = CreateCompatibleDC(screenDc);
            IntPtr hBitmap = IntPtr.Zero, oldBitmap = IntPtr.Zero;
            try
            {
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                // UpdateLayeredWindow reads the pixels from the memory DC, so the bitmap is
                // selected into it. The previous object is kept so it can be put back before the
                // bitmap is deleted.
                oldBitmap = SelectObject(memDc, hBitmap);
                var size = new SIZE { cx = bitmap.Width, cy = bitmap.Height };
                var source = new POINT();
                // The form's current screen position is passed each time, so the layer is shown
                // where the form is now.
                var top = new POINT { x = form.Left, y = form.Top };
                var blend = new BLENDFUNCTION { BlendOp = AC_SRC_OVER, SourceConstantAlpha = opacity, AlphaFormat = AC_SRC_ALPHA };
                UpdateLayeredWindow(form.Handle, screenDc, ref top, ref size, memDc, ref source, 0, ref blend, ULW_ALPHA);
            }
            finally
            {
                // Cleanup order matters: the bitmap is deselected before DeleteObject, since a
                // bitmap still selected into a DC can't be deleted, and the memory DC is deleted
                // last.
                ReleaseDC(IntPtr.Zero, screenDc);
                if (hBitmap != IntPtr.Zero)
                {
                    SelectObject(memDc, oldBitmap);
                    DeleteObject(hBitmap);
                }
                DeleteDC(memDc);
            }
        }

        [StructLayout(LayoutKind.Sequential)] private struct POINT { public int x, y; }
        [StructLayout(LayoutKind.Sequential)] private struct SIZE { public int cx, cy; }
        /// <summary>
        /// Pack = 1 keeps the four bytes tightly packed, matching the native BLENDFUNCTION layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct BLENDFUNCTION { public byte BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat; }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref POINT pptDst, ref SIZE psize, IntPtr hdcSrc, ref POINT pprSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags);
        [DllImport("user32.dll")] private static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32.dll")] private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("gdi32.dll")] private static extern IntPtr CreateCompatibleDC(IntPtr hDC);
        [DllImport("gdi32.dll")] private static extern bool DeleteDC(IntPtr hdc);
        [DllImport("gdi32.dll")] private static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
        [DllImport("gdi32.dll")] private static extern bool DeleteObject(IntPtr hObject);
    }
}

/*
 * Shows a translucent CornflowerBlue layered overlay with the Strings.DropToSplit message centred
 * in white bold text. The window has no taskbar entry, is never activated and stays on top. It
 * also passes every hit test through to the windows beneath it. All drawing happens in
 * OnPaintLayer, and the normal OnPaint is left empty.
 */
using System;
using System.Windows.Forms;
using Galnolia.Cropper;
using System.Drawing;
using BraneRix.CommonStrings;
using BraneRix.Viewer.Properties;
namespace Docking
{
    internal class NotifyDockForm : LayeredForm
    {
        /// <summary>
        /// Win32 extended window style flags, which the CreateParams override combines.
        /// </summary>
        internal enum WindowExStyles
        {
            WS_EX_TOOLWINDOW = 128,
            WS_EX_NOACTIVATE = 134217728,
            WS_EX_TOPMOST = 8,
        }
        internal NotifyDockForm()
        {
            ShowInTaskbar = false;
            this.SetStyle(ControlStyles.Selectable, false);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Enabled = false;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // A tool window gets no taskbar button, no-activate keeps focus where it was, and
                // topmost keeps the overlay above normal windows.
                createParams.ExStyle |= (int)(WindowExStyles.WS_EX_TOOLWINDOW |
                                                WindowExStyles.WS_EX_NOACTIVATE |
                                                WindowExStyles.WS_EX_TOPMOST);
                return createParams;
            }
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
        protected override void OnPaintLayer(PaintLayerEventArgs e)
        {
            // An alpha of 60 out of 255 keeps the blue fill mostly see-through.
            using (Brush b = new SolidBrush(Color.FromArgb(60, Color.CornflowerBlue)))
            {
                e.Graphics.FillRectangle(b, this.ClientRectangle);
            }

            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            // A new 18-point bold Tahoma font is created on every layer paint and centred in the
            // full window rectangle.
            e.Graphics.DrawString(Strings.DropToSplit, new Font("Tahoma", 18.0f, FontStyle.Bold), Brushes.White, new RectangleF(0, 0, this.Width, this.Height), sf);
        }

        /// <summary>
        /// Deliberately empty; the look comes only from the layer.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        { }

        protected override void WndProc(ref Message m)
        {
            const int WM_NCHITTEST = 0x84;
            const int HTTRANSPARENT = -1;
            if (m.Msg == WM_NCHITTEST)
            {
                // Answering HTTRANSPARENT makes Windows send mouse input to whatever window lies
                // under the overlay.
                m.Result = (IntPtr)(HTTRANSPARENT); //ignore the click
                return;
            }
            base.WndProc(ref m);
        }

    }
}

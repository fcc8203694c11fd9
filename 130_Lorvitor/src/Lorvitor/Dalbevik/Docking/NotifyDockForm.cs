/*
 * Shows a translucent cornflower-blue overlay window with large centered white drop-to-split text,
 * which appears without taking focus or catching the mouse. The constructor and CreateParams keep
 * it out of the taskbar and make it unselectable, disabled and non-activating. WndProc makes it
 * transparent to hit-testing, so clicks and drags reach the windows beneath. Its content comes
 * from OnPaintLayer, while the ordinary OnPaint is left empty.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using Lorvitor.CommonStrings;

namespace Lorvitor.Dalbevik.Docking
{
    /// <summary>
    /// Notify Drag and drop
    /// </summary>
    internal class NotifyDockForm : LayeredForm
    {
        /// <summary>
        /// Window style constants
        /// </summary>
        internal enum WindowExStyles
        {
            WS_EX_TOOLWINDOW = 0x80,
            WS_EX_NOACTIVATE = 0x8000000,
            WS_EX_TOPMOST = 8
        }

        /// <summary>
        /// Initializes a borderless, disabled instance of the <see cref="NotifyDockForm"/>
        /// that is not shown in the taskbar.
        /// </summary>
        internal NotifyDockForm()
        {
            this.ShowInTaskbar = false;
            this.SetStyle(ControlStyles.Selectable, false);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Enabled = false;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams crtParms = base.CreateParams;
                // WS_EX_NOACTIVATE keeps the window from becoming the foreground window when it is
                // shown or clicked, and WS_EX_TOOLWINDOW keeps it off the taskbar and the Alt+Tab
                // list.
                crtParms.ExStyle |= (int)WindowExStyles.WS_EX_NOACTIVATE | (int)WindowExStyles.WS_EX_TOOLWINDOW;
                return crtParms;
            }
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override void OnPaintLayer(PaintLayerEventArgs e)
        {
            // An alpha of 60 out of 255 leaves the fill mostly see-through over whatever lies
            // below.
            using (Brush b = new SolidBrush(Color.FromArgb(60, Color.CornflowerBlue)))
                e.Graphics.FillRectangle(b, this.ClientRectangle);
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(Strings.DropToSplit, new Font("Tahoma", 18, FontStyle.Bold), Brushes.White, new RectangleF(0, 0, this.Width, this.Height), format);
        }

        /// <summary>
        /// Left empty so the normal paint path draws nothing; all content is drawn in OnPaintLayer.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x84) // WM_NCHITTEST
            {
                // Returning HTTRANSPARENT makes the system send the mouse message to the window
                // underneath in the same thread.
                m.Result = (IntPtr)(-1); // HTTRANSPARENT
                return;
            }
            base.WndProc(ref m);
        }
    }
}

// Written from its callers: the UI helpers that ToolStripEx, MenuStripEx and
// SchedulingControl call. Sizes given for 96 dpi are scaled to the screen's dpi;
// InitScaling sizes strip images for the dpi; ClickThroughWndProc lets the first click on a strip of an inactive window act as well as activate it.
// Suspend/ResumeControlPainting turn a control's
// redrawing off and on with WM_SETREDRAW; RemoveAllSuspendDrawingReference lifts any
// suspension left, which with WM_SETREDRAW (no count kept) is turning redrawing on.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    public static class UI
    {
        private const int WM_MOUSEACTIVATE = 0x0021;
        private const int MA_ACTIVATE = 1;
        private const int MA_ACTIVATEANDEAT = 2;
        private const int WM_SETREDRAW = 0x000B;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>Stops the control from redrawing until ResumeControlPainting.</summary>
        public static void SuspendControlPainting(this Control control) =>
            SendMessage(control.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);

        /// <summary>Lets the control redraw again (it is not repainted until invalidated).</summary>
        public static void ResumeControlPainting(this Control control) =>
            SendMessage(control.Handle, WM_SETREDRAW, (IntPtr)1, IntPtr.Zero);

        /// <summary>Lifts every suspension of the control's redrawing.</summary>
        public static void RemoveAllSuspendDrawingReference(Control control) => ResumeControlPainting(control);

        private static readonly Lazy<SizeF> Dpi = new Lazy<SizeF>(() =>
        {
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                return new SizeF(g.DpiX, g.DpiY);
            }
        });

        /// <summary>A width in 96-dpi pixels at the screen's dpi.</summary>
        public static int ScaleWidth(int width) => (int)Math.Round(width * Dpi.Value.Width / 96f);

        /// <summary>A height in 96-dpi pixels at the screen's dpi.</summary>
        public static int ScaleHeight(int height) => (int)Math.Round(height * Dpi.Value.Height / 96f);

        /// <summary>Sizes the images of the form's tool and menu strips (16 pixels at 96 dpi) to the screen's dpi.</summary>
        public static void InitScaling(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is ToolStrip strip) strip.ImageScalingSize = new Size(ScaleWidth(16), ScaleHeight(16));
                InitScaling(child);
            }
        }

        /// <summary>After the base handled WM_MOUSEACTIVATE with "activate and eat the click", the
        /// click is kept: the window activates and the clicked item acts.</summary>
        public static void ClickThroughWndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEACTIVATE && m.Result == (IntPtr)MA_ACTIVATEANDEAT)
            {
                m.Result = (IntPtr)MA_ACTIVATE;
            }
        }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Extension helpers that wrap a batch of control changes so layout or painting happens once at
    /// the end instead of after every step.
    /// </summary>
    public static class UserControlExtensions
    {
        /// <summary>
        /// Win32 message that turns a window's redraw flag off or on.
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;
 
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam,
            int lParam);
 
        /// <summary>
        /// Suspends UI layout updates while executing <param name="action"></param> enabling 
        /// batched operations that affects the UI without triggering an unnecessary layout 
        /// update with each operation.
        /// </summary>
        public static void SuspendLayoutWhile(this Control control, Action action)
        {
            // Layout is resumed in the finally block, so an exception from the action still leaves
            // the control able to lay out again.
            control.SuspendLayout();
 
            try
            {
                action();
            }
            finally
            {
                control.ResumeLayout();
            }
        }
 
        /// <summary>
        /// Suspends UI drawing updates while executing <param name="action"></param> often improving 
        /// performance (and certainly avoiding the visual distraction of intermediate states being shown).
        /// </summary>
        public static void SuspendDrawingWhile(this Control control, Action action)
        {
            // Reading Handle forces the native window to be created if it does not exist yet, so
            // call this only where creating the handle is acceptable.
            SuspendDrawing(control);
 
            try
            {
                action();
            }
            finally
            {
                // Runs even when the action throws; otherwise the control would stay frozen and
                // never repaint.
                ResumeDrawing(control);
            }
        }
 
        public static void SuspendDrawing(this Control control)
        {
            SendMessage(control.Handle, WM_SETREDRAW, false, 0);
        }
 
        public static void ResumeDrawing(this Control control)
        {
            // Turning redraw back on does not repaint what changed while it was off, which is why
            // the explicit Refresh follows.
            SendMessage(control.Handle, WM_SETREDRAW, true, 0);
            control.Refresh();
        }
    }
}

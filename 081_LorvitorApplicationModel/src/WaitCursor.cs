/*
 * Shows the application-wide wait cursor while nested Set/Unset pairs are open. A shared counter
 * guarded by one lock tracks the nesting. The cursor goes off only when Unset brings the count to
 * zero or below, or when Reset is called.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel
{
	// Helper for setting/unsetting a wait cursor on the active message loop. Call Reset() to force
	// the wait cursor off with extreme prejudice.
	public static class WaitCursor
	{
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

		static int _waitCount = 0;
		static readonly object _lock = new object();
		
		public static void Set()
		{
            lock (_lock)
            {
                _waitCount++;
                // Only a Set that finds the cursor off does the switching work; nested calls just
                // raise the count.
                if (System.Windows.Forms.Application.UseWaitCursor == false)
                {
                    System.Windows.Forms.Application.UseWaitCursor = true;

                    var form = System.Windows.Forms.Form.ActiveForm;
                    if (form != null)
                    {
                        IntPtr formHandle = form.Handle;
                        // Sending WM_SETCURSOR to the active form makes the cursor change at once
                        // instead of on the next mouse move.
                        SendMessage(form.Handle, 0x0020 /*WM_SETCURSOR*/, form.Handle, (IntPtr)1 /*HTCLIENT*/);
                    }

                    // Lets pending messages run, while the lock is still held, so the new cursor
                    // is painted.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
		}

        public static void Unset()
        {
            lock (_lock)
            {
                // An Unset with no matching Set takes the count to zero or below and still resets.
                _waitCount -= 1;
                if ( _waitCount <= 0 )
                {
                    Reset();
                }
            }
        }

		public static void Reset()
		{
            lock (_lock)
            {
                // Clears all nesting, so Unset calls still outstanding afterwards push the count
                // negative and simply reset again.
                _waitCount = 0;
                System.Windows.Forms.Application.UseWaitCursor = false;
                System.Windows.Forms.Application.DoEvents();
            }
		}
	}
}

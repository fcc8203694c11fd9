/*
 * Base wrapper that owns one GDI object handle and deletes it with DeleteObject at most once,
 * either from Dispose or from the finalizer.
 */
using System;

namespace BraneRix.UI.Forms.Win32
{
    public class GdiHandle : IDisposable
    {
        /// <summary>
        /// IntPtr.Zero marks no handle, or a handle that has already been deleted.
        /// </summary>
        protected IntPtr handle = IntPtr.Zero;

        protected GdiHandle(IntPtr handle)
        {
            this.handle = handle;
        }

        ~GdiHandle()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Returns IntPtr.Zero after disposal.
        /// </summary>
        public IntPtr Handle
        {
            get { return handle; }
        }

        protected virtual void Dispose(bool disposing)
        {
            // The lock makes the check, delete and reset one step, so DeleteObject is never called
            // twice for the same handle.
            lock (this)
            {
                if (handle != IntPtr.Zero)
                {
                    WindowsAPI.DeleteObject(handle);
                    handle = IntPtr.Zero;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            this.Dispose(true);
        }

        #endregion
    }
}

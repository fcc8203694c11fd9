/*
 * Base wrapper that owns one IUnknown reference and releases it at most once, from Dispose or from
 * the finalizer. After release the field is null, so later Dispose calls do nothing.
 */
using System;

namespace BraneRix.UI.Forms.Win32
{
    public class COMInterface : IDisposable
    {
        protected IUnknown iUnknown;

        protected COMInterface(IUnknown iUnknown)
        {
            this.iUnknown = iUnknown;
        }

        ~COMInterface()
        {
            this.Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The lock makes the null check, Release and clearing happen as one step, so Release
            // runs once even if Dispose is called concurrently.
            lock (this)
            {
                if (iUnknown != null)
                {
                    iUnknown.Release();
                    iUnknown = null;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // The finalizer is suppressed before releasing, and the release then runs with
            // disposing set to true.
            GC.SuppressFinalize(this);
            this.Dispose(true);
        }

        #endregion
    }
}

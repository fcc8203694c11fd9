/*
 * Wraps an exception as event data: the constructor stores it and the read-only Exception property
 * returns it.
 */
using System;

namespace BraneRix.SignalSheets.Core
{
    public class ProcessingQueueExceptionEventArgs : EventArgs 
    {
        protected Exception exception;

        public Exception Exception
        {
            get { return exception; }
        }


        public ProcessingQueueExceptionEventArgs(Exception e)
        {
            exception = e;
        }
    }
}

/*
 * Event data naming the session an event concerns; the constructor sets the session and it cannot
 * change afterwards.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class SessionEventArgs : EventArgs
    {
        [System.Diagnostics.DebuggerStepThrough]
        public SessionEventArgs(ISession session)
        {
            Session = session;
        }

        public ISession Session { get; private set; }
    }
}

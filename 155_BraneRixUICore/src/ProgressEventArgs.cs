using System;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// The percent done and a user state object, if set (as ProgressEventHandler's comment tells).
    /// Written from its callers.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int percentDone, object userState)
        {
            PercentDone = percentDone;
            UserState = userState;
        }

        public int PercentDone { get; }
        public object UserState { get; }
    }
}

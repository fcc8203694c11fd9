/*
 * Event data carrying one read-only TimeSpan offset fixed at construction; RTopLocator raises it
 * for each R top.
 */
using System;

namespace BraneRix.DetectorLibrary.Components
{
    public class RTopEventArgs : EventArgs
    {
        private TimeSpan offset;

        public RTopEventArgs(TimeSpan offset)
        {
            this.offset = offset;
        }

        public TimeSpan Offset
        {
            get
            {
                return offset;
            }
        }
    }
}

using System;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Notifies the containing object what changes were done to the axis
    /// </summary>
    public class AxisMinMaxTimeArgs : EventArgs
    {
        /// <summary>
        /// Tells which ends of the time axis changed, so handlers can skip work for the end that
        /// stayed the same.
        /// </summary>
        public AxisMinMaxTimeArgs(bool minTimeChanged, bool maxTimeChanged)
        {
            MinTimeChanged = minTimeChanged;
            MaxTimeChanged = maxTimeChanged;
        }

        public bool MinTimeChanged { get; }

        public bool MaxTimeChanged { get; }
    }

    /// <summary>
    /// Notifies the containing object what the new span is and what the old span was 
    /// </summary>
    public class AxisSpanArgs : EventArgs
    {
        /// <summary>
        /// Old and new span of the time axis, so handlers can compare them.
        /// </summary>
        public AxisSpanArgs(TimeSpan newSpan, TimeSpan oldSpan)
        {
            NewSpan = newSpan;
            OldSpan = oldSpan;
        }

        public TimeSpan NewSpan { get; set; }

        public TimeSpan OldSpan { get; set; }
    }

    /// <summary>
    /// Notifies the containing object what the new time is and what the old time was 
    /// </summary>
    public class AxisTimeArgs : EventArgs
    {
        /// <summary>
        /// Old and new time on the axis, so handlers can compare them.
        /// </summary>
        public AxisTimeArgs(DateTime newTime, DateTime oldTime)
        {
            NewTime = newTime;
            OldTime = oldTime;
        }

        public DateTime NewTime { get; set; }

        public DateTime OldTime { get; set; }
    }
}

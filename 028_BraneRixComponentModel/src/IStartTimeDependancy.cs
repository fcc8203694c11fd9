using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// For objects whose timestamps hang on the signal start time; StartTimeStamp matters only when
    /// StartTimeDependant is true.
    /// </summary>
    public interface IStartTimeDependancy
    {
        /// <summary>
        /// Indicates if this object relies on the StartTime value of the signal
        /// </summary>
        bool StartTimeDependant { get; }

        /// <summary> 
        /// When StartTimeDependant this value maintains the recorded timestamp for this signal 
        /// </summary>
        DateTime StartTimeStamp { get; set; }
    }
}

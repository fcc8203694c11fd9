using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// For objects whose timestamps hang on the recorded time zone offset. TimeZoneOffset matters
    /// only when TimeZoneDependant is true, and AdjustDaylightSavings says whether daylight saving
    /// was applied.
    /// </summary>
    public interface ITimeZoneDependancy
    {
        /// <summary>
        /// Indicates if this object relies on the TimeZoneOffset value of the signal
        /// </summary>
        bool TimeZoneDependant { get; }

        /// <summary> 
        /// When TimeZoneDependant this value maintains the recorded timestamp for this signal 
        /// </summary>
        TimeSpan TimeZoneOffset { get; set; }

        /// <summary>
        /// When Daylight Savings if recorded
        /// </summary>
        bool AdjustDaylightSavings { get; }
    }
}

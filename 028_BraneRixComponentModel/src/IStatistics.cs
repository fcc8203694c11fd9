using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Statistics over a whole recording. Every indexer returns a new, narrowed object, so limits
    /// such as periods and expressions can be combined without changing the source.
    /// </summary>
    public interface IStatistics
    {
        /// <summary>
        /// Return the marker statistics (number of epoch markers, REM markers etc)
        /// </summary>
        IMarkerStatistics Markers { get; }
        /// <summary>
        /// Return the period statistics contained in the source
        /// </summary>
        PeriodStatistics Periods { get; }

        /// <summary>
        /// Generate quick statistics from a given signal (the signal must be defined in the source signal collection or it will return null)
        /// </summary>
        /// <param name="signalType">the signal to evaluate</param>
        /// <returns>quick statistics</returns>
        ISignalStatistics Signal(SignalType signalType);
        /// <summary>
        /// Generate quick statistics from the first signal that matches the signal types in the list (in decreasing order of prio) if no signal is found null is returned
        /// </summary>
        /// <param name="signalTypes">list of signal in prio order, the prio is increazing with increased index (i.e. the last item has the highest prio)</param>
        /// <returns>quick statistics</returns>
        ISignalStatistics Signal(IEnumerable<SignalType> signalTypes);
        /// <summary>
        /// Generate quick statistics from a given signal
        /// </summary>
        /// <param name="signal">the signal to evaluate</param>
        /// <returns>quick statistics</returns>
        ISignalStatistics Signal(ISignal signal);
        /// <summary>
        /// Generate quick statistics from the first signal in the source that match the given SignalLocation
        /// </summary>
        /// <param name="location">the signal to evaluate</param>
        /// <returns>quick statistics</returns>
        ISignalStatistics Signal(SignalLocation location);

        /// <summary>
        /// Create a new statistics object with all values found by the Expression object
        /// </summary>
        /// <param name="expression">the expression form of the value</param>
        /// <returns>New signal statistics object, will contain all values extracted by the expression</returns>
        IStatistics this[Expression expression] { get; }
        /// <summary>
        /// Create a new statistics object with all values found by the NamedPeriod object
        /// </summary>
        /// <param name="expression">the expression form of the value</param>
        /// <returns>New signal statistics object, will contain all values in the NamedPeriod object</returns>
        IStatistics this[NamedPeriod named] { get; }
        /// <summary>
        /// Limit all values to the within the periods
        /// </summary>
        /// <param name="periods">the periods to limit to</param>
        /// <returns>New signal statistics object</returns>
        IStatistics this[Periods periods] { get; }
        /// <summary>
        /// Limit to all values between from/to in the expression form given
        /// </summary>
        /// <param name="from">the expression form of the value</param>
        /// <param name="to">the expression form of the value</param>
        /// <returns>New signal statistics object</returns>
        IStatistics this[Expression from, Expression to] { get; }
        /// <summary>
        /// Limit all values to within any period that satisfas the condition given by the validator.
        /// </summary>
        /// <param name="validator">evaluation function deciding if a period should be used in the new signal(s) or not, returning true if the period applies false if not</param>
        /// <returns>New signal statistics object</returns>
        IStatistics this[Func<Period, bool> validator] { get; }
        /// <summary>
        /// Limit all values to within the given period interval
        /// </summary>
        /// <param name="from">starting time of the interval</param>
        /// <param name="to">ending time of the interval</param>
        /// <returns>New signal statistics object</returns>
        IStatistics this[Period period] { get; }
        /// <summary>
        /// Create a new statistics object which references this statistics object - limitations on the original will be propageted to the new signal
        /// </summary>
        /// <returns>new signal statistics object</returns>
        IStatistics AsReference();
        /// <summary>
        /// Create a new statistics object which takes all value objects and addes or substract duration from talue's from and to.
        /// </summary>
        /// <param name="duration">if not zero the statistics object will make light changes to its composition, normally to make epoch and epoch markers and stages overlap or be taken out of context, a &lt;
        /// 0 "decreases" the from/to anc > 0 "increases" the already from/to times thus makng the statistics better overlap or that intervalas are bridged</param>
        /// <returns>New signal statistics object</returns>
        IStatistics ExpandMarkerPeriodsBy(TimeSpan duration);
    }
}

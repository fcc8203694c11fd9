using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Every indexer, AsReference and ExpandMarkerPeriodsBy return IStatistics, so one selection
	/// can be selected again, for example this[named][period], before Markers, Periods or Signal
	/// read the result. Signal is overloaded on a type, a set of types, a signal instance or a
	/// location, and the overload chosen decides how the signal is found. ExpandMarkerPeriodsBy
	/// takes a TimeSpan and returns a new IStatistics for further chaining.
	/// </summary>
	public interface IStatistics
	{

		/// <summary>
		/// Returns statistics about the markers.
		/// </summary>
		IMarkerStatistics Markers { get; }

		/// <summary>
		/// Returns statistics about the periods.
		/// </summary>
		PeriodStatistics Periods { get; }

		/// <summary>
		/// Returns statistics about a signal.
		/// </summary>
		/// <param name="signalType">The type of signal to gather the statistics on.</param>
		ISignalStatistics Signal(SignalType signalType);

		/// <summary>
		/// Returns statistics about a signal.
		/// </summary>
		/// <param name="signalTypes">The types of signal to gather the statistics on.</param>
		ISignalStatistics Signal(IEnumerable<SignalType> signalTypes);

		/// <summary>
		/// Returns statistics about a signal.
		/// </summary>
		/// <param name="signal">The signal to gather the statistics on.</param>
		ISignalStatistics Signal(ISignal signal);

		/// <summary>
		/// Returns statistics about a signal at a specific location.
		/// </summary>
		/// <param name="location">The location of the signal.</param>
		ISignalStatistics Signal(SignalLocation location);

		/// <summary>
		/// Returns statistics for recording processed by an expression.
		/// </summary>
		/// <param name="expression">The expression to process the periods with.</param>
		IStatistics this[Expression expression] { get; }

		/// <summary>
		/// Returns statistics for a named period.
		/// </summary>
		/// <param name="named">The named period to select.</param>
		IStatistics this[NamedPeriod named] { get; }

		/// <summary>
		/// Returns statistics for multiple periods.
		/// </summary>
		/// <param name="periods">The periods to select.</param>
		IStatistics this[Periods periods] { get; }

		/// <summary>
		/// Returns statistics between an expression.
		/// </summary>
		/// <param name="from">The expression at which to start recording statistics on.</param>
		/// <param name="to">The expression at which to stop recording statistics on.</param>
		IStatistics this[Expression from, Expression to] { get; }

		/// <summary>
		/// Returns statistics for periods matching a validator function.
		/// </summary>
		/// <param name="validator">The function used to validate a period.</param>
		IStatistics this[Func<Period, bool> validator] { get; }

		/// <summary>
		/// Returns statistics for a specific period.
		/// </summary>
		/// <param name="period">The period to select.</param>
		IStatistics this[Period period] { get; }

		/// <summary>
		/// Converts a statistic record to reference-only mode.
		/// </summary>
		IStatistics AsReference();

		/// <summary>
		/// Changes the duration of marker periods by expanding the current ones by
		/// the specified value.
		/// </summary>
		/// <param name="duration">Amount to expand periods by.</param>
		IStatistics ExpandMarkerPeriodsBy(TimeSpan duration);
	}

}

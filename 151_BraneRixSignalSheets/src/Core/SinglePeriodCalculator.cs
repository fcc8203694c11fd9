/*
 * Turns per-period statistics into a single per-hour count for one index type, returned as a
 * result object that is either valid or carries an error message. Calculate picks the statistics
 * set through ResolvePeriodStatistics and turns null input or any exception into an invalid
 * result.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Periods;
using BraneRix.SignalSheets.ToolViews;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    ///     Represents the outcome of a single-period calculation.
    /// </summary>
    public sealed class SinglePeriodCalculationResult
    {
        /// <summary>
        /// A null error message is stored as empty, so ErrorLogMessage is never null.
        /// </summary>
        private SinglePeriodCalculationResult(double value, TimeSpan duration, string errorLogMessage)
        {
            Value = value;
            Duration = duration;
            ErrorLogMessage = errorLogMessage ?? string.Empty;
        }

        /// <summary>
        ///     Calculated value in units per hour.
        /// </summary>
        public double Value { get; }

        /// <summary>
        ///     Duration used for the calculation.
        /// </summary>
        public TimeSpan Duration { get; }

        /// <summary>
        ///     Optional diagnostic message when calculation fails.
        /// </summary>
        public string ErrorLogMessage { get; }

        /// <summary>
        ///     Indicates whether the value and duration are populated.
        /// </summary>
        public bool IsValid => !double.IsNaN(Value) && Duration != TimeSpan.Zero;

        /// <summary>
        /// Valid results always carry an empty error message.
        /// </summary>
        public static SinglePeriodCalculationResult Valid(double value, TimeSpan duration)
            => new SinglePeriodCalculationResult(value, duration, string.Empty);

        /// <summary>
        /// Invalid results use NaN and TimeSpan.Zero, which is what IsValid checks for.
        /// </summary>
        public static SinglePeriodCalculationResult Invalid(string errorLogMessage = "")
            => new SinglePeriodCalculationResult(double.NaN, TimeSpan.Zero, errorLogMessage);
    }

    /// <summary>
    ///     Centralizes single-period parameter calculations.
    /// </summary>
    public static class SinglePeriodCalculator
    {
        /// <summary>
        /// Returns Invalid for null statistics. A null period defaults to NamedPeriods.Signals, and
        /// every lookup failure inside the try becomes an Invalid result that names the index,
        /// period and inSleep.
        /// </summary>
        public static SinglePeriodCalculationResult Calculate(
            IStatsInPeriod statsInPeriod,
            IndexType indexType,
            NamedPeriod namedPeriod,
            bool inSleep = false)
        {
            if (statsInPeriod == null)
                return SinglePeriodCalculationResult.Invalid(
                    "Single period calculation failed because statistics were null.");

            var period = namedPeriod ?? NamedPeriods.Signals;

            try
            {
                var periodStatistics = ResolvePeriodStatistics(statsInPeriod, period, inSleep);
                // An index type missing from the dictionary throws here and is reported through
                // the catch below.
                var targetExpression = ParameterViewUtilities.IndexType2ExpressionDictionary[indexType];

                // Count per hour of the target marker's periods, with the total duration of the
                // same statistics.
                var value = periodStatistics.Markers[targetExpression].Periods.CountPerHour;
                var duration = periodStatistics.Periods.TotalDuration;

                return SinglePeriodCalculationResult.Valid(value, duration);
            }
            catch (Exception ex)
            {
                return SinglePeriodCalculationResult.Invalid(
                    $"Single period calculation failed for index '{indexType}', period '{period}' and inSleep '{inSleep}'. {ex.Message}");
            }
        }

        /// <summary>
        /// The Signals period, matched by name, reads unfiltered statistics; any other reads the
        /// in-analysis set. With inSleep the set is first narrowed to Sleep, so Signals with
        /// inSleep yields Unfiltered[Sleep][Signals].
        /// </summary>
        private static IStatistics ResolvePeriodStatistics(IStatsInPeriod statsInPeriod, NamedPeriod namedPeriod, bool inSleep)
        {
            var source = namedPeriod.Name == "Signals"
                ? statsInPeriod.Unfiltered
                : statsInPeriod.InAnalysis;

            if (inSleep)
                source = source[NamedPeriods.Sleep];

            return source[namedPeriod].AsReference();
        }
    }
}

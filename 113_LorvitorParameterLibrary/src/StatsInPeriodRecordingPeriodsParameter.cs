using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary
{
	/// <summary>
	/// Wraps a delegate that reads a value from period statistics, the recording and the periods
	/// manager; the delegate decides what the value is.
	/// </summary>
	public class StatsInPeriodRecordingPeriodsParameter : ParameterBase, IStatsInPeriodRecordingPeriodsParameter
	{
		private readonly Func<IStatsInPeriod, IRecording, IPeriodsManager, object> Evaluator; 
		private DynamicParameterFormat _format;

		public StatsInPeriodRecordingPeriodsParameter(Func<IStatsInPeriod, IRecording, IPeriodsManager, object> evaluator)
		{
			Evaluator = evaluator;
		}

		/// <summary>
		/// Gets or sets the output format.
		/// </summary>
		/// <value>
		/// The format of the parameter output.
		/// </value>
		public DynamicParameterFormat Format
		{
			get { return _format; }
			set { _format = value; }
		}

		/// <summary>
		/// Gets the value of the parameter.
		/// </summary>
		/// <param name="statistics">The statistics of recording or period.</param>
		/// <param name="recording">The recording.</param>
		/// <param name="periodsManager">The persistent periods manager.</param>
		/// <returns>
		/// An object containing the value.
		/// </returns>
		public object GetValue(IStatsInPeriod statistics, IRecording recording, IPeriodsManager periodsManager)
		{
			// A null evaluator yields null here, which GetValueAsString shows as NA instead of
			// throwing.
			return Evaluator?.Invoke(statistics, recording, periodsManager);
		}

		/// <summary>
		/// Get the string representation of the result of the evaluation.
		/// </summary>
		/// <param name="statistics">The statistics of recording or period.</param>
		/// <param name="recording">The recording.</param>
		/// <param name="periodsManager">The persistent periods manager.</param>
		/// <returns>A string containing a represenation of the result of the calculation.</returns>
		public string GetValueAsString(IStatsInPeriod statistics, IRecording recording, IPeriodsManager periodsManager)
		{
			var val = GetValue(statistics, recording, periodsManager);
			if (val == null)
				return Strings.NA;

			// HoursAndMinutes applies only to TimeSpan values; any other type falls through to the
			// default formatting.
			switch (Format)
			{
				case DynamicParameterFormat.HoursAndMinutes:
					if (val is TimeSpan)
					{
						var time = (TimeSpan)val;
						// TotalHours is truncated so days roll into hours, e.g. 1 day 2 h 5 min
						// gives "26" hours and "05" minutes.
						return string.Format("{0:00}{1} {2:00}{3}", (int)time.TotalHours, Strings.Unit_Hour, time.Minutes, Strings.Unit_Minute);
					}

					goto default;
				default:
					if (val is double)
					{
						// Doubles get at least two integer digits and exactly two decimals, e.g.
						// 3.14159 becomes "03.14".
						return string.Format("{0:00.00}", val);
					}
					break;
			}

			return val.ToString();
		}
	}
}

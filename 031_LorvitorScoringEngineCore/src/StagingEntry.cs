/*
 * Stores one run of consecutive epochs sharing a marker type index, with inclusive bounds, and
 * converts between dates and epoch indexes counted from DateTime.MinValue in fixed-duration steps.
 */
using System;
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
	internal class StagingEntry
	{
		public StagingEntry(int markerTypeIndex, long epochFrom, long epochTo)
        {
            EpochFrom = epochFrom;
            EpochTo = epochTo;
            TypeIndex = markerTypeIndex;
        }
        public long EpochFrom;
        public long EpochTo;
        public int TypeIndex;

		public long Count
		{
			// Bounds are inclusive, so epochs 4 through 6 count 3.
			get { return EpochTo - EpochFrom + 1; }
		}

		public Period ToPeriod(TimeSpan epochDuration)
        {
            return new Period(CalculateDate(EpochFrom, epochDuration), CalculateDate(EpochTo + 1, epochDuration));
        }

		internal static DateTime CalculateDate(long epoch, TimeSpan epochDuration)
		{
			return DateTime.MinValue.AddSeconds(epochDuration.TotalSeconds * epoch);
		}
		internal static long CalculateEpochIndex(DateTime date, TimeSpan epochDuration)
		{
			// Truncates toward zero: with a 60-second duration, 150 seconds after
			// DateTime.MinValue gives epoch 2.
			return (long)((date - DateTime.MinValue).TotalSeconds / epochDuration.TotalSeconds);
		}

	}
}

/*
 * Splits time into back-to-back periods of one fixed duration, from a first date to a last date,
 * and exposes them by index and as a sequence. The constructor fixes only the start and the count.
 * Each Period is then computed on demand as start plus index times duration.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
	public class Epochs : IEnumerable<Period>
	{
		private DateTime _start;
		private TimeSpan _duration;
		private int _numEpochs;

		public Epochs(TimeSpan duration, DateTime dateWithinFirstEpoch, DateTime dateWithinLastEpoch, bool exactStartTime)
		{
			_duration = duration;

			var overhang = 0L;
			// Unless exactStartTime is set, the start is rounded down to a whole multiple of the
			// duration counted from tick zero; e.g. 10:07 with a 5-minute duration starts at
			// 10:05.
			if (!exactStartTime)
				overhang = dateWithinFirstEpoch.Ticks % _duration.Ticks;

			_start = dateWithinFirstEpoch - TimeSpan.FromTicks(overhang); // first epoch starts exactly on duration (allows day / week epochs)
			// Counted so the last date falls inside the final epoch; e.g. a 10 s span with 3 s
			// epochs gives 4.
			_numEpochs = (int) Math.Floor((double) ( dateWithinLastEpoch.Ticks - _start.Ticks ) / (double) _duration.Ticks) + 1;
		}

		public DateTime StartDate
		{
			get { return _start; }
		}

		/// <summary>
		/// End of the last epoch, one duration past the start of index Count-1.
		/// </summary>
		public DateTime EndDate
		{
			get { return GetDate(_numEpochs); }
		}

		public int Count
		{
			get { return _numEpochs; }
		}

		public Period this[int epoch]
		{
			get { return new Period(GetDate(epoch), GetDate(epoch + 1)); }
		}

		/// <summary>
		/// Truncating division, so a date less than one duration before the start gives 0 and
		/// earlier dates give negative indices; the result is not limited to Count.
		/// </summary>
		public int IndexOf(DateTime date)
		{
			var overTheStart = date - _start;

			return (int) ( overTheStart.Ticks / _duration.Ticks );
		}

		private DateTime GetDate(int epoch)
		{
			return _start + TimeSpan.FromTicks(epoch * _duration.Ticks);
		}

		#region IEnumerable<Epoch> Members

		/// <summary>
		/// Yields Count periods lazily, each built fresh by the indexer.
		/// </summary>
		private IEnumerator<Period> GetEnumeratorProxy()
		{
			for (var i = 0; i < _numEpochs; i++)
			{
				yield return this[i];
			}
		}

		public IEnumerator<Period> GetEnumerator()
		{
			return GetEnumeratorProxy();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumeratorProxy();
		}

		#endregion
	}
}

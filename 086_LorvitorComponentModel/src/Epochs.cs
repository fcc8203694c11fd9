/*
 * Divides the time from a start date up to a last date into consecutive epochs of fixed length.
 * Each epoch is enumerated as a Period built on demand from its index.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Lorvitor.ComponentModel
{
    public class Epochs : IEnumerable<Period>
    {
        public Epochs(TimeSpan duration, DateTime dateWithinFirstEpoch, DateTime dateWithinLastEpoch, bool exactStartTime)
        {
            _duration = duration;
            long offset = 0;
            if (!exactStartTime)
            {
                // Without exactStartTime, the start moves back to a whole multiple of the duration
                // counted from DateTime tick zero. A zero duration throws DivideByZeroException
                // here.
                offset = dateWithinFirstEpoch.Ticks % _duration.Ticks;
            }

            _startDate = dateWithinFirstEpoch - TimeSpan.FromTicks(offset);


            // Count rounds up so the epoch holding dateWithinLastEpoch is included. Example: 30 s
            // epochs from 10:00:47 align to 10:00:30. A last date of 10:02:10 then gives 100 s /
            // 30 s, rounded up to 4.
            _count = (int)Math.Ceiling((double)(dateWithinLastEpoch.Ticks - _startDate.Ticks) / (double)_duration.Ticks);
        }

        public DateTime StartDate
        {
            get { return _startDate; }
        }


        public DateTime EndDate
        {
            get { return EpochToDate(_count); }
        }

        public int Count
        {
            get { return _count; }
        }

        public Period this[int epoch]
        {
            get
            {
                return new Period(EpochToDate(epoch), EpochToDate(epoch + 1));
            }
        }

        public int IndexOf(DateTime date)
        {
            TimeSpan dura = date - _startDate;
            // Integer division truncates toward zero, so dates up to one duration before StartDate
            // also give 0. The result is not range checked.
            return (int)(dura.Ticks / _duration.Ticks);
        }

        private DateTime EpochToDate(int epoch)
        {
            return _startDate + TimeSpan.FromTicks(epoch * _duration.Ticks);
        }

        private IEnumerator<Period> Enumerate()
        {
            for (int i = 0; i < _count; i++)
            {
                yield return this[i];
            }
        }

        #region IEnumerable<Period> Members

        public IEnumerator<Period> GetEnumerator()
        {
            return Enumerate();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Enumerate();
        }
        #endregion

        private DateTime _startDate;
        private TimeSpan _duration;
        private int _count;
    }
}

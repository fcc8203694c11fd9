/*
 * Keeps a list of media parts whose periods do not overlap and reports the earliest start and the
 * latest stop across them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public sealed class MediaParts : IEnumerable<IMediaPart>, IEnumerable, IMediaParts
    {
        private List<IMediaPart> _parts = new List<IMediaPart>();
        /// <summary>
        /// A part is ignored when it is already in the list or when its start-to-stop period
        /// overlaps any stored part's period, as judged by Period.Overlaps.
        /// </summary>
        public void Add(IMediaPart part)
        {
            if (_parts.Contains(part) || DuplicatesExisting(part)) return;
            _parts.Add(part);
        }

        /// <summary>
        /// Checks the candidate against every stored part, so each Add costs time proportional to
        /// the number of parts.
        /// </summary>
        private bool DuplicatesExisting(IMediaPart other)
        {
            Period period = new Period(other.StartTime, other.StopTime);
            foreach(IMediaPart existing in this._parts)
            {
                Period existingPeriod = new Period(existing.StartTime, existing.StopTime);
                if(period.Overlaps(existingPeriod))
                    return true;
            }
            return false;
        }

        public bool Remove(IMediaPart part)
        {
            return _parts.Remove(part);
        }

        public IMediaPart this[int index]
        {
            get { return _parts[index]; }
        }
        public int Count { get { return _parts.Count; } }

        /// <summary>
        /// Starts from DateTime.MaxValue and keeps the smallest start; with no parts, MaxValue
        /// itself is returned.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                DateTime result = DateTime.MaxValue;
                foreach (IMediaPart part in _parts)
                {
                    if (result > part.StartTime)
                        result = part.StartTime;
                }
                return result;
            }
        }
        /// <summary>
        /// Starts from DateTime.MinValue and keeps the largest stop, so an empty list reports a
        /// stop time earlier than its start time.
        /// </summary>
        public DateTime StopTime
        {
            get
            {
                DateTime result = DateTime.MinValue;
                foreach (IMediaPart part in _parts)
                {
                    if (result < part.StopTime)
                        result = part.StopTime;
                }
                return result;
            }
        }


        #region IEnumerable<IMediaPart> Members

        public IEnumerator<IMediaPart> GetEnumerator()
        {
            return _parts.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _parts.GetEnumerator();
        }
        #endregion
    }
}

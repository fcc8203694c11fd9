/*
 * Keeps a list of media parts whose time windows do not overlap. Add quietly drops a part that is
 * already in the list or whose start-to-stop period overlaps a stored part, as Period.Overlaps
 * judges it. StartTime and StopTime scan every part for the earliest start and the latest stop, so
 * the span they report includes any gaps between parts.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public sealed class MediaParts : IMediaParts
    {
        #region IMediaParts Members

        public void Add(IMediaPart part)
        {
            // A rejected part raises no error and returns nothing. Callers have to check Count or
            // enumerate the list to learn whether the part was kept.
            if (!_mediaParts.Contains(part) && !OverlapsExisting(part))
            {
                _mediaParts.Add(part);
            }
        }

        private bool OverlapsExisting(IMediaPart part) 
        {
            var period = new Period(part.StartTime, part.StopTime);
            // This is a linear scan, so adding n parts takes O(n²) period comparisons in total.
            foreach (var existingPart in _mediaParts)
            {
                var existingPeriod = new Period(existingPart.StartTime,
                                                       existingPart.StopTime);
                if(period.Overlaps(existingPeriod))
                {
                    return true;
                }
            }
            return false;            
        }

        public bool Remove(IMediaPart part)
        {
            return _mediaParts.Remove(part);
        }

        public IMediaPart this[int index] => _mediaParts[index];

        public int Count => _mediaParts.Count;

        public DateTime StartTime
        {
            get
            {
                // With no parts this returns DateTime.MaxValue, while StopTime returns
                // DateTime.MinValue, so an empty collection reports a stop that is earlier than
                // its start.
                DateTime dateTime = DateTime.MaxValue;

                foreach (IMediaPart part in _mediaParts)
                {
                    if (dateTime > part.StartTime)
                    {
                        dateTime = part.StartTime;
                    }
                }

                return dateTime;
            }
        }

        public DateTime StopTime
        {
            get
            {
                DateTime dateTime = DateTime.MinValue;
                foreach (IMediaPart part in _mediaParts)
                {
                    if (dateTime < part.StopTime)
                    {
                        dateTime = part.StopTime;
                    }
                }

                return dateTime;
            }
        }

        #endregion

        #region IEnumerable<IMediaPart> Members

        public IEnumerator<IMediaPart> GetEnumerator()
        {
            return _mediaParts.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _mediaParts.GetEnumerator();
        }

        #endregion

        #region Fields

        private List<IMediaPart> _mediaParts = new List<IMediaPart>();

        #endregion
    }
}
